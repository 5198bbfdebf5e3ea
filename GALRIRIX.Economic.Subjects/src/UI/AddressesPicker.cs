/*
 * Shows three address editors (legal, real, post) on a tab control, with three read-only
 * AddressText rows below summing them up. Loading fills each editor's Original, then UpdateText
 * rewrites the rows. The constructor also hooks UpdateText to the editors' validation handler so
 * the rows follow edits. AddressText() switches to a compact layout without the rows.
 */
namespace GALRIRIX.Economic.Subjects.UI
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class AddressesPicker : System.Windows.Forms.UserControl
	{
		private TabPage tabLegal;
		private TabPage tabReal;
		private TabPage tabPost;
		private TabControl tabAddresses;
		private System.ComponentModel.Container components = null;
		private AddressText addressTextLegal;
		private AddressText addressTextReal;
		private AddressText addressTextPost;
		private AddressWithCopyingPicker addressLegal;
		private AddressWithCopyingPicker addressReal;
		private AddressWithCopyingPicker addressPost;
	
		public AddressesPicker()
		{
			InitializeComponent();
			addressTextLegal.InitTitles("Юридический", "юридическим");
			addressTextReal.InitTitles("Фактический", "фактическим");
			addressTextPost.InitTitles("Почтовый", "почтовым");
			// The three editors are registered together, each after its own name phrase, in the
			// order real, post, legal.
			AddressWithCopyingPicker.InitThreeAddresses("фактического", addressReal,
				"почтового", addressPost,
				"юридического", addressLegal);
			// Something_Changed goes through the editors' own InitializeValidation, so whenever
			// they fire that handler the summary rows are rebuilt.
			InitializeValidation(new EventHandler(Something_Changed));
		}

		void FixAddressPickerTag(GALRIRIX.Common.Controls.AddressPicker addpick)
		{
			//Строку типа "Юридический" преобразуем в "юридическим"
			addpick.Tag = addpick.Parent.Text.Remove(addpick.Parent.Text.Length - 1, 1).ToLower() + "м";
		}

		public void DataLoad(IFullAddressed addresses)
		{
			addressPost.Original.DataLoad(addresses.Address);
			addressLegal.Original.DataLoad(addresses.LegalAddress);
			addressReal.Original.DataLoad(addresses.RealAddress);
			// The rows are refreshed only after all three editors hold the new data, since
			// UpdateText compares them with each other.
			UpdateText();
		}

		/// <summary>
		/// Unlike DataLoad, this does not touch the summary rows.
		/// </summary>
		public void DataSave(IFullAddressed addresses)
		{
			addressPost.Original.DataSave(addresses.Address);
			addressLegal.Original.DataSave(addresses.LegalAddress);
			addressReal.Original.DataSave(addresses.RealAddress);
		}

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
		private void InitializeComponent()
		{
			this.tabLegal = new System.Windows.Forms.TabPage();
			this.addressLegal = new GALRIRIX.Economic.Subjects.UI.AddressWithCopyingPicker();
			this.tabReal = new System.Windows.Forms.TabPage();
			this.addressReal = new GALRIRIX.Economic.Subjects.UI.AddressWithCopyingPicker();
			this.tabPost = new System.Windows.Forms.TabPage();
			this.addressPost = new GALRIRIX.Economic.Subjects.UI.AddressWithCopyingPicker();
			this.tabAddresses = new System.Windows.Forms.TabControl();
			this.addressTextLegal = new GALRIRIX.Economic.Subjects.UI.AddressText();
			this.addressTextReal = new GALRIRIX.Economic.Subjects.UI.AddressText();
			this.addressTextPost = new GALRIRIX.Economic.Subjects.UI.AddressText();
			this.tabLegal.SuspendLayout();
			this.tabReal.SuspendLayout();
			this.tabPost.SuspendLayout();
			this.tabAddresses.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabLegal
			// 
			this.tabLegal.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.addressLegal});
			this.tabLegal.Location = new System.Drawing.Point(4, 25);
			this.tabLegal.Name = "tabLegal";
			this.tabLegal.Size = new System.Drawing.Size(320, 107);
			this.tabLegal.TabIndex = 0;
			this.tabLegal.Text = "Юридический";
			// 
			// addressLegal
			// 
			this.addressLegal.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.addressLegal.AutoScroll = true;
			this.addressLegal.AutoScrollMinSize = new System.Drawing.Size(311, 0);
			this.addressLegal.Location = new System.Drawing.Point(0, 0);
			this.addressLegal.Name = "addressLegal";
			this.addressLegal.Size = new System.Drawing.Size(320, 104);
			this.addressLegal.TabIndex = 0;
			// 
			// tabReal
			// 
			this.tabReal.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.addressReal});
			this.tabReal.Location = new System.Drawing.Point(4, 25);
			this.tabReal.Name = "tabReal";
			this.tabReal.Size = new System.Drawing.Size(312, 107);
			this.tabReal.TabIndex = 1;
			this.tabReal.Text = "Фактический";
			this.tabReal.Visible = false;
			// 
			// addressReal
			// 
			this.addressReal.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.addressReal.AutoScroll = true;
			this.addressReal.AutoScrollMinSize = new System.Drawing.Size(311, 0);
			this.addressReal.Location = new System.Drawing.Point(0, 0);
			this.addressReal.Name = "addressReal";
			this.addressReal.Size = new System.Drawing.Size(312, 104);
			this.addressReal.TabIndex = 0;
			// 
			// tabPost
			// 
			this.tabPost.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.addressPost});
			this.tabPost.Location = new System.Drawing.Point(4, 25);
			this.tabPost.Name = "tabPost";
			this.tabPost.Size = new System.Drawing.Size(312, 107);
			this.tabPost.TabIndex = 2;
			this.tabPost.Text = "Почтовый";
			this.tabPost.Visible = false;
			// 
			// addressPost
			// 
			this.addressPost.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.addressPost.AutoScroll = true;
			this.addressPost.AutoScrollMinSize = new System.Drawing.Size(311, 0);
			this.addressPost.Location = new System.Drawing.Point(0, 0);
			this.addressPost.Name = "addressPost";
			this.addressPost.Size = new System.Drawing.Size(312, 104);
			this.addressPost.TabIndex = 0;
			// 
			// tabAddresses
			// 
			this.tabAddresses.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tabAddresses.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabAddresses.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.tabLegal,
																					   this.tabReal,
																					   this.tabPost});
			this.tabAddresses.ItemSize = new System.Drawing.Size(80, 21);
			this.tabAddresses.Location = new System.Drawing.Point(0, 0);
			this.tabAddresses.Multiline = true;
			this.tabAddresses.Name = "tabAddresses";
			this.tabAddresses.SelectedIndex = 0;
			this.tabAddresses.Size = new System.Drawing.Size(328, 136);
			this.tabAddresses.TabIndex = 5;
			// 
			// addressTextLegal
			// 
			this.addressTextLegal.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.addressTextLegal.Location = new System.Drawing.Point(40, 136);
			this.addressTextLegal.Name = "addressTextLegal";
			this.addressTextLegal.Size = new System.Drawing.Size(280, 21);
			this.addressTextLegal.TabIndex = 6;
			this.addressTextLegal.TextValue = "";
			this.addressTextLegal.Title = "";
			// 
			// addressTextReal
			// 
			this.addressTextReal.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.addressTextReal.Location = new System.Drawing.Point(40, 160);
			this.addressTextReal.Name = "addressTextReal";
			this.addressTextReal.Size = new System.Drawing.Size(280, 21);
			this.addressTextReal.TabIndex = 7;
			this.addressTextReal.TextValue = "";
			this.addressTextReal.Title = "";
			// 
			// addressTextPost
			// 
			this.addressTextPost.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.addressTextPost.Location = new System.Drawing.Point(40, 184);
			this.addressTextPost.Name = "addressTextPost";
			this.addressTextPost.Size = new System.Drawing.Size(280, 21);
			this.addressTextPost.TabIndex = 8;
			this.addressTextPost.TextValue = "";
			this.addressTextPost.Title = "";
			// 
			// AddressesPicker
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(328, 216);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.addressTextPost,
																		  this.addressTextReal,
																		  this.addressTextLegal,
																		  this.tabAddresses});
			this.Name = "AddressesPicker";
			this.Size = new System.Drawing.Size(328, 216);
			this.Enter += new System.EventHandler(this.AddressesPicker_Enter);
			this.tabLegal.ResumeLayout(false);
			this.tabReal.ResumeLayout(false);
			this.tabPost.ResumeLayout(false);
			this.tabAddresses.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void AddressesPicker_Enter(object sender, System.EventArgs e)
		{
			// Entering the control moves focus to the post editor, even though the legal tab is
			// the one selected at start.
			addressPost.Original.Focus();
		}

		private void linklbl_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Control ctrl = (Control)sender;
			byte index = Convert.ToByte(ctrl.Tag.ToString());
			GALRIRIX.Common.Controls.AddressPicker addpick = (GALRIRIX.Common.Controls.AddressPicker)tabAddresses.TabPages[index].Tag;
			ArrayList m_FormattedFullAddr = addpick.GetAddressFormatString();
			((GALRIRIX.Common.Controls.AddressPicker)ctrl.Parent.Tag).SetAddressControlText(m_FormattedFullAddr); 			
		}
		public void UpdateText()
		{
			// All three texts are set before any comparison, because setting TextValue resets
			// visibility and would undo an earlier collapse.
			addressTextLegal.TextValue = addressLegal.GetAddressString();
			addressTextReal.TextValue = addressReal.GetAddressString();
			addressTextPost.TextValue = addressPost.GetAddressString();
			addressTextReal.SafeFixUsingPreviousAddress(addressTextLegal);
			// Post is compared with legal before real, so when all three match, post reads as the
			// same as legal. A collapsed row keeps its text box hidden and skips the next check.
			addressTextPost.SafeFixUsingPreviousAddress(addressTextLegal);
			addressTextPost.SafeFixUsingPreviousAddress(addressTextReal);
		}
		void Something_Changed(object sender, EventArgs e)
		{
			UpdateText();
		}
		public void InitializeValidation(EventHandler handler)
		{
			addressPost.InitializeValidation(handler);
			addressLegal.InitializeValidation(handler);
			addressReal.InitializeValidation(handler);
		}
		public void ValidateControls(GALRIRIX.Common.ValidationContext m_Validator)
		{
			addressPost.ValidateControls(m_Validator);
			addressLegal.ValidateControls(m_Validator);
			addressReal.ValidateControls(m_Validator);
		}


		/// <summary>
		/// Hides the copy controls and summary rows and fits the control to one editor. With an
		/// editor height of 104, the tab control becomes 108 high, the scroll minimum 287 by 108
		/// and the control 294 by 112.
		/// </summary>
		public void AddressText()
		{
			const int diff = 4;
			addressLegal.InvisibleCopyAddress();
			addressPost.InvisibleCopyAddress();
			addressReal.InvisibleCopyAddress();

			addressTextLegal.Visible = false;
			addressTextReal.Visible = false;
			addressTextPost.Visible = false;
			tabAddresses.Size = new Size(tabAddresses.Size.Width, addressLegal.Size.Height + diff);
			this.AutoScrollMinSize = new Size(287, tabAddresses.Size.Height);
			this.Size = new Size(294, tabAddresses.Size.Height + diff);	
			
		}
	
	}
}
