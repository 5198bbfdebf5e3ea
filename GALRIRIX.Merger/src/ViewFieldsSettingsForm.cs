/*
 * A dialog that edits the six conflict-view settings of IViewFieldsSettings. Each property reads
 * or writes one check box directly, so setting the properties before showing the dialog fills it,
 * and reading them afterward returns whatever the user left. OK and Cancel only set the dialog
 * result and serve as the accept and cancel buttons. The check boxes keep their changes either
 * way, so the caller decides by the result whether to copy the values out, for instance with
 * ViewFieldsSettings.Load.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Диалоговое окно для редактирования настроек редактора конфликтов.
	/// </summary>
	public class ViewFieldsSettingsForm : System.Windows.Forms.Form, IViewFieldsSettings
	{
		protected System.Windows.Forms.CheckBox checkShowImportColumn;
		protected System.Windows.Forms.CheckBox checkEditKeyFields;
		protected System.Windows.Forms.LinkLabel linkSelectAll;
		protected System.Windows.Forms.CheckBox checkShowEqualFields;
		protected System.Windows.Forms.CheckBox checkShowEmptyFields;
		protected System.Windows.Forms.CheckBox checkShowAbsentFields;
		protected System.Windows.Forms.CheckBox checkShowInfillFields;
		protected System.Windows.Forms.Button btnOk;
		protected System.Windows.Forms.Button btnCancel;
		protected System.Windows.Forms.GroupBox gboxCheckBoxes;
		private System.Windows.Forms.GroupBox gboxSplitter;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components = null;

		/// <summary>
		/// Показывать ли значение в нашей базе в том случае, когда в полученных данных значения нет.
		/// </summary>
		public bool ShowInfill
		{
			// No separate field backs the setting; the check box itself is the stored value.
			get { return checkShowInfillFields.Checked; }
			set { checkShowInfillFields.Checked = value; }
		}

		/// <summary>
		/// Показывать ли значение в полученных данных в том случае, когда в нашей базе значения нет.
		/// </summary>
		public bool ShowAbsent
		{
			get { return checkShowAbsentFields.Checked; }
			set { checkShowAbsentFields.Checked = value; }
		}

		/// <summary>
		/// Показывать ли значения, не заполненные нигде.
		/// </summary>
		public bool ShowEmpty
		{
			get { return checkShowEmptyFields.Checked; }
			set { checkShowEmptyFields.Checked = value; }
		}

		/// <summary>
		/// Показывать ли значения, заполненные одинаково в обоих источниках.
		/// </summary>
		public bool ShowEqual
		{
			get { return checkShowEqualFields.Checked; }
			set { checkShowEqualFields.Checked = value; }
		}

		/// <summary>
		/// Разрешать ли редактировать ключевые поля.
		/// </summary>
		public bool EditKeyFields
		{
			get { return checkEditKeyFields.Checked; }
			set { checkEditKeyFields.Checked = value; }
		}

		/// <summary>
		/// Показывать ли колонку Новое в окне конфликтов.
		/// </summary>
		public bool ShowNewColumn
		{
			// The new-column setting maps to the box captioned as the import column.
			get { return checkShowImportColumn.Checked; }
			set { checkShowImportColumn.Checked = value; }
		}

		/// <summary>
		/// Конструктор класса.
		/// </summary>
		public ViewFieldsSettingsForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Освобождение всех ислользуемых ресурсов.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only container-held components are disposed here; the controls are released by the
			// base form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	
		#region Windows Form Designer generated code
		/// <summary>
		/// Метод сгенерирован студией.
		/// </summary>
		protected void InitializeComponent()
		{
			this.checkShowImportColumn = new System.Windows.Forms.CheckBox();
			this.checkEditKeyFields = new System.Windows.Forms.CheckBox();
			this.linkSelectAll = new System.Windows.Forms.LinkLabel();
			this.checkShowEqualFields = new System.Windows.Forms.CheckBox();
			this.checkShowEmptyFields = new System.Windows.Forms.CheckBox();
			this.checkShowAbsentFields = new System.Windows.Forms.CheckBox();
			this.checkShowInfillFields = new System.Windows.Forms.CheckBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gboxCheckBoxes = new System.Windows.Forms.GroupBox();
			this.gboxSplitter = new System.Windows.Forms.GroupBox();
			this.gboxCheckBoxes.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkShowImportColumn
			// 
			this.checkShowImportColumn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkShowImportColumn.Location = new System.Drawing.Point(24, 176);
			this.checkShowImportColumn.Name = "checkShowImportColumn";
			this.checkShowImportColumn.Size = new System.Drawing.Size(272, 16);
			this.checkShowImportColumn.TabIndex = 52;
			this.checkShowImportColumn.Text = "Показывать Импортуемую колонку";
			// 
			// checkEditKeyFields
			// 
			this.checkEditKeyFields.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkEditKeyFields.Location = new System.Drawing.Point(24, 152);
			this.checkEditKeyFields.Name = "checkEditKeyFields";
			this.checkEditKeyFields.Size = new System.Drawing.Size(272, 16);
			this.checkEditKeyFields.TabIndex = 51;
			this.checkEditKeyFields.Text = "Разрешить редактировать ключевые поля";
			// 
			// linkSelectAll
			// 
			this.linkSelectAll.AutoSize = true;
			this.linkSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.linkSelectAll.Location = new System.Drawing.Point(358, 112);
			this.linkSelectAll.Name = "linkSelectAll";
			this.linkSelectAll.Size = new System.Drawing.Size(74, 16);
			this.linkSelectAll.TabIndex = 46;
			this.linkSelectAll.TabStop = true;
			this.linkSelectAll.Text = "отметить все";
			this.linkSelectAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkSelectAll.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkSelectAll_LinkClicked);
			// 
			// checkShowEqualFields
			// 
			this.checkShowEqualFields.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkShowEqualFields.Location = new System.Drawing.Point(16, 96);
			this.checkShowEqualFields.Name = "checkShowEqualFields";
			this.checkShowEqualFields.Size = new System.Drawing.Size(416, 16);
			this.checkShowEqualFields.TabIndex = 42;
			this.checkShowEqualFields.Text = "импортируемое и существующее значения — СОВПАДАЮТ";
			// 
			// checkShowEmptyFields
			// 
			this.checkShowEmptyFields.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkShowEmptyFields.Location = new System.Drawing.Point(16, 72);
			this.checkShowEmptyFields.Name = "checkShowEmptyFields";
			this.checkShowEmptyFields.Size = new System.Drawing.Size(416, 16);
			this.checkShowEmptyFields.TabIndex = 43;
			this.checkShowEmptyFields.Text = "импортируемое и существующее значения — НЕ ЗАПОЛНЕНЫ";
			// 
			// checkShowAbsentFields
			// 
			this.checkShowAbsentFields.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkShowAbsentFields.Location = new System.Drawing.Point(16, 48);
			this.checkShowAbsentFields.Name = "checkShowAbsentFields";
			this.checkShowAbsentFields.Size = new System.Drawing.Size(416, 16);
			this.checkShowAbsentFields.TabIndex = 44;
			this.checkShowAbsentFields.Tag = "";
			this.checkShowAbsentFields.Text = "импортируемое значение — не заполнено, существующее — ЗАПОЛНЕНО";
			// 
			// checkShowInfillFields
			// 
			this.checkShowInfillFields.Checked = true;
			this.checkShowInfillFields.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkShowInfillFields.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkShowInfillFields.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.checkShowInfillFields.Location = new System.Drawing.Point(16, 24);
			this.checkShowInfillFields.Name = "checkShowInfillFields";
			this.checkShowInfillFields.Size = new System.Drawing.Size(416, 16);
			this.checkShowInfillFields.TabIndex = 45;
			this.checkShowInfillFields.Text = "импортируемое значение — ЗАПОЛНЕНО, существующее — не заполнено";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(264, 212);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(88, 24);
			this.btnOk.TabIndex = 53;
			this.btnOk.Text = "ОК";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(360, 212);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 24);
			this.btnCancel.TabIndex = 54;
			this.btnCancel.Text = "Отмена";
			// 
			// gboxCheckBoxes
			// 
			this.gboxCheckBoxes.Controls.Add(this.checkShowInfillFields);
			this.gboxCheckBoxes.Controls.Add(this.checkShowAbsentFields);
			this.gboxCheckBoxes.Controls.Add(this.checkShowEmptyFields);
			this.gboxCheckBoxes.Controls.Add(this.checkShowEqualFields);
			this.gboxCheckBoxes.Controls.Add(this.linkSelectAll);
			this.gboxCheckBoxes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.gboxCheckBoxes.Location = new System.Drawing.Point(8, 8);
			this.gboxCheckBoxes.Name = "gboxCheckBoxes";
			this.gboxCheckBoxes.Size = new System.Drawing.Size(440, 136);
			this.gboxCheckBoxes.TabIndex = 55;
			this.gboxCheckBoxes.TabStop = false;
			this.gboxCheckBoxes.Text = "Показать поля, где";
			// 
			// gboxSplitter
			// 
			this.gboxSplitter.Location = new System.Drawing.Point(0, 200);
			this.gboxSplitter.Name = "gboxSplitter";
			this.gboxSplitter.Size = new System.Drawing.Size(480, 4);
			this.gboxSplitter.TabIndex = 56;
			this.gboxSplitter.TabStop = false;
			this.gboxSplitter.Text = "gboxSplitter";
			// 
			// ViewFieldsSettingsForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(458, 244);
			this.Controls.Add(this.gboxSplitter);
			this.Controls.Add(this.gboxCheckBoxes);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.checkShowImportColumn);
			this.Controls.Add(this.checkEditKeyFields);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewFieldsSettingsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Настройки редактора конфликта";
			this.gboxCheckBoxes.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected void linkSelectAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Only the four show-field boxes in the group are checked; the key-field and
			// new-column boxes keep their state.
			checkShowAbsentFields.Checked = true;
			checkShowEmptyFields.Checked = true;
			checkShowEqualFields.Checked = true;
			checkShowInfillFields.Checked = true;
		}
	}
}
