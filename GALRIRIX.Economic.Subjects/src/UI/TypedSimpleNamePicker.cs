/*
 * Builds a subject-name editor from a type selector, three labels and three text boxes, which a
 * SimpleLabeledNameControls relabels and rewires for a natural or a legal person. After setup,
 * each selector change calls SetModeForType. DataLoad fills the selector before the name fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Summary description for TypedSimpleNamePicker.
	/// </summary>
	public class TypedSimpleNamePicker : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Its natural and legal controls share the same three boxes: for a natural person txtName1
		/// is the last name, txtName2 the first name and txtName3 the middle name, while legal
		/// controls take them in order.
		/// </summary>
		private SimpleLabeledNameControls m_LabeledNameControl = new SimpleLabeledNameControls();
		private System.ComponentModel.IContainer components;
		private GALRIRIX.Economic.Subjects.UI.SimpleType simpleType;
		private System.Windows.Forms.Label lType;
		private System.Windows.Forms.TextBox txtName3;
		private System.Windows.Forms.TextBox txtName2;
		private System.Windows.Forms.TextBox txtName1;
		private System.Windows.Forms.Label lName3;
		private System.Windows.Forms.Label lName2;
		private System.Windows.Forms.Label lName1;

		public TypedSimpleNamePicker()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			this.m_LabeledNameControl.Init( lName1, txtName1, lName2, txtName2, lName3, txtName3 );

			SimpleType st = simpleType;
			// Subscribed after InitializeComponent, which assigns null to ChangeEvent, so the
			// handler is not cleared.
			st.ChangeEvent += new EventHandler( OnChangeType );
		}


		/// <summary>
		/// Natural-person lengths apply at once; legal-person lengths apply only when legal mode is
		/// entered.
		/// </summary>
		public void InitMaxLengthForControlsByChecker( LengthFieldsChecker c )
		{
			m_LabeledNameControl.InitMaxLengthForControlsByChecker( c );
		}


		private void OnChangeType( object sender, System.EventArgs e )
		{
			m_LabeledNameControl.SetModeForType( simpleType.CurrentType );
		}

		/// <summary>
		/// Возвращает тип текущего субъекта.
		/// </summary>
		public System.Type CurrentType
		{
			get
			{
				return this.simpleType.CurrentType;
			}
		}

		/// <summary>
		/// Загружает имя субъекта s.
		/// </summary>
		/// <param name="s">
		/// Субъект, имя которого загружается.
		/// </param>
		public void DataLoad( ISubject s )
		{
			this.simpleType.DataLoad( s );

			this.m_LabeledNameControl.DataLoad( s );
		}


		/// <summary>
		/// Сохраняет имя субъекта s.
		/// </summary>
		/// <param name="s">
		/// Сохраняемый субъект.
		/// </param>
		public void DataSave( ISubject s )
		{
			// Natural or legal saving is chosen by s.Type, not by the selector's CurrentType.
			this.m_LabeledNameControl.DataSave( s );
		}

		public bool ReadOnly
		{
			set
			{
				simpleType.ReadOnly	= value;
				this.m_LabeledNameControl.ReadOnly	= value;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lType = new System.Windows.Forms.Label();
			this.txtName3 = new System.Windows.Forms.TextBox();
			this.txtName2 = new System.Windows.Forms.TextBox();
			this.txtName1 = new System.Windows.Forms.TextBox();
			this.lName3 = new System.Windows.Forms.Label();
			this.lName2 = new System.Windows.Forms.Label();
			this.lName1 = new System.Windows.Forms.Label();
			this.simpleType = new SimpleType();
			this.SuspendLayout();
			// 
			// lType
			// 
			this.lType.AutoSize = true;
			this.lType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lType.Location = new System.Drawing.Point(11, 9);
			this.lType.Name = "lType";
			this.lType.Size = new System.Drawing.Size(97, 13);
			this.lType.TabIndex = 50;
			this.lType.Text = "Тип контрагента:";
			// 
			// txtName3
			// 
			this.txtName3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtName3.Location = new System.Drawing.Point(123, 85);
			this.txtName3.Name = "txtName3";
			this.txtName3.Size = new System.Drawing.Size(260, 20);
			this.txtName3.TabIndex = 66;
			// 
			// txtName2
			// 
			this.txtName2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtName2.Location = new System.Drawing.Point(123, 61);
			this.txtName2.Name = "txtName2";
			this.txtName2.Size = new System.Drawing.Size(260, 20);
			this.txtName2.TabIndex = 65;
			// 
			// txtName1
			// 
			this.txtName1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtName1.Location = new System.Drawing.Point(123, 38);
			this.txtName1.Name = "txtName1";
			this.txtName1.Size = new System.Drawing.Size(260, 20);
			this.txtName1.TabIndex = 64;
			// 
			// lName3
			// 
			this.lName3.AutoSize = true;
			this.lName3.Location = new System.Drawing.Point(7, 85);
			this.lName3.Name = "lName3";
			this.lName3.Size = new System.Drawing.Size(57, 13);
			this.lName3.TabIndex = 63;
			this.lName3.Text = "Отчество:";
			// 
			// lName2
			// 
			this.lName2.AutoSize = true;
			this.lName2.Location = new System.Drawing.Point(7, 61);
			this.lName2.Name = "lName2";
			this.lName2.Size = new System.Drawing.Size(32, 13);
			this.lName2.TabIndex = 62;
			this.lName2.Text = "Имя:";
			// 
			// lName1
			// 
			this.lName1.AutoSize = true;
			this.lName1.Location = new System.Drawing.Point(7, 38);
			this.lName1.Name = "lName1";
			this.lName1.Size = new System.Drawing.Size(59, 13);
			this.lName1.TabIndex = 61;
			this.lName1.Text = "Фамилия:";
			// 
			// simpleType
			// 
			this.simpleType.ChangeEvent = null;
			this.simpleType.CurrentType = typeof(GALRIRIX.Economic.Subjects.INaturalPerson);
			this.simpleType.Location = new System.Drawing.Point(120, 5);
			this.simpleType.Name = "simpleType";
			this.simpleType.Size = new System.Drawing.Size(268, 24);
			this.simpleType.TabIndex = 49;
			// 
			// TypedSimpleNamePicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.txtName3);
			this.Controls.Add(this.txtName2);
			this.Controls.Add(this.txtName1);
			this.Controls.Add(this.lName3);
			this.Controls.Add(this.lName2);
			this.Controls.Add(this.lName1);
			this.Controls.Add(this.simpleType);
			this.Controls.Add(this.lType);
			this.MinimumSize = new System.Drawing.Size(387, 106);
			this.Name = "TypedSimpleNamePicker";
			this.Size = new System.Drawing.Size(387, 106);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}

	public class SimpleLabeledNameControls : LabeledNameControl
	{
		public override void  SetLegalPersonMode()
		{
			NaturalNameControls naturalControls = (NaturalNameControls) ctlsNaturalName;
			LegalNameControls	legalControls = (LegalNameControls) ctlsLegalName;

			// Only the active set keeps its Enter handlers; Init detached both, so none are
			// attached until a mode is first set.
			naturalControls.FreeEvents();
			legalControls.InitEvents();

			legalControls.isToVisible = false;

			label1.Text = this.LegalLabelText1;
			label2.Text = this.LegalLabelText2;
			// Legal mode labels two fields; SetNaturalPersonMode shows the third label again.
			label3.Visible = false;

			if( m_Checker != null )
				legalControls.InitMaxLengthForControlsByChecker( m_Checker.legal_person_checker );
		}

		public override void SetNaturalPersonMode()
		{
			NaturalNameControls naturalControls = (NaturalNameControls) ctlsNaturalName;
			LegalNameControls	legalControls = (LegalNameControls) ctlsLegalName;

			naturalControls.InitEvents();
			legalControls.FreeEvents();

			legalControls.isToVisible = true;

			label1.Text = this.NaturalLabelText1;
			label2.Text = this.NaturalLabelText2;
			label3.Visible = true;

			if( m_Checker != null )
				naturalControls.InitMaxLengthForControlsByChecker( m_Checker.natural_person_checker );
		}
	}
}
