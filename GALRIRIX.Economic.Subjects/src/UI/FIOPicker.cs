/*
 * Shows a person's name as three text boxes in a row: last name, first name, then middle name,
 * matching their tab order and x positions 0, 76 and 152. DataLoad fills the boxes from a name
 * object or from a subject, and DataSave writes them back to a name object. The constructor
 * records the designer layout. FIOPicker_Resize then uses those values to scale the box widths and
 * spacing in proportion to the control's width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Summary description for FIOPicker.
	/// </summary>
	public class FIOPicker : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox txtMiddleName;
		private System.Windows.Forms.TextBox txtLastName;
		private System.Windows.Forms.TextBox txtFirstName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private int initialShift;
		private int initialLastNameWidth;
		private int initialWidth;
		public FIOPicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Must run after InitializeComponent, because the boxes are created there. With the
			// designer layout this gives a shift of 76 - 0 = 76 and a last-name width of 72.
			initialShift = txtFirstName.Location.X - txtLastName.Location.X;
			initialLastNameWidth = txtLastName.Size.Width;
			initialWidth = this.Size.Width;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public void DataLoad(INaturalPersonName np)
		{
			txtFirstName	.Text = np.FirstName;
			txtMiddleName	.Text = np.MiddleName;
			txtLastName		.Text = np.LastName;
		}
		public void DataLoad(ISubject em)
		{
			// The branch is chosen by the subject's Type property, not by casting first. Legal
			// subjects put ShortName in the first-name box and Name in the last-name box, and the
			// middle-name box is cleared.
			if (typeof(INaturalPerson).IsAssignableFrom(em.Type))
			{
				INaturalPerson tINatural = em as INaturalPerson;
				txtFirstName	.Text = tINatural.FirstName;
				txtMiddleName	.Text = tINatural.MiddleName;
				txtLastName		.Text = tINatural.LastName;
			}
			else
			{
				ILegalPerson tILegal = em as ILegalPerson;
				txtFirstName	.Text = tILegal.ShortName;
				txtLastName		.Text = tILegal.Name;
				txtMiddleName	.Text = "";
			}
		}
		public void DataSave(INaturalPersonName np)
		{
			np.FirstName	= txtFirstName	.Text;
			np.MiddleName	= txtMiddleName	.Text;
			np.LastName		= txtLastName	.Text;
		}

		/// <summary>
		/// Режим "только для чтения"
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				txtFirstName	.ReadOnly	= value;
				txtMiddleName	.ReadOnly	= value;
				txtLastName		.ReadOnly	= value;
			}
		}

		private void InitializeComponent()
		{
			this.txtMiddleName = new System.Windows.Forms.TextBox();
			this.txtLastName = new System.Windows.Forms.TextBox();
			this.txtFirstName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtMiddleName
			// 
			this.txtMiddleName.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtMiddleName.Location = new System.Drawing.Point(152, 0);
			this.txtMiddleName.MaxLength = 25;
			this.txtMiddleName.Name = "txtMiddleName";
			this.txtMiddleName.Size = new System.Drawing.Size(72, 20);
			this.txtMiddleName.TabIndex = 2;
			this.txtMiddleName.Enter += new System.EventHandler(this.txtMiddleName_Enter);
			// 
			// txtLastName
			// 
			this.txtLastName.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtLastName.Location = new System.Drawing.Point(0, 0);
			this.txtLastName.MaxLength = 25;
			this.txtLastName.Name = "txtLastName";
			this.txtLastName.Size = new System.Drawing.Size(72, 20);
			this.txtLastName.TabIndex = 0;
			this.txtLastName.Enter += new System.EventHandler(this.txtLastName_Enter);
			// 
			// txtFirstName
			// 
			this.txtFirstName.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFirstName.Location = new System.Drawing.Point(76, 0);
			this.txtFirstName.MaxLength = 25;
			this.txtFirstName.Name = "txtFirstName";
			this.txtFirstName.Size = new System.Drawing.Size(72, 20);
			this.txtFirstName.TabIndex = 1;
			this.txtFirstName.Enter += new System.EventHandler(this.txtFirstName_Enter);
			// 
			// FIOPicker
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(228, 24);
			this.Controls.Add(this.txtMiddleName);
			this.Controls.Add(this.txtLastName);
			this.Controls.Add(this.txtFirstName);
			this.Name = "FIOPicker";
			this.Size = new System.Drawing.Size(228, 24);
			this.SizeChanged += new System.EventHandler(this.FIOPicker_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void txtFirstName_Enter(object sender, System.EventArgs e)
		{
			txtFirstName.FindForm();
		}

		private void txtLastName_Enter(object sender, System.EventArgs e)
		{
			txtLastName.Focus();
		}

		private void txtMiddleName_Enter(object sender, System.EventArgs e)
		{
			txtMiddleName.Focus();
		}

		private void FIOPicker_Resize(object sender, System.EventArgs e)
		{
			int width			= this.Size.Width;
			// Example: the initial width is 228 and the control is resized to 456, so the
			// coefficient is 2.0. The width becomes (72 + 3) * 2 = 150 and the shift becomes 152.
			// The first-name box moves to x = 152 and the middle-name box to x = 304.
			double coefficient	= (double)width/(double)initialWidth;
			int lastNameWidth	= (int)((initialLastNameWidth + 3) * coefficient);
			int shift			= (int)(initialShift * coefficient);
			int height			= this.txtLastName.Size.Height;
			// The other two boxes are placed relative to the last-name box's current location, so
			// they stay in line with it.
			Point location		= this.txtLastName.Location;

			this.txtLastName.Size = new Size(lastNameWidth, height);
			this.txtFirstName.Size = new Size(lastNameWidth, height);
			this.txtMiddleName.Size = new Size(lastNameWidth, height);

			this.txtFirstName.Location = new Point(location.X + shift, location.Y);
			this.txtMiddleName.Location = new Point(location.X + shift * 2, location.Y);
		}
	}
}
