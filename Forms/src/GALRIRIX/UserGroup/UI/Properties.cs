/*
 * Edits one user group and keeps the save button in step with validation. The constructor hooks
 * the name, the note and both service lists to Something_Changed, which reruns ValidateControls.
 * The derived form then passes its handlers and the two delegates through the protected setters,
 * and calls DataLoads to show an existing group. Until DataLoads runs, group stays null and the
 * form is in creation mode. DataSave writes the edited values back into a group object the caller
 * supplies, while the members stay in listUsers for the derived form to store.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using GALRIRIX.Common;
using NORROTO;

namespace GALRIRIX.UserGroup.UI
{
    /// <summary>
    /// Base form of a user group, in the form of the folder properties: name (unique among the
    /// groups of the same parent), note, parent group (the WPF LookUpGroup), the users of the group
    /// and the group's rights: which of the client's service boxes it serves and which contracted
    /// service it uses (Right items). The derived form supplies the data access through delegates
    /// and handlers and saves the group.
    /// </summary>
    public class Properties : Form
    {
        /// <summary>
        /// Returns the parent of a group, or null for a top-level group. It is used only when the
        /// lookup is loaded.
        /// </summary>
        public delegate IGroup GetParentGroup(IGroup group);
        /// <summary>
        /// For a null group, the client's groups of the top level.
        /// </summary>
        public delegate IList GetChildGroup(IGroup group);

        /// <summary>
        /// Both stay null until the derived form sets them. Without them DataLoads shows no parent
        /// and the name check is skipped.
        /// </summary>
        internal GetParentGroup getParentGroup;
        internal GetChildGroup getChildGroup;

        private ValidationContext m_Validator;
        /// <summary>
        /// Stays false until InitNameValidator is called, so by default the only requirement is a
        /// non-empty name.
        /// </summary>
        private bool checkName = false;
        /// <summary>
        /// Null while a group is being created; otherwise it holds the loaded group, which the
        /// duplicate-name search skips so the group does not clash with itself.
        /// </summary>
        private IGroup group;

        /// <summary>
        /// Working copy of the members. UpdateListUsers redraws the list box from it, so list box
        /// rows and list entries share their indices.
        /// </summary>
        protected List<IUser> listUsers = new List<IUser>();
        protected bool readOnly = false;

        private Label lblName;
        private TextBox txtName;
        private Label lblNote;
        private TextBox txtNote;
        private System.Windows.Forms.Integration.ElementHost hostParentGroup;
        private LookUpGroup lookUpParentGroup;
        private Label lblUsers;
        private ListBox listBoxUsers;
        private Button btnAddUser;
        private Button btnDeleteUser;
        private Label lblServiceIn;
        private ComboBox cbServiceIn;
        private Label lblServiceOut;
        private ComboBox cbServiceOut;
        private Button btnOk;
        private Button btnCancel;

        public Properties()
        {
            InitializeComponent();
            m_Validator = new ValidationContext();
            m_Validator.Initialize();
            // Every edit revalidates, so btnOk turns on only after a change that leaves the name
            // valid.
            txtName.TextChanged += new EventHandler(Something_Changed);
            txtNote.TextChanged += new EventHandler(Something_Changed);
            cbServiceIn.SelectedIndexChanged += new EventHandler(Something_Changed);
            cbServiceOut.SelectedIndexChanged += new EventHandler(Something_Changed);
            btnDeleteUser.Click += new EventHandler(btnDeleteUser_Click);
            // Deleting needs a selected row and an editable form.
            listBoxUsers.SelectedIndexChanged += delegate { btnDeleteUser.Enabled = !readOnly && listBoxUsers.SelectedIndex >= 0; };
            Text = "Создание группы пользователей";
            // Stays off until some change triggers revalidation, so an untouched form cannot be
            // saved.
            btnOk.Enabled = false;
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                txtName.ReadOnly = txtNote.ReadOnly = value;
                cbServiceIn.Enabled = cbServiceOut.Enabled = !value;
                btnAddUser.Enabled = !value;
                btnDeleteUser.Enabled = !value && listBoxUsers.SelectedIndex >= 0;
                lookUpParentGroup.ReadOnly = value;
                // In read-only mode the save button is hidden, and ValidateControls also keeps it
                // disabled.
                btnOk.Visible = !value;
            }
        }

        /// <summary>
        /// A group shown from a letter or a card: read only, with a close button.
        /// </summary>
        public bool ShowOnly
        {
            set
            {
                // Setting false does nothing and does not undo read-only mode.
                if (value)
                {
                    ReadOnly = true;
                    btnCancel.Text = "Закрыть";
                }
            }
        }

        protected void InitLookUpParentGroup(EventHandler hyperLinkGroupClick, IList<IGroup> groups)
        {
            // A change of parent in the lookup also revalidates, since the unique-name rule
            // depends on the parent.
            lookUpParentGroup.Init(new EventHandler(Something_Changed), hyperLinkGroupClick, groups);
        }

        protected void SetListBoxUsersDoubleClick(EventHandler handler)
        {
            listBoxUsers.DoubleClick += handler;
        }

        protected void SetDelegateGetParentGroup(GetParentGroup d)
        {
            getParentGroup = d;
        }

        protected void SetDelegateGetChildGroup(GetChildGroup d)
        {
            getChildGroup = d;
        }

        protected void SetButtonOKClick(EventHandler handler)
        {
            btnOk.Click += handler;
        }

        protected void SetAddUserClicked(EventHandler handler)
        {
            btnAddUser.Click += handler;
        }

        /// <summary>
        /// From here on the name must be unique among the groups of the chosen parent.
        /// </summary>
        protected void InitNameValidator()
        {
            checkName = true;
        }

        /// <summary>
        /// serviceBoxes: the client's service boxes the group may serve; serviceContracts: the
        /// client's contracts, whose services the group may use.
        /// </summary>
        protected void DataLoads(IGroup group, IList serviceBoxes, IList serviceContracts)
        {
            this.group = group;
            Text = "Группа пользователей";
            txtName.Text = group.GroupName;
            txtNote.Text = group.Note;
            lookUpParentGroup.DataLoad(getParentGroup == null ? null : getParentGroup(group));

            listUsers.Clear();
            listUsers.AddRange(group.Users);
            UpdateListUsers();

            FillRights(cbServiceIn, serviceBoxes, false, group.id_ServiceBoxIn);
            // The usage list offers the service box of each contract, in contract order.
            IList services = new ArrayList();
            foreach (IServiceContract contract in serviceContracts)
                services.Add(contract.ServiceBox);
            FillRights(cbServiceOut, services, true, group.id_ServiceBoxOut);
            // Setting the texts and selections above fired Something_Changed and may have enabled
            // save, so save is turned off again until the user makes a change.
            btnOk.Enabled = false;
        }

        private static void FillRights(ComboBox cb, IList serviceBoxes, bool isOutService, string idSelected)
        {
            cb.Items.Clear();
            // Item 0 is an empty Right meaning no service, and it stays selected unless a box
            // matches idSelected. Example: boxes A and B with idSelected equal to B's id give the
            // items none, A, B with index 2, while an id that matches neither keeps index 0.
            cb.Items.Add(new Right(null, null, isOutService));
            cb.SelectedIndex = 0;
            foreach (IServiceBox box in serviceBoxes)
            {
                int i = cb.Items.Add(new Right(box.Name, box, isOutService));
                if (box.id_ServiceBox == idSelected)
                    cb.SelectedIndex = i;
            }
        }

        private static string SelectedService(ComboBox cb)
        {
            Right right = cb.SelectedItem as Right;
            // Both the empty first item and the absence of a selection yield null.
            return (right == null || right.Service == null) ? null : ((IServiceBox)right.Service).id_ServiceBox;
        }

        public void DataSave(IGroup group)
        {
            group.GroupName = txtName.Text;
            group.Note = txtNote.Text;
            IGroup parent = null;
            // A null parent from the lookup saves the group at the top level.
            lookUpParentGroup.DataSave(ref parent);
            group.id_ParentGroup = parent == null ? null : parent.id_Group;
            // A list that DataLoads never filled is empty, and then the group's stored service id
            // is left unchanged.
            if (cbServiceIn.Items.Count > 0)
                group.id_ServiceBoxIn = SelectedService(cbServiceIn);
            if (cbServiceOut.Items.Count > 0)
                group.id_ServiceBoxOut = SelectedService(cbServiceOut);
        }

        protected void UpdateListUsers()
        {
            listBoxUsers.Items.Clear();
            foreach (IUser user in listUsers)
                listBoxUsers.Items.Add(user.UserName);
        }

        private void btnDeleteUser_Click(object sender, EventArgs e)
        {
            if (listBoxUsers.SelectedIndex < 0)
                return;
            // Relies on the list box rows being in listUsers order.
            listUsers.RemoveAt(listBoxUsers.SelectedIndex);
            UpdateListUsers();
            Something_Changed(sender, e);
        }

        private void ValidateControls()
        {
            m_Validator.StartValidation();
            m_Validator.ValidateRequired(txtName);
            // The parent is read from the lookup on every check, so picking another parent
            // rechecks the name against the new siblings.
            if (checkName && getChildGroup != null)
            {
                IGroup parent = null;
                lookUpParentGroup.DataSave(ref parent);
                m_Validator.ValidateIf(txtName, !NameValid(txtName.Text, parent), "Группа с таким именем уже существует");
            }
            btnOk.Enabled = !readOnly && m_Validator.Validated;
        }

        private bool NameValid(string name, IGroup parent)
        {
            IList groups = getChildGroup(parent);
            // A null list counts as having no siblings.
            if (groups != null)
                foreach (IGroup item in groups)
                {
                    // A sibling with exactly the same name fails the check unless it is the group
                    // being edited, matched by id. Example: editing group 7 named X, with siblings
                    // 7 X and 9 Y, passes, but renaming it to Y fails.
                    if (item.GroupName == name && (group == null || item.id_Group != group.id_Group))
                        return false;
                }
            return true;
        }

        protected void Something_Changed(object sender, EventArgs e)
        {
            ValidateControls();
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.hostParentGroup = new System.Windows.Forms.Integration.ElementHost();
            this.lookUpParentGroup = new NORROTO.LookUpGroup();
            this.lblUsers = new System.Windows.Forms.Label();
            this.listBoxUsers = new System.Windows.Forms.ListBox();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.btnDeleteUser = new System.Windows.Forms.Button();
            this.lblServiceIn = new System.Windows.Forms.Label();
            this.cbServiceIn = new System.Windows.Forms.ComboBox();
            this.lblServiceOut = new System.Windows.Forms.Label();
            this.cbServiceOut = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Наименование:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(110, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(350, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(12, 41);
            this.lblNote.Name = "lblNote";
            this.lblNote.Text = "Примечание:";
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(110, 38);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(350, 20);
            this.txtNote.TabIndex = 1;
            // 
            // hostParentGroup
            // 
            this.hostParentGroup.Location = new System.Drawing.Point(12, 64);
            this.hostParentGroup.Name = "hostParentGroup";
            this.hostParentGroup.Size = new System.Drawing.Size(448, 26);
            this.hostParentGroup.TabIndex = 2;
            this.hostParentGroup.Child = this.lookUpParentGroup;
            // 
            // lblUsers
            // 
            this.lblUsers.AutoSize = true;
            this.lblUsers.Location = new System.Drawing.Point(12, 97);
            this.lblUsers.Name = "lblUsers";
            this.lblUsers.Text = "Пользователи:";
            // 
            // listBoxUsers
            // 
            this.listBoxUsers.Location = new System.Drawing.Point(15, 115);
            this.listBoxUsers.Name = "listBoxUsers";
            this.listBoxUsers.Size = new System.Drawing.Size(350, 121);
            this.listBoxUsers.TabIndex = 3;
            // 
            // btnAddUser
            // 
            this.btnAddUser.Location = new System.Drawing.Point(371, 115);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(89, 23);
            this.btnAddUser.TabIndex = 4;
            this.btnAddUser.Text = "Добавить";
            this.btnAddUser.UseVisualStyleBackColor = true;
            // 
            // btnDeleteUser
            // 
            this.btnDeleteUser.Enabled = false;
            this.btnDeleteUser.Location = new System.Drawing.Point(371, 144);
            this.btnDeleteUser.Name = "btnDeleteUser";
            this.btnDeleteUser.Size = new System.Drawing.Size(89, 23);
            this.btnDeleteUser.TabIndex = 5;
            this.btnDeleteUser.Text = "Удалить";
            this.btnDeleteUser.UseVisualStyleBackColor = true;
            // 
            // lblServiceIn
            // 
            this.lblServiceIn.AutoSize = true;
            this.lblServiceIn.Location = new System.Drawing.Point(12, 248);
            this.lblServiceIn.Name = "lblServiceIn";
            this.lblServiceIn.Text = "Обслуживание:";
            // 
            // cbServiceIn
            // 
            this.cbServiceIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbServiceIn.Location = new System.Drawing.Point(110, 245);
            this.cbServiceIn.Name = "cbServiceIn";
            this.cbServiceIn.Size = new System.Drawing.Size(350, 21);
            this.cbServiceIn.TabIndex = 6;
            // 
            // lblServiceOut
            // 
            this.lblServiceOut.AutoSize = true;
            this.lblServiceOut.Location = new System.Drawing.Point(12, 275);
            this.lblServiceOut.Name = "lblServiceOut";
            this.lblServiceOut.Text = "Использование:";
            // 
            // cbServiceOut
            // 
            this.cbServiceOut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbServiceOut.Location = new System.Drawing.Point(110, 272);
            this.cbServiceOut.Name = "cbServiceOut";
            this.cbServiceOut.Size = new System.Drawing.Size(350, 21);
            this.cbServiceOut.TabIndex = 7;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(280, 306);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(85, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "Сохранить";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(375, 306);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Отменить";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // Properties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(472, 341);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.hostParentGroup);
            this.Controls.Add(this.lblUsers);
            this.Controls.Add(this.listBoxUsers);
            this.Controls.Add(this.btnAddUser);
            this.Controls.Add(this.btnDeleteUser);
            this.Controls.Add(this.lblServiceIn);
            this.Controls.Add(this.cbServiceIn);
            this.Controls.Add(this.lblServiceOut);
            this.Controls.Add(this.cbServiceOut);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Properties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
