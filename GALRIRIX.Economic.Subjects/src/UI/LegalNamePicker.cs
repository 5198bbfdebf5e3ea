/*
 * Lays out three caption labels for name, short name and "to" beside an embedded
 * LegalNamePickerSimple, which holds the actual text boxes. ReadOnly, isToVisible, DataLoad and
 * DataSave pass straight through to that inner control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Summary description for LegalNamePicker.
	/// </summary>
	public class LegalNamePicker : System.Windows.Forms.UserControl, ILegalNameControls
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblShortName;
		private System.Windows.Forms.Label lblNameTo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LegalNamePicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public bool ReadOnly
		{
			set
			{
				legalNamePickerSimple.ReadOnly = value;
			}
		}
		public bool isToVisible
		{
			get
			{
				return legalNamePickerSimple.isToVisible;
			}
			set
			{
				legalNamePickerSimple.isToVisible = value;
			}

		}

		public void DataLoad(ILegalPerson lp)
		{
			legalNamePickerSimple.DataLoad(lp);
		}
		public void DataLoad(ISubject em)
		{
			legalNamePickerSimple.DataLoad(em);
		}
		public void DataSave(ILegalPerson lp)
		{
			legalNamePickerSimple.DataSave(lp);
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

		/// <summary>
		/// Created in InitializeComponent. Every forwarding member dereferences it, so it can only
		/// be used after the constructor has run.
		/// </summary>
		public LegalNamePickerSimple legalNamePickerSimple;

		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.lblShortName = new System.Windows.Forms.Label();
			this.lblNameTo = new System.Windows.Forms.Label();
			this.legalNamePickerSimple = new LegalNamePickerSimple();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblName.Location = new System.Drawing.Point(4, 4);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(59, 16);
			this.lblName.TabIndex = 29;
			this.lblName.Text = "Название:";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblShortName
			// 
			this.lblShortName.AutoSize = true;
			this.lblShortName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblShortName.Location = new System.Drawing.Point(4, 28);
			this.lblShortName.Name = "lblShortName";
			this.lblShortName.Size = new System.Drawing.Size(89, 16);
			this.lblShortName.TabIndex = 30;
			this.lblShortName.Text = "Сокр. название:";
			this.lblShortName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblNameTo
			// 
			this.lblNameTo.AutoSize = true;
			this.lblNameTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblNameTo.Location = new System.Drawing.Point(4, 52);
			this.lblNameTo.Name = "lblNameTo";
			this.lblNameTo.Size = new System.Drawing.Size(35, 16);
			this.lblNameTo.TabIndex = 32;
			this.lblNameTo.Text = "Кому:";
			this.lblNameTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// legalNamePickerSimple
			// 
			this.legalNamePickerSimple.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.legalNamePickerSimple.AutoScroll = true;
			this.legalNamePickerSimple.AutoScrollMinSize = new System.Drawing.Size(36, 68);
			this.legalNamePickerSimple.isToVisible = true;
			this.legalNamePickerSimple.Location = new System.Drawing.Point(100, 0);
			this.legalNamePickerSimple.Name = "legalNamePickerSimple";
			this.legalNamePickerSimple.Size = new System.Drawing.Size(36, 72);
			this.legalNamePickerSimple.TabIndex = 33;
			// 
			// LegalNamePicker
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.legalNamePickerSimple);
			this.Controls.Add(this.lblNameTo);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblShortName);
			this.Name = "LegalNamePicker";
			this.Size = new System.Drawing.Size(136, 72);
			this.ResumeLayout(false);

		}
	}
}
