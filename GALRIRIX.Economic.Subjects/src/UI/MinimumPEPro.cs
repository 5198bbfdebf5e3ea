/*
 * Edits a subject's contact card: a type selector, three labelled name fields, a default address,
 * email, phone, a note and a sender checkbox. A change of type updates the name fields' mode and
 * then notifies OnChangedType. DataLoad probes the subject for optional interfaces and disables
 * the sender checkbox or phone box when the subject lacks them. DataSave uses those same enabled
 * states to decide which values to write back. Focus goes to the first name field when the control
 * loads and whenever it is entered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	public class MinimumPEPro : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Bound to the name labels and boxes in the constructor, once InitializeComponent has
		/// created them.
		/// </summary>
		private LabeledNameControl m_LabeledNameControl = new LabeledNameControl();

		private System.Windows.Forms.Label lType;
		private System.Windows.Forms.Label lEmail;
		private System.Windows.Forms.Label lPhone;
		public System.Windows.Forms.CheckBox cbSender;
		private SimpleType simpleType;
		public DefaultAddresses2 ctlDefaultAddress;
		internal System.Windows.Forms.TextBox txtNote;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.TextBox txtPhone;
		private System.Windows.Forms.Label lNote;
		private System.Windows.Forms.Label lName1;
		private System.Windows.Forms.Label lName2;
		private System.Windows.Forms.Label lName3;
		private System.Windows.Forms.TextBox txtName1;
		private System.Windows.Forms.TextBox txtName2;
		private System.Windows.Forms.TextBox txtName3;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A public delegate field rather than an event. It is raised after the name fields have
		/// been switched to the new type's mode.
		/// </summary>
		public EventHandler OnChangedType;

		public MinimumPEPro()
		{
			InitializeComponent();

			m_LabeledNameControl.Init( lName1, txtName1, lName2, txtName2, lName3, txtName3);

			// Subscribing after InitializeComponent matters because the designer code sets
			// ChangeEvent to null, which would drop an earlier subscription.
			simpleType.ChangeEvent += new EventHandler(OnChangeType);
		}
		public void InitMaxLengthForControlsByChecker(LengthFieldsChecker c)
		{
			ctlDefaultAddress.InitMaxLengthForControlsByChecker(c.address_checker);
			txtNote  .MaxLength =c.MaxLength_Note;
			txtEmail .MaxLength =c.MaxLength_EMail;
			txtPhone .MaxLength =c.MaxLength_Phone;
			m_LabeledNameControl.InitMaxLengthForControlsByChecker(c);
		}

		/// <summary>
		/// The name mode is updated first, so listeners of OnChangedType see the fields already
		/// adjusted.
		/// </summary>
		private void OnChangeType(object sender, EventArgs e)
		{
			m_LabeledNameControl.SetModeForType( simpleType.CurrentType);

			if (OnChangedType != null) OnChangedType (sender, e);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Reflects the type selector; the designer default is INaturalPerson.
		/// </summary>
		public System.Type CurrentType { get { return simpleType.CurrentType; } }

		public void DataLoad(ISubject s)
		{
			ISenderable	tSenderable	=  s as ISenderable	;
			// The enabled state doubles as a flag for DataSave, which skips IsSender while the
			// checkbox is disabled.
			cbSender.Enabled = (tSenderable != null);					
			cbSender.Checked = (tSenderable != null) && (tSenderable.IsSender);		

			simpleType.DataLoad(s);
			m_LabeledNameControl.DataLoad( s);
			IFullAddressed tFullAddressed = s as IFullAddressed;
			if ( tFullAddressed != null)
				ctlDefaultAddress.DataLoad(tFullAddressed);
			txtNote		.Text	= (s as INoteable).Note;
			txtEmail	.Text	= s.Email;

			IPhoned tPhoned = s as IPhoned;
			// As with the sender checkbox, DataSave writes the phone back only while this box is
			// enabled.
			txtPhone	.Enabled = (tPhoned != null);
			if ( tPhoned != null)	txtPhone	.Text	= tPhoned.Phone;		
			else					txtPhone	.Text	= "";		
		}																		
		public void DataSave(ISubject s)										
		{
			ISenderable	tSenderable	=  s as ISenderable	;
			// ReadOnly also disables cbSender, so in read-only mode IsSender is left unchanged on
			// save.
			if (( tSenderable != null) && (cbSender.Enabled))					
				tSenderable.IsSender	= cbSender.Checked;						
			
			m_LabeledNameControl.DataSave( s);
			IFullAddressed tFullAddressed = s as IFullAddressed;
			if ( tFullAddressed != null)
				ctlDefaultAddress.DataSave(tFullAddressed);

			(s as INoteable).Note		= txtNote			.Text;
			s.Email			= txtEmail			.Text;

			IPhoned tPhoned = s as IPhoned;
			// ReadOnly does not touch Enabled here, so the phone is still written in read-only
			// mode when the subject is IPhoned.
			if ( tPhoned != null && txtPhone.Enabled)
				tPhoned.Phone	= txtPhone.Text;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbSender = new System.Windows.Forms.CheckBox();
			this.lEmail = new System.Windows.Forms.Label();
			this.lType = new System.Windows.Forms.Label();
			this.txtNote = new System.Windows.Forms.TextBox();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.lPhone = new System.Windows.Forms.Label();
			this.txtPhone = new System.Windows.Forms.TextBox();
			this.lNote = new System.Windows.Forms.Label();
			this.lName1 = new System.Windows.Forms.Label();
			this.lName2 = new System.Windows.Forms.Label();
			this.lName3 = new System.Windows.Forms.Label();
			this.txtName1 = new System.Windows.Forms.TextBox();
			this.txtName2 = new System.Windows.Forms.TextBox();
			this.txtName3 = new System.Windows.Forms.TextBox();
			this.ctlDefaultAddress = new DefaultAddresses2();
			this.simpleType = new SimpleType();
			this.SuspendLayout();
			// 
			// cbSender
			// 
			this.cbSender.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbSender.Location = new System.Drawing.Point(124, 29);
			this.cbSender.Name = "cbSender";
			this.cbSender.Size = new System.Drawing.Size(232, 24);
			this.cbSender.TabIndex = 1;
			this.cbSender.Text = "Контрагент является отправителем";
			this.cbSender.CheckedChanged += new System.EventHandler(this.cbSender_CheckedChanged);
			// 
			// lEmail
			// 
			this.lEmail.AutoSize = true;
			this.lEmail.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (204)));
			this.lEmail.Location = new System.Drawing.Point(8, 277);
			this.lEmail.Name = "lEmail";
			this.lEmail.Size = new System.Drawing.Size(113, 13);
			this.lEmail.TabIndex = 46;
			this.lEmail.Text = "Электронный адрес:";
			this.lEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lType
			// 
			this.lType.AutoSize = true;
			this.lType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (204)));
			this.lType.Location = new System.Drawing.Point(8, 8);
			this.lType.Name = "lType";
			this.lType.Size = new System.Drawing.Size(97, 13);
			this.lType.TabIndex = 48;
			this.lType.Text = "Тип контрагента:";
			// 
			// txtNote
			// 
			this.txtNote.AcceptsReturn = true;
			this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtNote.Location = new System.Drawing.Point(8, 347);
			this.txtNote.MaxLength = 32000;
			this.txtNote.Multiline = true;
			this.txtNote.Name = "txtNote";
			this.txtNote.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtNote.Size = new System.Drawing.Size(377, 79);
			this.txtNote.TabIndex = 8;
			this.txtNote.WordWrap = false;
			// 
			// txtEmail
			// 
			this.txtEmail.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (204)));
			this.txtEmail.Location = new System.Drawing.Point(124, 277);
			this.txtEmail.MaxLength = 100;
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(261, 21);
			this.txtEmail.TabIndex = 6;
			// 
			// lPhone
			// 
			this.lPhone.AutoSize = true;
			this.lPhone.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lPhone.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (204)));
			this.lPhone.Location = new System.Drawing.Point(8, 303);
			this.lPhone.Name = "lPhone";
			this.lPhone.Size = new System.Drawing.Size(95, 13);
			this.lPhone.TabIndex = 53;
			this.lPhone.Text = "Номер телефона:";
			this.lPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPhone
			// 
			this.txtPhone.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPhone.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (204)));
			this.txtPhone.Location = new System.Drawing.Point(124, 303);
			this.txtPhone.MaxLength = 100;
			this.txtPhone.Name = "txtPhone";
			this.txtPhone.Size = new System.Drawing.Size(261, 21);
			this.txtPhone.TabIndex = 7;
			// 
			// lNote
			// 
			this.lNote.AutoSize = true;
			this.lNote.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lNote.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (204)));
			this.lNote.Location = new System.Drawing.Point(8, 329);
			this.lNote.Name = "lNote";
			this.lNote.Size = new System.Drawing.Size(72, 13);
			this.lNote.TabIndex = 54;
			this.lNote.Text = "Примечания:";
			this.lNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lName1
			// 
			this.lName1.AutoSize = true;
			this.lName1.Location = new System.Drawing.Point(8, 59);
			this.lName1.Name = "lName1";
			this.lName1.Size = new System.Drawing.Size(59, 13);
			this.lName1.TabIndex = 55;
			this.lName1.Text = "Фамилия:";
			// 
			// lName2
			// 
			this.lName2.AutoSize = true;
			this.lName2.Location = new System.Drawing.Point(8, 82);
			this.lName2.Name = "lName2";
			this.lName2.Size = new System.Drawing.Size(32, 13);
			this.lName2.TabIndex = 56;
			this.lName2.Text = "Имя:";
			// 
			// lName3
			// 
			this.lName3.AutoSize = true;
			this.lName3.Location = new System.Drawing.Point(8, 106);
			this.lName3.Name = "lName3";
			this.lName3.Size = new System.Drawing.Size(54, 13);
			this.lName3.TabIndex = 57;
			this.lName3.Text = "Отчество";
			// 
			// txtName1
			// 
			this.txtName1.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtName1.Location = new System.Drawing.Point(124, 59);
			this.txtName1.Name = "txtName1";
			this.txtName1.Size = new System.Drawing.Size(261, 20);
			this.txtName1.TabIndex = 2;
			// 
			// txtName2
			// 
			this.txtName2.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtName2.Location = new System.Drawing.Point(124, 82);
			this.txtName2.Name = "txtName2";
			this.txtName2.Size = new System.Drawing.Size(261, 20);
			this.txtName2.TabIndex = 3;
			// 
			// txtName3
			// 
			this.txtName3.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtName3.Location = new System.Drawing.Point(124, 106);
			this.txtName3.Name = "txtName3";
			this.txtName3.Size = new System.Drawing.Size(261, 20);
			this.txtName3.TabIndex = 4;
			// 
			// ctlDefaultAddress
			// 
			this.ctlDefaultAddress.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ctlDefaultAddress.Location = new System.Drawing.Point(8, 140);
			this.ctlDefaultAddress.Name = "ctlDefaultAddress";
			this.ctlDefaultAddress.Size = new System.Drawing.Size(377, 122);
			this.ctlDefaultAddress.TabIndex = 5;
			// 
			// simpleType
			// 
			this.simpleType.ChangeEvent = null;
			this.simpleType.CurrentType = typeof(GALRIRIX.Economic.Subjects.INaturalPerson);
			this.simpleType.Location = new System.Drawing.Point(120, 5);
			this.simpleType.Name = "simpleType";
			this.simpleType.Size = new System.Drawing.Size(268, 24);
			this.simpleType.TabIndex = 0;
			// 
			// MinimumPEPro
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(390, 434);
			this.Controls.Add(this.txtName3);
			this.Controls.Add(this.txtName2);
			this.Controls.Add(this.txtName1);
			this.Controls.Add(this.lName3);
			this.Controls.Add(this.lName2);
			this.Controls.Add(this.lName1);
			this.Controls.Add(this.lNote);
			this.Controls.Add(this.lPhone);
			this.Controls.Add(this.txtPhone);
			this.Controls.Add(this.ctlDefaultAddress);
			this.Controls.Add(this.simpleType);
			this.Controls.Add(this.cbSender);
			this.Controls.Add(this.lEmail);
			this.Controls.Add(this.lType);
			this.Controls.Add(this.txtNote);
			this.Controls.Add(this.txtEmail);
			this.Name = "MinimumPEPro";
			this.Size = new System.Drawing.Size(390, 434);
			this.Load += new System.EventHandler(this.MinimumPEPro_Load);
			this.Enter += new System.EventHandler(this.MinimumPEPro_Enter);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Режим "только для чтения"
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				simpleType				.ReadOnly	= value;
				m_LabeledNameControl	.ReadOnly	= value;
				ctlDefaultAddress		.ReadOnly	= value;
				txtNote					.ReadOnly	= value;
				txtEmail				.ReadOnly	= value;
				txtPhone				.ReadOnly	= value;
				// CheckBox has no ReadOnly, so disabling it is used instead. This also makes
				// DataSave skip the sender flag.
				cbSender				.Enabled	= !value;
			}
		}
		/// <summary>
		/// Контроль элементов управления
		/// </summary>

		public void ValidateControls(GALRIRIX.Common.ValidationContext validator)
		{
			ctlDefaultAddress.ValidateControls (validator);
		}
		public void	 InitializeValidation(System.EventHandler handler)
		{
			ctlDefaultAddress.InitializeValidation (handler);
		}

		/// <summary>
		/// Изменен режим работы с отправителем
		/// </summary>

		private EventHandler cbSenderCheckedChangeEvent_Event;
		/// <summary>
		/// Raised from cbSender_CheckedChanged. That includes changes made by DataLoad setting
		/// Checked, not only clicks.
		/// </summary>
		public event EventHandler cbSenderCheckedChangeEvent
		{
			add	{cbSenderCheckedChangeEvent_Event += value;}
			remove{cbSenderCheckedChangeEvent_Event -= value;}
		}
		public bool IsSender() { return cbSender.Checked; }

		private void cbSender_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbSenderCheckedChangeEvent_Event != null)
				cbSenderCheckedChangeEvent_Event (sender, e);
		}

		#region SetFocumsOnName1
		/// <summary>
		/// установить фокус на первое поле
		/// </summary>
		public void SetFocumsOnName1()	{	txtName1.Focus();		txtName1.Select();		}

		/// <summary>
		/// Redirects focus to the first name field whenever the control as a whole is entered.
		/// </summary>
		private void MinimumPEPro_Enter(object sender, System.EventArgs e)
		{
			SetFocumsOnName1();
		}

		private void MinimumPEPro_Load(object sender, System.EventArgs e)
		{
			SetFocumsOnName1();
		}
		#endregion
	}
}
