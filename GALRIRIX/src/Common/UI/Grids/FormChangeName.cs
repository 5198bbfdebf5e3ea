/*
 * Asks for a name in a small modal dialog and keeps OK enabled only while the text passes
 * validation. Every text change re-runs the checks, and SettingsName returns the trimmed text.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Common.Controls;
using GALRIRIX.Common.UI.Dialogs;
namespace GALRIRIX.Common.UI.Grids
{
	/// <summary>
	/// FormChangeName модальная форма при помощи которой запрашивается 
	/// имя шаблона или настроек.
	/// </summary>
	public class FormChangeName : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private ValidationContext		_Validator;
		private System.Collections.IList _ExistingNames;
		
		public FormChangeName(string name, System.Collections.IList existingnames)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The validator and name list are set before the text, since assigning a new text
			// raises TextChanged, which validates against both; the explicit call below covers a
			// text that raises no change.
			_Validator = new ValidationContext();
			_Validator.Initialize();
			_ExistingNames = existingnames;
			txtName.Text = name;
			ValidateControls();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtName = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// TextBoxName
			// 
			this.txtName.Location = new System.Drawing.Point(10, 20);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(238, 20);
			this.txtName.TabIndex = 0;
			this.txtName.Text = "";
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			// 
			// btnOK
			// 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonOK.Location = new System.Drawing.Point(256, 18);
			this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "ОК";
			// 
			// FormChangeName
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(346, 64);
            this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.txtName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormChangeName";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Название";
			this.ResumeLayout(false);

		}
		#endregion

		private void txtName_TextChanged(object sender, EventArgs e)
		{
			ValidateControls();
		}

		private void ValidateControls()
		{
			_Validator.StartValidation();
			// The duplicate check uses the trimmed text, but the apostrophe check looks at the raw
			// text; the required check runs last.
			_Validator.ValidateIf(this.txtName, this.IsNameExists(txtName.Text.Trim()),
				"Название настроек таблицы не должно совпадать с уже существующими названиями.");
			_Validator.ValidateIf(this.txtName, txtName.Text.IndexOf("'") != -1,
				"Название настроек таблицы не должно содержать символ '.");
			_Validator.ValidateRequired(this.txtName);
			buttonOK.Enabled = _Validator.Validated;
		}

		private bool IsNameExists(string name)
		{
			// Exact, case-sensitive comparison against each entry; a null list throws here.
			foreach (string aName in this._ExistingNames)
			{
				if (name == aName)
					return true;
			}
			return false;
		}

		public string SettingsName
		{
			get{ return this.txtName.Text.Trim(); }
		}

	}
}
