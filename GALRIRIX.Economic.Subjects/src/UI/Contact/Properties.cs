/*
 * Implements a dialog for editing one contact entry: a drop-down of contact type names, a text
 * value and a note. For a new entry the caller fills the type list with StartNewContactInfo, and
 * for an existing one with DataLoad. After OK the caller calls DataSave, which maps the selected
 * name back to a type object through GetContactType. Each change of the type or the text reruns
 * validation, and Ok closes the dialog only when the validator reports success.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects.UI.Contact
{
	public class Properties : Form
	{
		private System.Windows.Forms.ComboBox cmbType;
		private System.Windows.Forms.TextBox txtText;
		private System.Windows.Forms.TextBox txtNote;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lNote;
		private System.Windows.Forms.Label lText;
		private System.Windows.Forms.Label lType;
		private System.ComponentModel.Container components = null;

		protected ValidationContext m_Validator = new ValidationContext();
	
		public Properties() {
			InitializeComponent();
			m_Validator.Initialize();
			cmbType.TextChanged += new System.EventHandler(Something_Changed);
			cmbType.SelectedIndexChanged += new System.EventHandler(Something_Changed);
			txtText.TextChanged += new System.EventHandler(Something_Changed);
			// Validation runs once here so the validator state already covers the empty starting
			// fields, even if the user edits nothing before pressing Ok.
			ValidateControls();
		}
		
		private void ValidateControls() {
			m_Validator.StartValidation();
			m_Validator.ValidateRequired(cmbType);
			m_Validator.ValidateRequired(txtText);
		}

		private void Something_Changed(object sender, System.EventArgs e) {
			ValidateControls();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		public void StartNewContactInfo(IEnumerable types) {
			foreach(IContactType ct in types) {
				string nn = ct.Name;
				cmbType.Items.Add(nn);
			}
		}

		public void DataLoad(IContactInfo ci, IEnumerable types) {
			txtText.Text = ci.text;
			txtNote.Text = ci.Note;
			foreach(IContactType ct in types) {
				string nn = ct.Name;
				cmbType.Items.Add(nn);
				// Interfaces cannot overload ==, so this is a reference check, and an entry is
				// preselected only if its ContactType is the same object found in types.
				if(ci.ContactType == ct)
					cmbType.SelectedItem = nn;
			}
		}

		public void DataSave(IContactInfo ci, IEnumerable types) {
			ci.text = txtText.Text;
			ci.Note = txtNote.Text;
			ci.ContactType = GetContactType(types);
		}

		/// <summary>
		/// Matches by name and returns the first type whose Name equals the selected item. With
		/// duplicate names, the first one wins. It returns null when nothing is selected or no name
		/// matches.
		/// </summary>
		public IContactType GetContactType(IEnumerable types) {
			foreach(IContactType ct in types) {
				string nn = ct.Name;
				if(ct.Name == (string)cmbType.SelectedItem)
					return ct;
			}
			return null;
		}

		private void InitializeComponent() {
			this.cmbType = new System.Windows.Forms.ComboBox();
			this.lNote = new System.Windows.Forms.Label();
			this.txtText = new System.Windows.Forms.TextBox();
			this.lText = new System.Windows.Forms.Label();
			this.lType = new System.Windows.Forms.Label();
			this.txtNote = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cmbType
			// 
			this.cmbType.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbType.Location = new System.Drawing.Point(88, 8);
			this.cmbType.MaxDropDownItems = 11;
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new System.Drawing.Size(380, 21);
			this.cmbType.TabIndex = 13;
			// 
			// lNote
			// 
			this.lNote.Location = new System.Drawing.Point(8, 64);
			this.lNote.Name = "lNote";
			this.lNote.Size = new System.Drawing.Size(80, 21);
			this.lNote.TabIndex = 12;
			this.lNote.Text = "Заметки:";
			this.lNote.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtText
			// 
			this.txtText.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtText.Location = new System.Drawing.Point(88, 36);
			this.txtText.MaxLength = 50;
			this.txtText.Name = "txtText";
			this.txtText.Size = new System.Drawing.Size(380, 20);
			this.txtText.TabIndex = 14;
			this.txtText.Text = "";
			// 
			// lText
			// 
			this.lText.Location = new System.Drawing.Point(8, 36);
			this.lText.Name = "lText";
			this.lText.Size = new System.Drawing.Size(80, 21);
			this.lText.TabIndex = 11;
			this.lText.Text = "Текст:";
			this.lText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lType
			// 
			this.lType.Location = new System.Drawing.Point(8, 8);
			this.lType.Name = "lType";
			this.lType.Size = new System.Drawing.Size(80, 21);
			this.lType.TabIndex = 10;
			this.lType.Text = "Тип контакта:";
			this.lType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtNote
			// 
			this.txtNote.AcceptsReturn = true;
			this.txtNote.AcceptsTab = true;
			this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtNote.Location = new System.Drawing.Point(88, 64);
			this.txtNote.Multiline = true;
			this.txtNote.Name = "txtNote";
			this.txtNote.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtNote.Size = new System.Drawing.Size(380, 72);
			this.txtNote.TabIndex = 15;
			this.txtNote.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(312, 144);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 16;
			this.btnOk.Text = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(393, 144);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 17;
			this.btnCancel.Text = "Отмена";
			// 
			// Properties
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(474, 176);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.cmbType);
			this.Controls.Add(this.lNote);
			this.Controls.Add(this.txtText);
			this.Controls.Add(this.txtNote);
			this.Controls.Add(this.lText);
			this.Controls.Add(this.lType);
			this.MinimumSize = new System.Drawing.Size(200, 170);
			this.Name = "Properties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Контактная информация:";
			this.ResumeLayout(false);

		}

	private void btnOk_Click(object sender, System.EventArgs e)
	{
		if (!m_Validator.Validated)
		{
			Alert.Warning(this, "Некоторые поля содержат некорректные значения.");
			return;
		}

		this.DialogResult = DialogResult.OK;
		this.Close();
	}
	}
}
