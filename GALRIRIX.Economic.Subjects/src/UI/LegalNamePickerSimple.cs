/*
 * Provides a user control with three text boxes (name, short name and the "to" name), plus
 * LegalNameControls, a helper that holds the loading, saving and read-only logic for any three
 * such boxes. The control creates its boxes in InitializeComponent and hands them to its
 * LegalNameControls instance through Init. All its public members then delegate to that helper. A
 * LegalNameControls built with the parameterless constructor has null box fields until Init is
 * called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Summary description for LegalNamePickerSimple.
	/// </summary>
	public class LegalNamePickerSimple : System.Windows.Forms.UserControl, ILegalNameControls
	{
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtShortName;
		private System.Windows.Forms.TextBox txtNameTo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LegalNamePickerSimple()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// This has to follow InitializeComponent, since the text boxes passed in are created
			// there.
			m_LegalNameControls.Init(this.txtName, this.txtShortName, this.txtNameTo);
		}

		/// <summary>
		/// The field initializer runs before the constructor body, so the instance already exists
		/// when Init is called.
		/// </summary>
		public LegalNameControls m_LegalNameControls = new LegalNameControls();

		public bool ReadOnly
		{
			set	{ m_LegalNameControls.ReadOnly = value;}
		}
		public bool isToVisible
		{
			get	{return m_LegalNameControls.isToVisible;}
			set	{m_LegalNameControls.isToVisible = value;}
		}

		public void DataLoad(ILegalPerson lp)					{ m_LegalNameControls.DataLoad(lp);}
		public void DataLoad(ISubject em)						{ m_LegalNameControls.DataLoad(em);}
		public void DataSave(ILegalPerson lp)					{ m_LegalNameControls.DataSave(lp);}

		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtShortName = new System.Windows.Forms.TextBox();
			this.txtNameTo = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtName
			// 
			this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtName.Location = new System.Drawing.Point(0, 0);
			this.txtName.MaxLength = 250;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(33, 20);
			this.txtName.TabIndex = 27;
			this.txtName.Text = "";
			// 
			// txtShortName
			// 
			this.txtShortName.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtShortName.Location = new System.Drawing.Point(0, 24);
			this.txtShortName.MaxLength = 200;
			this.txtShortName.Name = "txtShortName";
			this.txtShortName.Size = new System.Drawing.Size(33, 20);
			this.txtShortName.TabIndex = 28;
			this.txtShortName.Text = "";
			// 
			// txtNameTo
			// 
			this.txtNameTo.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtNameTo.Location = new System.Drawing.Point(0, 48);
			this.txtNameTo.MaxLength = 200;
			this.txtNameTo.Name = "txtNameTo";
			this.txtNameTo.Size = new System.Drawing.Size(33, 20);
			this.txtNameTo.TabIndex = 31;
			this.txtNameTo.Text = "";
			// 
			// LegalNamePickerSimple
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(36, 68);
			this.Controls.Add(this.txtNameTo);
			this.Controls.Add(this.txtShortName);
			this.Controls.Add(this.txtName);
			this.Name = "LegalNamePickerSimple";
			this.Size = new System.Drawing.Size(36, 68);
			this.ResumeLayout(false);

		}
	}

	public class LegalNameControls : ILegalNameControls
	{
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtShortName;
		private System.Windows.Forms.TextBox txtNameTo;

		private EventHandler txtName_Enter_handler;
		private EventHandler txtShortName_Enter_handler;

		public LegalNameControls() {}
		public LegalNameControls(System.Windows.Forms.TextBox txtName, System.Windows.Forms.TextBox txtShortName ,System.Windows.Forms.TextBox txtNameTo)
		{
			Init(txtName, txtShortName ,txtNameTo);
		}
		/// <summary>
		/// The Enter handlers are kept in fields so that FreeEvents can detach the same delegate
		/// instances that InitEvents attached. Each call to Init creates and attaches a new pair.
		/// </summary>
		public void Init(System.Windows.Forms.TextBox txtName, System.Windows.Forms.TextBox txtShortName ,System.Windows.Forms.TextBox txtNameTo)
		{
			this.txtName = txtName;
			this.txtShortName = txtShortName;
			this.txtNameTo = txtNameTo;
			
			txtName_Enter_handler = new EventHandler(txtName_Enter);
			txtShortName_Enter_handler = new EventHandler(txtShortName_Enter);

			InitEvents();
		}
		/// <summary>
		/// Overrides the designer's MaxLength values of 250, 200 and 200 with the limits supplied
		/// by the checker.
		/// </summary>
		public void InitMaxLengthForControlsByChecker(LegalPersonLengthFieldsChecker c)
		{
			txtName			.MaxLength =c.MaxLength_Name;
			txtShortName	.MaxLength =c.MaxLength_ShortName;
			txtNameTo		.MaxLength =c.MaxLength_NameTo;
		}
		public void InitEvents()
		{
			txtName			.Enter += txtName_Enter_handler;
			txtShortName	.Enter += txtShortName_Enter_handler;
		}
		/// <summary>
		/// Removing by the stored delegates is what makes the detach match the attach. InitEvents
		/// can be called again afterwards to re-subscribe.
		/// </summary>
		public void FreeEvents()
		{
			txtName			.Enter -= txtName_Enter_handler;
			txtShortName	.Enter -= txtShortName_Enter_handler;
		}

		public bool ReadOnly
		{
			set
			{
				txtName.ReadOnly		= value;
				txtShortName.ReadOnly	= value;
				txtNameTo.ReadOnly		= value;
			}
		}
		public bool isToVisible
		{
			// In WinForms this getter reports false while any parent is hidden, even after true
			// was assigned.
			get	{return txtNameTo.Visible;}
			set	{txtNameTo.Visible = value;}

		}

		public void DataLoad(ILegalPerson lp)
		{
			txtName		.Text	= lp.Name;
			txtShortName.Text	= lp.ShortName;
			txtNameTo	.Text	= lp.NameTo;
		}
		public void DataLoad(ISubject em)
		{
			// For a natural person, the three boxes are reused as last name, first name and middle
			// name. This ordering differs from the ordering FIOPicker uses for the same data.
			if (typeof(INaturalPerson).IsAssignableFrom(em.Type))
			{
				INaturalPerson tINatural	= em as INaturalPerson;
				txtName			.Text = tINatural.LastName;
				txtShortName	.Text = tINatural.FirstName;
				txtNameTo		.Text = tINatural.MiddleName;
			}
			else
			{
				ILegalPerson tILegal = em as ILegalPerson;
				txtName			.Text = tILegal.Name;
				txtShortName	.Text = tILegal.ShortName;
				txtNameTo		.Text = tILegal.NameTo;
			}
		}
		/// <summary>
		/// All three values are written, including NameTo while its box is hidden through
		/// isToVisible.
		/// </summary>
		public void DataSave(ILegalPerson lp)
		{
			lp.Name		= txtName		.Text;
			lp.ShortName= txtShortName	.Text;
			lp.NameTo	= txtNameTo		.Text;
		}

		private void txtName_Enter(object sender, System.EventArgs e)
		{
			txtName.Focus();
		}

		private void txtShortName_Enter(object sender, System.EventArgs e)
		{
			txtShortName.Focus();
		}


	}
}
