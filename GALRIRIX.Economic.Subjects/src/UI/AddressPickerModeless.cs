/*
 * Edits three addresses side by side, each in its own AddressWithCopyingPicker2: legal, fact and
 * post. DataLoad feeds LegalAddress, RealAddress and Address into those three editors in that
 * order, and DataSave writes them back the same way. Validation setup, validation, field length
 * limits and ReadOnly go to all three editors alike. The copy links inside the editors share one
 * handler, which fills the editor holding the clicked link from one of the three editors.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Economic.Subjects;
using GALRIRIX.Common.Controls;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Summary description for AddressPickerModeless.
	/// </summary>
	public class AddressPickerModeless : System.Windows.Forms.UserControl, IAddressesControl
	{
		private System.Windows.Forms.Label lbAddressPost;
		private System.Windows.Forms.Label lbAddressLegal;
		private System.Windows.Forms.Label lbAddressFact;
		private AddressWithCopyingPicker2 contactAddressLegal;
		private AddressWithCopyingPicker2 contactAddressFact;
		private AddressWithCopyingPicker2 contactAddressPost;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddressPickerModeless()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Each editor gets the same click handler. The handler takes the source editor from
			// the link's name and the target from the link's parent, so no per-editor handler is
			// needed.
			contactAddressLegal.InitLegal(new EventHandler(SomethingLink_Click));
			contactAddressFact.InitFact(new EventHandler(SomethingLink_Click));
			contactAddressPost.InitPost(new EventHandler(SomethingLink_Click));
		}

		#region Implement IAddressesControl
		public void InitializeValidation(EventHandler handler)
		{
			contactAddressLegal.InitializeValidation(handler);
			contactAddressFact.InitializeValidation(handler);
			contactAddressPost.InitializeValidation(handler);
		}
		public void ValidateControls(GALRIRIX.Common.ValidationContext validator)
		{
			contactAddressLegal.ValidateControls(validator);
			contactAddressFact.ValidateControls(validator);
			contactAddressPost.ValidateControls(validator);
		}

		#endregion
		public void InitMaxLengthForControlsByChecker(AddressLengthFieldsChecker c)
		{
			contactAddressLegal.InitMaxLengthForControlsByChecker(c);
			contactAddressFact.InitMaxLengthForControlsByChecker(c);
			contactAddressPost.InitMaxLengthForControlsByChecker(c);
		}
		public void SetFocusOnAddressType(AddressType atype)
		{
			switch (atype)
			{
				case AddressType.Post: contactAddressPost.Select(); break;
				case AddressType.Legal: contactAddressLegal.Select(); break;
				// AddressType.Real selects the fact editor; any value not listed here leaves focus
				// where it is.
				case AddressType.Real: contactAddressFact.Select(); break;
			}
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbAddressPost = new System.Windows.Forms.Label();
			this.lbAddressLegal = new System.Windows.Forms.Label();
			this.lbAddressFact = new System.Windows.Forms.Label();
			this.contactAddressLegal = new GALRIRIX.Economic.Subjects.UI.AddressWithCopyingPicker2();
			this.contactAddressFact = new GALRIRIX.Economic.Subjects.UI.AddressWithCopyingPicker2();
			this.contactAddressPost = new GALRIRIX.Economic.Subjects.UI.AddressWithCopyingPicker2();
			this.SuspendLayout();
			// 
			// lbAddressPost
			// 
			this.lbAddressPost.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbAddressPost.Location = new System.Drawing.Point(0, 264);
			this.lbAddressPost.Name = "lbAddressPost";
			this.lbAddressPost.Size = new System.Drawing.Size(112, 16);
			this.lbAddressPost.TabIndex = 37;
			this.lbAddressPost.Text = "Почтовый адрес";
			// 
			// lbAddressLegal
			// 
			this.lbAddressLegal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbAddressLegal.Location = new System.Drawing.Point(0, 0);
			this.lbAddressLegal.Name = "lbAddressLegal";
			this.lbAddressLegal.Size = new System.Drawing.Size(136, 16);
			this.lbAddressLegal.TabIndex = 36;
			this.lbAddressLegal.Text = "Юридический адрес";
			// 
			// lbAddressFact
			// 
			this.lbAddressFact.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbAddressFact.Location = new System.Drawing.Point(0, 128);
			this.lbAddressFact.Name = "lbAddressFact";
			this.lbAddressFact.Size = new System.Drawing.Size(120, 16);
			this.lbAddressFact.TabIndex = 35;
			this.lbAddressFact.Text = "Фактический адрес";
			// 
			// contactAddressLegal
			// 
			this.contactAddressLegal.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.contactAddressLegal.AutoScrollMinSize = new System.Drawing.Size(212, 80);
			this.contactAddressLegal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.contactAddressLegal.IsRequired = false;
			this.contactAddressLegal.Location = new System.Drawing.Point(8, 24);
			this.contactAddressLegal.Name = "contactAddressLegal";
			this.contactAddressLegal.Size = new System.Drawing.Size(384, 88);
			this.contactAddressLegal.TabIndex = 0;
			// 
			// contactAddressFact
			// 
			this.contactAddressFact.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.contactAddressFact.AutoScrollMinSize = new System.Drawing.Size(212, 80);
			this.contactAddressFact.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.contactAddressFact.IsRequired = false;
			this.contactAddressFact.Location = new System.Drawing.Point(8, 152);
			this.contactAddressFact.Name = "contactAddressFact";
			this.contactAddressFact.Size = new System.Drawing.Size(384, 88);
			this.contactAddressFact.TabIndex = 1;
			// 
			// contactAddressPost
			// 
			this.contactAddressPost.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.contactAddressPost.AutoScrollMinSize = new System.Drawing.Size(212, 80);
			this.contactAddressPost.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.contactAddressPost.IsRequired = false;
			this.contactAddressPost.Location = new System.Drawing.Point(8, 288);
			this.contactAddressPost.Name = "contactAddressPost";
			this.contactAddressPost.Size = new System.Drawing.Size(384, 88);
			this.contactAddressPost.TabIndex = 2;
			// 
			// AddressPickerModeless
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.contactAddressPost,
																		  this.contactAddressFact,
																		  this.contactAddressLegal,
																		  this.lbAddressPost,
																		  this.lbAddressLegal,
																		  this.lbAddressFact});
			this.Name = "AddressPickerModeless";
			this.Size = new System.Drawing.Size(395, 392);
			this.ResumeLayout(false);

		}
		#endregion
		#region IAddress Members

		public void DataLoad(IFullAddressed addresses)
		{
			contactAddressLegal.DataLoad(addresses.LegalAddress);
			contactAddressFact.DataLoad(addresses.RealAddress);
			contactAddressPost.DataLoad(addresses.Address);
		}

		public void DataSave(IFullAddressed addresses)
		{
			contactAddressLegal.DataSave(addresses.LegalAddress);
			contactAddressFact.DataSave(addresses.RealAddress);
			contactAddressPost.DataSave(addresses.Address);
		}
		/// <summary>
		/// The cast makes overload resolution pick the IFullAddressed version; calling
		/// DataLoad(addresses) without it would choose this overload again and recurse without end.
		/// </summary>
		public void DataLoad(IFullDefAddressed addresses)
		{
			DataLoad((IFullAddressed)addresses);
		}

		public void DataSave(IFullDefAddressed addresses)
		{
			DataSave((IFullAddressed)addresses);
		}

		#endregion
		/// <summary>
		/// Only a LinkLabel whose direct parent is an AddressWithCopyingPicker2 does anything;
		/// other senders are ignored. That parent is the target, and it is loaded with the address
		/// of the editor chosen by the link name.
		/// </summary>
		private void SomethingLink_Click(object sender, EventArgs e)
		{
			LinkLabel lnk = sender as LinkLabel;
			if (lnk != null)
			{
				AddressWithCopyingPicker2 locat = lnk.Parent as AddressWithCopyingPicker2;
				if (locat != null)
				{
					// Name "lnkLegal" copies from the legal editor, "lnkFact" from the fact
					// editor, and any other name from the post editor. For example, clicking
					// lnkFact inside the post editor overwrites post with the fact address.
					string s = lnk.Name;
					if (s == "lnkLegal")
						locat.DataLoad(contactAddressLegal.GetAddress());
					else if (s == "lnkFact")
						locat.DataLoad(contactAddressFact.GetAddress());
					else locat.DataLoad(contactAddressPost.GetAddress());
					
				}
			}
		}

		/// <summary>
		/// Write-only: it sets the same flag on all three editors, and there is no getter to read
		/// it back.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				contactAddressLegal.ReadOnly = value;
				contactAddressFact.ReadOnly = value;
				contactAddressPost.ReadOnly = value;

			}
		}
	}
}
