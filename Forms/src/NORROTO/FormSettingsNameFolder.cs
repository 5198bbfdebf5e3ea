/*
 * A dialog that edits the ordered list of parts making up a subfolder name, each part held as an
 * OrderSubFolder in the Tag of a lvFields row. The caller fills the list with DataLoad, shows the
 * form, and on OK copies the rows back with DataSave. The user picks a field in cbFields.
 * Depending on that field's Type, the user then types text, picks a format variant, or gives
 * nothing. Add, Edit and Delete change the rows. Each handled event ends with FixedEnableButtons
 * recomputing which buttons are usable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NORROTO
{
    public class FormSettingsNameFolder : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Button btnSave;
        private Label label1;
        private ComboBox cbFields;
        private Button btnAddField;
        private ListView lvFields;
        private ComboBox cbFormatVariants;
        private Button btnEditField;
        private Button btnDeleteField;
        private TextBox txtFormatVariant;

        public FormSettingsNameFolder()
        {
            InitializeComponent();

            InitializeColumnsListViewFields();
            // The cbFields items are later cast to FieldFolderName, so every entry of
            // FieldsFolderNameLetter.Fields must be one.
            cbFields.Items.AddRange(FieldsFolderNameLetter.Fields.ToArray());
            // With no field selected yet, FixedElements hides both format inputs.
            FixedElements();
            FixedEnableButtons();
            FormHelper.FixFormIcon(this);
        }

        /// <summary>
        /// Two columns are created here: the field title, then the readable format.
        /// btnEditField_Click relies on the second one being SubItems[1].
        /// </summary>
        private void InitializeColumnsListViewFields()
        {
            var chName = new ColumnHeader { Text = "Название поля", Width = 200 };
            lvFields.Columns.Add(chName);

            chName = new ColumnHeader { Text = "Формат данных", Width = 200 };
            lvFields.Columns.Add(chName);
        }

        /// <summary>
        /// Load data in controls.
        /// </summary>
        /// <param name="orders">Order data</param>
        public void DataLoad(OrdersSubFolder orders)
        {
            // Rows are appended without clearing, so calling DataLoad twice shows each order
            // twice.
            foreach (OrderSubFolder order in orders.Orders)
            {
                AddOrderToListFields(order);
            }

            FixedEnableButtons();
        }

        /// <summary>
        /// Save data on object.
        /// </summary>
        /// <param name="orders">Order data</param>
        public void DataSave(OrdersSubFolder orders)
        {
            // The target's Orders list is emptied and refilled, so row order in lvFields becomes
            // the saved order and removed rows are dropped.
            orders.Orders.Clear();
            foreach (ListViewItem item in lvFields.Items)
            {
                orders.Orders.Add(item.Tag as OrderSubFolder);
            }
        }

        /// <summary>
        /// Add order to list.
        /// </summary>
        /// <param name="order">Order sub folder</param>
        private void AddOrderToListFields(OrderSubFolder order)
        {
            var lvItem = new ListViewItem(order.Title);
            var lvSubItemFormatted = new ListViewItem.ListViewSubItem(lvItem, order.ReadableFormat);
            lvItem.Tag = order;
            lvItem.SubItems.Add(lvSubItemFormatted);
            lvFields.Items.Add(lvItem);
        }

        #region Control elements
        /// <summary>
        /// Discharge enable buttons in active and not active.
        /// </summary>
        private void FixedEnableButtons()
        {
            // Adding needs a selected field plus one of three things: a chosen format variant,
            // non-empty text, or a field whose Type is null because it needs no format. For
            // example, a field of Type "t" with an empty text box gives false.
            bool isCanAdd = cbFields.SelectedItem != null && (cbFormatVariants.SelectedItem != null || !string.IsNullOrEmpty(txtFormatVariant.Text) || ((FieldFolderName)cbFields.SelectedItem).Type == null);

            // Add works with no row or one row selected; with one row selected, the new row is
            // inserted after it.
            btnAddField.Enabled = isCanAdd && lvFields.SelectedIndices.Count <= 1;
            // Editing needs exactly one selected row and input that would also be valid for
            // adding.
            btnEditField.Enabled = lvFields.SelectedItems != null && lvFields.SelectedItems.Count == 1 ? isCanAdd : false;
            btnDeleteField.Enabled = lvFields.SelectedItems != null && lvFields.SelectedItems.Count > 0;
            // Save stays disabled until at least one row exists, so an empty list cannot be
            // confirmed with OK.
            btnSave.Enabled = lvFields.Items != null && lvFields.Items.Count > 0;
        }

        private void cbFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // FixedElements runs first because it clears the format inputs, and the button state
            // must reflect that cleared input.
            FixedElements();
            FixedEnableButtons();
        }

        // Обработчик события в поле выбора формата
        private void cbFormatVariants_SelectedIndexChanged(object sender, EventArgs e)
        {
            FixedEnableButtons();
        }

        private void txtFormatVariant_TextChanged(object sender, EventArgs e)
        {
            FixedEnableButtons();
        }

        /// <summary>
        /// Fixed elements to the interface
        /// </summary>
        private void FixedElements()
        {
            // Changing the field discards any format typed or chosen for the previous field.
            // Clearing the text also raises txtFormatVariant_TextChanged.
            cbFormatVariants.SelectedItem = null;
            cbFormatVariants.Items.Clear();
            txtFormatVariant.Text = string.Empty;

            if (cbFields.SelectedItem == null)
            {
                cbFormatVariants.Visible = txtFormatVariant.Visible = false;
                return;
            }

            // Отображения и заполнения формата поля
            if (cbFields.SelectedItem != null)
            {
                FieldFolderName selectField = cbFields.SelectedItem as FieldFolderName;
                // Type null shows no format input, "t" shows the text box, and "v" shows the
                // variant list. Any other Type leaves the visibility as it was after the reset
                // above.
                if (selectField.Type == null)
                {
                    cbFormatVariants.Visible = txtFormatVariant.Visible = false;
                    return;
                }
                if (selectField.Type == "t")
                {
                    txtFormatVariant.Visible = true;
                    cbFormatVariants.Visible = false;
                    return;
                }
                if (selectField.Type == "v")
                {
                    txtFormatVariant.Visible = false;
                    cbFormatVariants.Visible = true;

                    // The variant list is rebuilt from the selected field's FormatVariants each
                    // time the field changes.
                    cbFormatVariants.Items.AddRange(selectField.FormatVariants.ToArray());
                }
            }
        }
        #endregion

        /// <summary>
        /// Prepare order sub folder.
        /// </summary>
        /// <returns>Order sub folder</returns>
        private OrderSubFolder PrepOrderSubFilder()
        {
            // A new OrderSubFolder is built from the current inputs. For Type "t" the text goes
            // into Value. Otherwise Format is the chosen variant, and it is left unset when
            // nothing is chosen, as for a Type null field.
            OrderSubFolder output = new OrderSubFolder();
            output.Field = ((FieldFolderName)cbFields.SelectedItem).Field;
            if (((FieldFolderName)cbFields.SelectedItem).Type == "t")
            {
                output.Value = txtFormatVariant.Text;
            }
            else
            { 
                if (cbFormatVariants.SelectedItem != null)
                {
                    output.Format = cbFormatVariants.SelectedItem as FormatVariant;
                }
            }

            return output;
        }

        private void btnAddField_Click(object sender, EventArgs e)
        {
            if (cbFields.SelectedItem != null)
            {
                if (((FieldFolderName)cbFields.SelectedItem).Type == null || cbFormatVariants.SelectedItem != null || !string.IsNullOrEmpty(txtFormatVariant.Text))
                {
                    OrderSubFolder order = PrepOrderSubFilder();
                    // The new row is appended when nothing is selected or the last row is
                    // selected. Otherwise it goes right after the first selected row; for example,
                    // with row 1 of 4 selected it is inserted at index 2.
                    if (lvFields.SelectedIndices == null || lvFields.SelectedIndices.Count == 0 || lvFields.SelectedIndices[0] == lvFields.Items.Count - 1)
                    {
                        AddOrderToListFields(order);
                    }
                    else
                    {
                        var lvItem = new ListViewItem(order.Title);
                        var lvSubItemFormatted = new ListViewItem.ListViewSubItem(lvItem, order.ReadableFormat);
                        lvItem.Tag = order;
                        lvItem.SubItems.Add(lvSubItemFormatted);
                        lvFields.Items.Insert(lvFields.SelectedIndices[0] + 1, lvItem);
                    }
                }
            }

            FixedEnableButtons();
        }

        private void btnEditField_Click(object sender, EventArgs e)
        {
            if (cbFields.SelectedItem != null)
            {
                if (((FieldFolderName)cbFields.SelectedItem).Type == null || cbFormatVariants.SelectedItem != null || !string.IsNullOrEmpty(txtFormatVariant.Text))
                {
                    // This relies on a selected row existing, which the enable rule guarantees by
                    // requiring exactly one. The row's Tag is replaced with a fresh object rather
                    // than changed in place.
                    int index = lvFields.SelectedIndices[0];
                    OrderSubFolder order = PrepOrderSubFilder();
                    lvFields.Items[index].Text = order.Title;
                    lvFields.Items[index].SubItems[1].Text = order.ReadableFormat;
                    lvFields.Items[index].Tag = order;
                }
            }

            FixedEnableButtons();
        }

        private void btnDeleteField_Click(object sender, EventArgs e)
        {
            // Получите выбранные ListViewItems в массив
            object[] items = new object[lvFields.SelectedItems.Count];
            lvFields.SelectedItems.CopyTo(items, 0);

            // Удалите каждый объект из ListView
            foreach (ListViewItem item in items)
            {
                lvFields.Items.Remove(item);
            }

            FixedEnableButtons();
        }

        /// <summary>
        /// Обработчик изменения выбранных атрибутов
        /// </summary>
        private void lvFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a single selected row loads its values back into the inputs; a multi-row
            // selection leaves the inputs as they are.
            if (lvFields.SelectedItems != null && lvFields.SelectedItems.Count == 1)
            {
                ParseOrderSubFolder(lvFields.SelectedItems[0]);
            }
            FixedEnableButtons();
        }

        private void ParseOrderSubFolder(ListViewItem item)
        {
            // Settings to select field
            foreach (FieldFolderName field in cbFields.Items)
            {
                // Setting SelectedItem can raise cbFields_SelectedIndexChanged, whose
                // FixedElements clears the inputs and refills the variants. That is why the format
                // is restored only after the field.
                if (field.Field == ((OrderSubFolder)item.Tag).Field)
                {
                    cbFields.SelectedItem = field;
                    break;
                }

            }

            // Setting to type
            if (((OrderSubFolder)item.Tag).Format == null)
            {
                txtFormatVariant.Text = ((OrderSubFolder)item.Tag).Value;
            }
            else
            {
                foreach (FormatVariant format in cbFormatVariants.Items)
                {
                    if (format.Format == ((OrderSubFolder)item.Tag).Format.Format)
                    {
                        cbFormatVariants.SelectedItem = format;
                        break;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components before the base form releases the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// txtFormatVariant and cbFormatVariants share one position, and FixedElements shows at
        /// most one of them. Save returns DialogResult.OK and Cancel returns DialogResult.Cancel,
        /// so the caller can decide from the dialog result whether to call DataSave.
        /// </summary>
        private void InitializeComponent()
        {
            btnCancel = new Button();
            btnSave = new Button();
            label1 = new Label();
            cbFields = new ComboBox();
            btnAddField = new Button();
            lvFields = new ListView();
            cbFormatVariants = new ComboBox();
            btnEditField = new Button();
            btnDeleteField = new Button();
            txtFormatVariant = new TextBox();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(399, 301);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(90, 23);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "Отменить";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSave.DialogResult = DialogResult.OK;
            btnSave.Location = new Point(302, 301);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(90, 23);
            btnSave.TabIndex = 7;
            btnSave.Text = "Сохранить";
            btnSave.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(9, 9);
            label1.Name = "label1";
            label1.Size = new Size(210, 13);
            label1.TabIndex = 3;
            label1.Text = "Название вложенной папки состоит из:";
            // 
            // cbFields
            // 
            cbFields.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbFields.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFields.FormattingEnabled = true;
            cbFields.Location = new Point(12, 25);
            cbFields.Name = "cbFields";
            cbFields.Size = new Size(477, 21);
            cbFields.TabIndex = 0;
            cbFields.SelectedIndexChanged += new EventHandler(cbFields_SelectedIndexChanged);
            // 
            // btnAddField
            // 
            btnAddField.Location = new Point(12, 79);
            btnAddField.Name = "btnAddField";
            btnAddField.Size = new Size(90, 23);
            btnAddField.TabIndex = 3;
            btnAddField.Text = "Добавить";
            btnAddField.UseVisualStyleBackColor = true;
            btnAddField.Click += new EventHandler(btnAddField_Click);
            // 
            // lvFields
            // 
            lvFields.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvFields.FullRowSelect = true;
            lvFields.Location = new Point(12, 108);
            lvFields.Name = "lvFields";
            lvFields.Size = new Size(477, 187);
            lvFields.TabIndex = 6;
            lvFields.UseCompatibleStateImageBehavior = false;
            lvFields.View = View.Details;
            lvFields.SelectedIndexChanged += new EventHandler(lvFields_SelectedIndexChanged);
            // 
            // cbFormatVariants
            // 
            cbFormatVariants.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbFormatVariants.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFormatVariants.FormattingEnabled = true;
            cbFormatVariants.Location = new Point(12, 52);
            cbFormatVariants.Name = "cbFormatVariants";
            cbFormatVariants.Size = new Size(477, 21);
            cbFormatVariants.TabIndex = 2;
            cbFormatVariants.SelectedIndexChanged += new EventHandler(cbFormatVariants_SelectedIndexChanged);
            // 
            // btnEditField
            // 
            btnEditField.Location = new Point(108, 79);
            btnEditField.Name = "btnEditField";
            btnEditField.Size = new Size(90, 23);
            btnEditField.TabIndex = 4;
            btnEditField.Text = "Изменить";
            btnEditField.UseVisualStyleBackColor = true;
            btnEditField.Click += new EventHandler(btnEditField_Click);
            // 
            // btnDeleteField
            // 
            btnDeleteField.Location = new Point(204, 79);
            btnDeleteField.Name = "btnDeleteField";
            btnDeleteField.Size = new Size(90, 23);
            btnDeleteField.TabIndex = 5;
            btnDeleteField.Text = "Удалить";
            btnDeleteField.UseVisualStyleBackColor = true;
            btnDeleteField.Click += new EventHandler(btnDeleteField_Click);
            // 
            // txtFormatVariant
            // 
            txtFormatVariant.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtFormatVariant.Location = new Point(12, 52);
            txtFormatVariant.Name = "txtFormatVariant";
            txtFormatVariant.Size = new Size(477, 20);
            txtFormatVariant.TabIndex = 1;
            txtFormatVariant.Tag = "";
            txtFormatVariant.TextChanged += new EventHandler(txtFormatVariant_TextChanged);
            // 
            // FormSettingsNameFolder
            // 
            AcceptButton = btnSave;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(501, 336);
            Controls.Add(txtFormatVariant);
            Controls.Add(btnDeleteField);
            Controls.Add(btnEditField);
            Controls.Add(cbFormatVariants);
            Controls.Add(lvFields);
            Controls.Add(btnAddField);
            Controls.Add(cbFields);
            Controls.Add(label1);
            Controls.Add(btnSave);
            Controls.Add(btnCancel);
            MinimumSize = new Size(517, 374);
            Name = "FormSettingsNameFolder";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Вложенная папка";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
