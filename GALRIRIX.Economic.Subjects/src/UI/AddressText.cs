/*
 * Shows one address as a caption plus a read-only text box. It can swap the text box for a label
 * saying the address matches an earlier one, so a repeated address is not shown twice.
 */
namespace GALRIRIX.Economic.Subjects.UI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;


	public class AddressText : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lTitle;
		private System.Windows.Forms.TextBox txtAddress;
		private System.Windows.Forms.Label lTheSameAs;
		private System.ComponentModel.Container components = null;
		private string _Title = "";
		public string TitleForTheSameAs = "предыдущим";

		public AddressText()
		{
			InitializeComponent();
			
		}
		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				_Title = value;
				// The label always gets a colon appended, so Title "Post" shows "Post:", while the
				// getter returns the value without it.
				lTitle.Text = value + ":";
			}
		}
		public void InitTitles(string t, string tForTheSameAs)
		{
			Title = t;
			TitleForTheSameAs = tForTheSameAs;
		}
		public string TextValue
		{
			get { return txtAddress.Text; }
			set
			{
				txtAddress.Text = value;
				// Only the exact empty string hides the caption and text box. Every set also hides
				// the match label, so a collapse from SafeFixUsingPreviousAddress must be redone
				// after each assignment.
				lTitle.Visible = txtAddress.Visible = value != String.Empty;
				lTheSameAs.Visible = false;
			}
		}
		
		public void SafeFixUsingPreviousAddress(string previous_address,string previous_name_text)
		{
			// Nothing happens when the text box is already hidden. So an empty address never
			// collapses into the match label, and a row collapsed once is not collapsed again
			// against a second address.
			if (txtAddress.Visible)
				if (txtAddress.Text == previous_address)
				{
					txtAddress.Visible = false;
					lTheSameAs.Visible = true;
					lTheSameAs.Text = "совпадает с " + previous_name_text;
				}
		}
		public void SafeFixUsingPreviousAddress(AddressText previous)
		{
			SafeFixUsingPreviousAddress(previous.TextValue,previous.TitleForTheSameAs);
		}



		/// <summary>
		///  Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lTitle = new System.Windows.Forms.Label();
			this.txtAddress = new System.Windows.Forms.TextBox();
			this.lTheSameAs = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lTitle
			// 
			this.lTitle.Location = new System.Drawing.Point(0, 0);
			this.lTitle.Name = "lTitle";
			this.lTitle.Size = new System.Drawing.Size(88, 20);
			this.lTitle.TabIndex = 0;
			this.lTitle.Text = "Юридический:";
			this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtAddress
			// 
			this.txtAddress.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtAddress.Location = new System.Drawing.Point(80, 0);
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.ReadOnly = true;
			this.txtAddress.Size = new System.Drawing.Size(72, 20);
			this.txtAddress.TabIndex = 1;
			this.txtAddress.Text = "";
			// 
			// lTheSameAs
			// 
			this.lTheSameAs.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lTheSameAs.Location = new System.Drawing.Point(80, 0);
			this.lTheSameAs.Name = "lTheSameAs";
			this.lTheSameAs.Size = new System.Drawing.Size(72, 20);
			this.lTheSameAs.TabIndex = 2;
			this.lTheSameAs.Text = "совпадает с";
			this.lTheSameAs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AddressText
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lTheSameAs,
																		  this.txtAddress,
																		  this.lTitle});
			this.Name = "AddressText";
			this.Size = new System.Drawing.Size(153, 21);
			this.ResumeLayout(false);

		}
		#endregion


	}
}
