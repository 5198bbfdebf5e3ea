/*
 * Dialog for settling one field's conflict: the old and new values sit side by side above the
 * merged value. The constructor swaps each designer TextBox for an editor from
 * FieldValues.CreateEditor, placed where the TextBox was. It records the original sizes and
 * positions, and the Resize handler scales the layout from them. The links copy the old or new
 * text into the merged editor, and OK writes the merged editor's text to FieldValues.Merged. Text
 * is read or written only when an editor is a TextBox; for any other editor reads give an empty
 * string and writes do nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	public class ValueResolver : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Button btnOk;
		protected System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtOld;
		private System.Windows.Forms.Label lOld;
		private System.Windows.Forms.Label lNew;
		private System.Windows.Forms.TextBox txtNew;
		private System.Windows.Forms.LinkLabel linkOld;
		private System.Windows.Forms.LinkLabel linkNew;
		private System.Windows.Forms.Label lMerged;
		private System.Windows.Forms.TextBox txtMerged;
		private System.Windows.Forms.Label lName;
		private System.Windows.Forms.GroupBox gboxSplitter;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components = null;

		/// <summary>
		/// These zero defaults make the Resize handler do nothing until the constructor has
		/// recorded the real layout.
		/// </summary>
		private System.Drawing.Size origSize = new System.Drawing.Size(0,0);
		private System.Drawing.Size origCOldNewSize = new System.Drawing.Size(0,0);
		private System.Drawing.Point origCNewLocation = new System.Drawing.Point(0,0);
		private System.Drawing.Size origCMergedSize = new System.Drawing.Size(0,0);
		private System.Drawing.Point origCMergedLocation = new System.Drawing.Point(0,0);
		private System.Drawing.Point origLMergedLocation = new System.Drawing.Point(0,0);

		/// <summary>
		/// Each CreateControlByTextBox call overwrites this, so after the constructor it holds the
		/// merged editor's natural size.
		/// </summary>
		private System.Drawing.Size origCtlSize = new System.Drawing.Size(0,0);
		private int otigLinkY = 0;
	
		private System.Windows.Forms.Control ctlNew;
		private System.Windows.Forms.Control ctlOld;
		private System.Windows.Forms.Control ctlMerged;

		private FieldValues m_Field;

		public ValueResolver(FieldValues field)
		{
			m_Field = field;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			string fieldName = field.Name;
			string groupName = field.GroupName;
			// An empty group gives just the field name; group "A" and field "B" give "A\B" inside
			// the quotes.
			lName.Text = 
				groupName == "" ? String.Format("Поле \"{0}\" :", fieldName) : 
					String.Format("Поле \"{0}\\{1}\" :", groupName, fieldName);
			lOld.Text = "Старое значение";
			lNew.Text = "Новое значение";
			lMerged.Text = "Оставить значение";
			linkNew.Text = String.Format("{0} Оставить новое значение", (char) 0x2193);
			linkOld.Text = String.Format("{0} Оставить старое значение", (char) 0x2193);

			// Recorded from the designer layout before the editors are swapped in and before Size
			// is changed below.
			origSize = Size;
			origCOldNewSize = txtNew.Size;
			origCMergedSize = txtMerged.Size;
			origCNewLocation = txtNew.Location;
			origCMergedLocation = txtMerged.Location;
			otigLinkY = linkNew.Location.Y;
			origLMergedLocation = lMerged.Location;

			ctlNew = CreateControlByTextBox(field, txtNew);
			ctlOld = CreateControlByTextBox(field, txtOld);
			ctlMerged = CreateControlByTextBox(field, txtMerged);
			SetControlText(ctlNew, field.New);
			SetControlText(ctlOld, field.Old);
			SetControlText(ctlMerged, field.Merged);
			// The merged editor stays editable so the user can type a value of their own.
			SetControlReadOnly(ctlNew);
			SetControlReadOnly(ctlOld);
			// Grows the form by twice the gap between the editor's natural size and the text box
			// it replaced. For example, an editor 296 wide in place of the 196-wide box adds 200
			// to the width. Setting Size raises Resize, which spreads that growth over the
			// controls.
			Size = new Size (origSize.Width + (origCtlSize.Width - txtNew.Size.Width) * 2, origSize.Height + (origCtlSize.Height - txtNew.Size.Height) * 2);

		}

		private Control CreateControlByTextBox(FieldValues field, TextBox txt)
		{
			Control ctl = field.CreateEditor();
			// The natural size is taken before the editor is fitted to the text box.
			this.origCtlSize = ctl.Size;
			ctl.Size = txt.Size;
			ctl.TabIndex = txt.TabIndex;
			ctl.Location = txt.Location;
			this.Controls.Add(ctl);
			this.Controls.Remove(txt);
			return ctl;
		}

		private void SetControlText(Control ctrl, string text)
		{
			TextBox textBox = ctrl as TextBox;
			if (textBox != null)
			{
				textBox.Text = text;
			}
		}

		private void SetControlReadOnly(Control ctrl)
		{
			TextBox textBox = ctrl as TextBox;
			if (textBox != null)
			{
				textBox.ReadOnly = true;
			}
		}

		private string GetControlText(Control ctrl)
		{
			TextBox textBox = ctrl as TextBox;
			// For a non-TextBox editor this gives "", so OK would set Merged to an empty string.
			return textBox!=null?textBox.Text:"";
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ValueResolver));
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtOld = new System.Windows.Forms.TextBox();
			this.lOld = new System.Windows.Forms.Label();
			this.lNew = new System.Windows.Forms.Label();
			this.txtNew = new System.Windows.Forms.TextBox();
			this.linkOld = new System.Windows.Forms.LinkLabel();
			this.linkNew = new System.Windows.Forms.LinkLabel();
			this.lMerged = new System.Windows.Forms.Label();
			this.txtMerged = new System.Windows.Forms.TextBox();
			this.lName = new System.Windows.Forms.Label();
			this.gboxSplitter = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(268, 168);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(96, 24);
			this.btnOk.TabIndex = 5;
			this.btnOk.Text = "OК";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(372, 168);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 24);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Отмена";
			// 
			// txtOld
			// 
			this.txtOld.Location = new System.Drawing.Point(44, 60);
			this.txtOld.Name = "txtOld";
			this.txtOld.Size = new System.Drawing.Size(196, 20);
			this.txtOld.TabIndex = 7;
			this.txtOld.Text = "Old";
			// 
			// lOld
			// 
			this.lOld.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lOld.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lOld.Location = new System.Drawing.Point(24, 40);
			this.lOld.Name = "lOld";
			this.lOld.Size = new System.Drawing.Size(216, 16);
			this.lOld.TabIndex = 8;
			this.lOld.Text = "С";
			// 
			// lNew
			// 
			this.lNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lNew.Location = new System.Drawing.Point(252, 40);
			this.lNew.Name = "lNew";
			this.lNew.Size = new System.Drawing.Size(216, 16);
			this.lNew.TabIndex = 9;
			this.lNew.Text = "И";
			// 
			// txtNew
			// 
			this.txtNew.Location = new System.Drawing.Point(272, 60);
			this.txtNew.Name = "txtNew";
			this.txtNew.Size = new System.Drawing.Size(196, 20);
			this.txtNew.TabIndex = 10;
			this.txtNew.Text = "New";
			// 
			// linkOld
			// 
			this.linkOld.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.linkOld.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.linkOld.Location = new System.Drawing.Point(44, 84);
			this.linkOld.Name = "linkOld";
			this.linkOld.Size = new System.Drawing.Size(196, 16);
			this.linkOld.TabIndex = 11;
			this.linkOld.TabStop = true;
			this.linkOld.Text = "Оставить старое значение";
			this.linkOld.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.linkOld.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOld_LinkClicked);
			// 
			// linkNew
			// 
			this.linkNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.linkNew.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.linkNew.Location = new System.Drawing.Point(272, 84);
			this.linkNew.Name = "linkNew";
			this.linkNew.Size = new System.Drawing.Size(196, 16);
			this.linkNew.TabIndex = 12;
			this.linkNew.TabStop = true;
			this.linkNew.Text = "Оставить новое значение";
			this.linkNew.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.linkNew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkNew_LinkClicked);
			// 
			// lMerged
			// 
			this.lMerged.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lMerged.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lMerged.Location = new System.Drawing.Point(24, 108);
			this.lMerged.Name = "lMerged";
			this.lMerged.Size = new System.Drawing.Size(444, 16);
			this.lMerged.TabIndex = 13;
			this.lMerged.Text = "О";
			// 
			// txtMerged
			// 
			this.txtMerged.Location = new System.Drawing.Point(44, 128);
			this.txtMerged.Name = "txtMerged";
			this.txtMerged.Size = new System.Drawing.Size(424, 20);
			this.txtMerged.TabIndex = 14;
			this.txtMerged.Text = "Merged";
			// 
			// lName
			// 
			this.lName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lName.Location = new System.Drawing.Point(12, 12);
			this.lName.Name = "lName";
			this.lName.Size = new System.Drawing.Size(456, 16);
			this.lName.TabIndex = 15;
			this.lName.Text = "Поле \"Примечания\" :";
			// 
			// gboxSplitter
			// 
			this.gboxSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.gboxSplitter.Location = new System.Drawing.Point(0, 156);
			this.gboxSplitter.Name = "gboxSplitter";
			this.gboxSplitter.Size = new System.Drawing.Size(484, 4);
			this.gboxSplitter.TabIndex = 16;
			this.gboxSplitter.TabStop = false;
			this.gboxSplitter.Text = "gboxSplitter";
			// 
			// ValueResolver
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(484, 205);
			this.Controls.Add(this.gboxSplitter);
			this.Controls.Add(this.lName);
			this.Controls.Add(this.txtMerged);
			this.Controls.Add(this.txtNew);
			this.Controls.Add(this.txtOld);
			this.Controls.Add(this.lMerged);
			this.Controls.Add(this.linkNew);
			this.Controls.Add(this.linkOld);
			this.Controls.Add(this.lNew);
			this.Controls.Add(this.lOld);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(492, 232);
			this.Name = "ValueResolver";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Исправление конфликта между значениями полей";
			this.Resize += new System.EventHandler(this.ValueResolver_Resize);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// btnOk has DialogResult OK, so this runs as the dialog closes; Cancel has no handler and
		/// leaves Merged as it was.
		/// </summary>
		protected void btnOk_Click(object sender, System.EventArgs e)
		{
			m_Field.Merged = GetControlText(ctlMerged);
		}


		private void ValueResolver_Resize(object sender, System.EventArgs e)
		{
			// Guards against Resize events raised before the constructor has stored the original
			// size.
			if (origSize.Width != 0  &&  origSize.Height != 0)
			{
				// delta is positive when the form is smaller than recorded. The old and new
				// editors each take half of the width change. For example, a form 100 wider gives
				// delta -100, so each side editor grows by 50 and the new editor moves 50 to the
				// right.
				Size delta = origSize - this.Size;
				Size ctlNewOldSize = new Size(origCOldNewSize.Width - delta.Width / 2, origCOldNewSize.Height - delta.Height / 2);
				ctlNew.Size = ctlNewOldSize;
				this.ctlOld.Size = ctlNewOldSize;
				Size linkSize = new Size(ctlNewOldSize.Width, linkNew.Size.Height);
				linkNew.Size = linkSize;
				linkOld.Size = linkSize;
				Point newNewLocation = new Point(origCNewLocation.X - delta.Width / 2, origCNewLocation.Y);
				// lNew and linkNew shift by the distance ctlNew is about to move, so ctlNew must
				// be moved only afterwards.
				lNew.Location = new Point(lNew.Location.X + newNewLocation.X - ctlNew.Location.X, lNew.Location.Y);
				linkNew.Location = new Point(linkNew.Location.X + newNewLocation.X - ctlNew.Location.X, otigLinkY - delta.Height / 2);
				linkOld.Location = new Point(linkOld.Location.X, otigLinkY -  delta.Height / 2);
				this.ctlNew.Location = newNewLocation;
				// The merged editor takes the whole width change and half the height change. It
				// moves down by half the height change, like its label.
				this.ctlMerged.Size = new Size(origCMergedSize.Width - delta.Width, origCMergedSize.Height - delta.Height / 2);
				this.ctlMerged.Location = new Point(ctlMerged.Location.X,origCMergedLocation.Y - delta.Height / 2);
				lMerged.Location = new Point(lMerged.Location.X, origLMergedLocation.Y - delta.Height / 2);
			}
		}

		/// <summary>
		/// The links only copy text between editors; the field changes only when OK is pressed.
		/// </summary>
		private void linkOld_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			SetControlText(ctlMerged, GetControlText(ctlOld));
		}

		private void linkNew_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			SetControlText(ctlMerged, GetControlText(ctlNew));
		}
	}
}
