/*
 * Shows a subscriber's card on tab pages and lets a derived form plug in data access and server
 * actions through the protected Set methods and delegates. The derived form wires these first,
 * then calls DataLoads, which fills every page and disables OK. After that, only user edits of the
 * contact fields, the note or the two main addresses enable OK again through SomethingChanged. The
 * ReadOnly, ShowOnly and IsNewClient modes change which fields and links are editable and what OK
 * is for. UpdateLinks recomputes the enabled state of the branch, group and service links from
 * readOnly, enabledServiceBox and the current selections. Branch addresses are kept in a list
 * whose order matches lbFilials, and are saved or deleted one at a time through the delegates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using GALRIRIX.Common;
using NORROTO;
using NORROTO.FO;

namespace GALRIRIX.Client.UI
{
    /// <summary>
    /// Base form of a subscriber (client) card, in the form of the user properties: requisites,
    /// note, legal and postal address (AddressRussian), branch addresses, users, user groups
    /// (TreeGroups), service boxes (TreeServices) with the client's service contracts, and the
    /// state page with "Обновить". The derived form supplies the data access and the server calls
    /// through delegates and handlers.
    /// </summary>
    public class Properties : Form
    {
        /// <summary>
        /// Receives the branch address after the editor's fields and the branch name have been
        /// written into it.
        /// </summary>
        public delegate void SaveAddressFilial(IRussianAddress address);
        /// <summary>
        /// Receives a list that holds only the selected branch address.
        /// </summary>
        public delegate void DeleteAddressFilial(IList addresses);

        private SaveAddressFilial saveAddressFilial;
        private DeleteAddressFilial deleteAddressFilial;

        /// <summary>
        /// Read by DataLoads to enable btnUpdate or show the offline message, so it must be set
        /// before DataLoads.
        /// </summary>
        protected bool canUpdateClient = true;
        /// <summary>
        /// Read by UpdateLinks; set only through the ReadOnly setter.
        /// </summary>
        protected bool readOnly;
        protected bool showOnly;

        /// <summary>
        /// These lists keep the same order as the grid, lbContracts and lbFilials, so a selected
        /// index picks the matching object.
        /// </summary>
        private IList<IUser> listUsers = new List<IUser>();
        private IList listContracts = new ArrayList();
        private IList listFilials = new ArrayList();
        private bool enabledServiceBox = true;
        /// <summary>
        /// Built in InitializeComponent and applied to gridUsers on each DataLoads call.
        /// </summary>
        private ColumnInfo[] cols;

        private TabControl tabControl;
        private TabPage pageCommon;
        private TabPage pageLegalAddress;
        private TabPage pagePostAddress;
        private TabPage pageFilials;
        private TabPage pageUsers;
        private TabPage pageGroups;
        private TabPage pageServices;
        private TabPage pageState;
        private TextBox txtFullName;
        private TextBox txtINN;
        private TextBox txtKPP;
        private TextBox txtOGRN;
        private TextBox txtEmail;
        private TextBox txtPhone;
        private TextBox txtFax;
        private TextBox txtSite;
        private TextBox txtNote;
        private AddressRussian addressLegal;
        private AddressRussian addressPost;
        private ListBox lbFilials;
        private TextBox txtFilial;
        private AddressRussian addressFilial;
        private LinkLabel lnkNewFilial;
        private LinkLabel lnkSaveFilial;
        private LinkLabel lnkDeleteFilial;
        private Xceed.Grid.GridControl gridUsers;
        private Xceed.Grid.DataRow dataRow;
        private Xceed.Grid.ColumnManagerRow columnManagerRow;
        private TreeGroups treeGroups;
        private LinkLabel lnkAddGroup;
        private LinkLabel lnkDeleteGroup;
        private TreeServices treeServices;
        private LinkLabel lnkAddServiceBox;
        private LinkLabel lnkDeleteServiceBox;
        private ListBox lbContracts;
        private LinkLabel lnkEditContracts;
        private TextBox txtDateLastSynch;
        private Button btnUpdate;
        private Label lblInfoOfflineMode;
        private Button btnOK;
        private Button btnClose;

        public Properties()
        {
            InitializeComponent();
            // Only the editable contact fields and the note are wired; the read-only requisites
            // never change through the user.
            foreach (Control c in new Control[] { txtEmail, txtPhone, txtFax, txtSite, txtNote })
                c.TextChanged += new EventHandler(SomethingChanged);
            addressLegal.SomethingChanged = addressPost.SomethingChanged = new EventHandler(SomethingChanged);
            lbFilials.SelectedIndexChanged += new EventHandler(lbFilials_SelectedIndexChanged);
            // Setting SelectedIndex to -1 raises SelectedIndexChanged, which returns at once; the
            // name and editor are then cleared for a new branch.
            lnkNewFilial.LinkClicked += delegate { lbFilials.SelectedIndex = -1; txtFilial.Text = string.Empty; addressFilial.DataLoad(null); };
            // The constructor wires neither txtFilial nor addressFilial to SomethingChanged, so
            // branch edits go through this link and not through OK.
            lnkSaveFilial.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkSaveFilial_LinkClicked);
            lnkDeleteFilial.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkDeleteFilial_LinkClicked);
            // The delete links follow the trees' current items through these notifications.
            treeGroups.SomethingChanged = treeServices.SomethingChanged = new EventHandler(UpdateLinks);
            lbContracts.SelectedIndexChanged += new EventHandler(UpdateLinks);
            // Stays disabled until an edit; DataLoads disables it again after filling.
            btnOK.Enabled = false;
        }

        #region Wiring by the derived form

        /// <summary>
        /// Set on the row template, so every user row (made when the users are loaded) has it.
        /// </summary>
        protected void SetGridUserDoubleClick(EventHandler handler)
        {
            gridUsers.DataRowTemplate.DoubleClick += handler;
        }

        protected void SetTreeGroupDoubleClick(EventHandler handler)
        {
            treeGroups.SetTree_DoubleClick(handler);
        }

        protected void SetTreeServiceBoxDoubleClick(EventHandler handler)
        {
            treeServices.SetTree_DoubleClick(handler);
        }

        protected void SetButtonUpdateClick(EventHandler handler)
        {
            btnUpdate.Click += handler;
        }

        /// <summary>
        /// btnOK has DialogResult.OK, so a modal form closes after the handler.
        /// </summary>
        protected void SetButtonOKClick(EventHandler handler)
        {
            btnOK.Click += handler;
        }

        protected void SetLoadCoutriesDelegate(AddressRussian.LoadCoutries d)
        {
            // One delegate serves all three editors; set it before DataLoads so the lists are
            // filled on the first load.
            addressLegal.loadCoutries = addressPost.loadCoutries = addressFilial.loadCoutries = d;
        }

        protected void SetLoadRegionsDelegate(AddressRussian.LoadRegions d)
        {
            addressLegal.loadRegions = addressPost.loadRegions = addressFilial.loadRegions = d;
        }

        protected void SetKLADRByIndexDelegate(AddressRussian.GetKLADRByIndex d)
        {
            addressLegal.getKLADRByIndex = addressPost.getKLADRByIndex = addressFilial.getKLADRByIndex = d;
        }

        protected void SetSaveAddressFilialDelegate(SaveAddressFilial d)
        {
            saveAddressFilial = d;
        }

        protected void SetDeleteAddressFilialDelegate(DeleteAddressFilial d)
        {
            deleteAddressFilial = d;
        }

        protected void SetAddAndDeleteUserGroup(EventHandler add, EventHandler delete)
        {
            lnkAddGroup.Click += add;
            lnkDeleteGroup.Click += delete;
        }

        protected void SetAddAndDeleteServiceBox(EventHandler add, EventHandler delete)
        {
            lnkAddServiceBox.Click += add;
            lnkDeleteServiceBox.Click += delete;
        }

        /// <summary>
        /// edit: the list of all contracts with their activity; open: the selected contract.
        /// </summary>
        protected void SetEditServiceContracts(EventHandler edit, EventHandler open)
        {
            lnkEditContracts.Click += edit;
            lbContracts.DoubleClick += open;
        }

        #endregion

        #region Current items

        protected IUser CurrentUser
        {
            get
            {
                // The current row can be a header row or none; the cast then gives null.
                Xceed.Grid.DataRow row = gridUsers.CurrentRow as Xceed.Grid.DataRow;
                return row == null ? null : (IUser)row.SourceObject;
            }
        }

        protected IGroup CurrentGroup
        {
            get { return treeGroups.CurrentGroup; }
        }

        protected IServiceBox CurrentServiceBox
        {
            get { return treeServices.CurrentService; }
        }

        protected IServiceContract CurrentServiceContract
        {
            // Relies on lbContracts having been filled from listContracts in the same order.
            get { return lbContracts.SelectedIndex < 0 ? null : (IServiceContract)listContracts[lbContracts.SelectedIndex]; }
        }

        #endregion

        #region Modes

        /// <summary>
        /// Only the note stays editable; the OK button then saves the note.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                // Stored before UpdateLinks runs, which reads it.
                readOnly = value;
                // txtNote is not in this list, so it stays editable; the requisites are already
                // read-only.
                foreach (TextBox t in new TextBox[] { txtEmail, txtPhone, txtFax, txtSite, txtFilial })
                    t.ReadOnly = value;
                addressLegal.ReadOnly = addressPost.ReadOnly = addressFilial.ReadOnly = value;
                btnOK.Text = value ? "Сохранить примечание" : "Сохранить";
                UpdateLinks(this, EventArgs.Empty);
            }
        }

        public bool ShowOnly
        {
            set
            {
                showOnly = value;
                // Setting false changes nothing else; it does not undo an earlier true.
                if (value)
                {
                    ReadOnly = true;
                    txtNote.ReadOnly = true;
                    btnOK.Visible = false;
                    btnClose.Text = "Закрыть";
                }
            }
        }

        public bool IsMyInfo
        {
            // The value is ignored; any assignment sets the title.
            set { Text = "Мои реквизиты"; }
        }

        /// <summary>
        /// A subscriber found on the server and not yet in the address book: its card is shown
        /// read only, and OK adds it.
        /// </summary>
        public bool IsNewClient
        {
            set
            {
                // Must be set after DataLoads, because DataLoads disables OK at its end.
                if (!value)
                    return;
                ReadOnly = true;
                btnOK.Text = "Добавить";
                btnOK.Enabled = true;
            }
        }

        /// <summary>
        /// Adding and deleting service boxes and editing the contracts.
        /// </summary>
        protected bool EnabledServiceBox
        {
            set
            {
                enabledServiceBox = value;
                UpdateLinks(this, EventArgs.Empty);
            }
        }

        protected void ShowPageState()
        {
            tabControl.SelectedTab = pageState;
        }

        #endregion

        #region Data

        protected void DataLoads(IEconomicMember em, IList addressesFilial)
        {
            // em must not be null; the requisites shown here are read-only and DataSave does not
            // write them back.
            txtFullName.Text = em.FullName;
            txtINN.Text = em.INN;
            txtKPP.Text = em.KPP;
            txtOGRN.Text = em.OGRN;
            txtEmail.Text = em.Email;
            txtPhone.Text = em.Phone;
            txtFax.Text = em.Fax;
            txtSite.Text = em.Site;
            txtNote.Text = em.Note;
            addressLegal.DataLoad(em.LegalAddress);
            addressPost.DataLoad(em.PostAddress);
            LoadAddressFilial(addressesFilial);

            // Copied into a new list, so the grid works on its own list; a null list gives an
            // empty grid.
            listUsers = em.Users == null ? new List<IUser>() : new List<IUser>(em.Users);
            GridHelper.SetUpGrid(gridUsers, new GridInfo(cols), (IList)listUsers);

            treeGroups.FillTree(em.Groups == null ? new List<IGroup>() : em.Groups);
            // Without a client id neither the service boxes nor the contracts are read, and both
            // lists stay empty.
            treeServices.FillTree(string.IsNullOrEmpty(em.id_Client) ? new ArrayList() : ServiceBoxFO.GetServiceBox(em.id_Client));
            listContracts = string.IsNullOrEmpty(em.id_Client) ? new ArrayList() : ServiceContractFO.GetServiceContracts(em.id_Client);
            lbContracts.Items.Clear();
            // For box "Box1" of client "Client1" that is blocked this gives "Box1 (Client1) -
            // заблокирован"; with no client it gives "Box1 ()".
            foreach (IServiceContract contract in listContracts)
                lbContracts.Items.Add(string.Format("{0} ({1}){2}", contract.ServiceBox.Name, contract.ServiceBox.Client == null ? string.Empty : contract.ServiceBox.Client.GlobalName, contract.isBlocked ? " - заблокирован" : string.Empty));

            txtDateLastSynch.Text = em.DateLastSynch.ToString();
            btnUpdate.Enabled = canUpdateClient;
            // The message is shown only when updating is not allowed; the label is cleared
            // otherwise.
            lblInfoOfflineMode.Text = canUpdateClient ? string.Empty : "Обновление абонента в режиме \"offline\" невозможно";
            UpdateLinks(this, EventArgs.Empty);
            // Filling the fields raised SomethingChanged; only the user's edits enable saving.
            btnOK.Enabled = false;
        }

        /// <summary>
        /// Writes the editable requisites, the note and the two addresses the subscriber has.
        /// </summary>
        protected void DataSave(IEconomicMember em)
        {
            em.Email = txtEmail.Text;
            em.Phone = txtPhone.Text;
            em.Fax = txtFax.Text;
            em.Site = txtSite.Text;
            DataSaveNote(em);
            // An address the subscriber does not have stays null, and whatever was typed into its
            // editor is dropped.
            if (em.LegalAddress != null)
                addressLegal.DataSave(em.LegalAddress);
            if (em.PostAddress != null)
                addressPost.DataSave(em.PostAddress);
        }

        protected void DataSaveNote(IEconomicMember em)
        {
            // The edit date changes only when the text differs, e.g. saving an unchanged note
            // keeps the old date.
            if (em.Note != txtNote.Text)
                em.DateLastEditNote = DateTime.Now;
            em.Note = txtNote.Text;
        }

        protected void LoadAddressFilial(IList addresses)
        {
            // The list is kept as given, not copied; lbFilials shows it in the same order so the
            // indices match.
            listFilials = addresses == null ? new ArrayList() : addresses;
            lbFilials.Items.Clear();
            foreach (IRussianAddress address in listFilials)
                lbFilials.Items.Add(string.IsNullOrEmpty(address.Filial) ? address.AddressLine : address.Filial);
            txtFilial.Text = string.Empty;
            // The editor is cleared, so after a reload no branch is selected or shown.
            addressFilial.DataLoad(null);
            UpdateLinks(this, EventArgs.Empty);
        }

        #endregion

        #region Events

        private void lbFilials_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 comes from clearing the list or from "Новый"; the editor then keeps its content.
            if (lbFilials.SelectedIndex < 0)
                return;
            IRussianAddress address = (IRussianAddress)listFilials[lbFilials.SelectedIndex];
            txtFilial.Text = address.Filial;
            addressFilial.DataLoad(address);
            UpdateLinks(sender, e);
        }

        /// <summary>
        /// The selected branch is saved with the edits; with none selected a new one is added.
        /// </summary>
        private void lnkSaveFilial_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A name made only of spaces is rejected, while a valid name is stored as typed,
            // untrimmed.
            if (string.IsNullOrEmpty(txtFilial.Text.Trim()))
            {
                Alert.Warning(this, "Укажите наименование филиала");
                return;
            }
            // With no selection a new branch-type address is created; otherwise the listed object
            // is changed in place, even when no save delegate is set.
            IRussianAddress address = lbFilials.SelectedIndex < 0 ? new NORROTO.NHiber.RussianAddress { addressType = NORROTO.NHiber.RussianAddress.address_type_Filial } : (IRussianAddress)listFilials[lbFilials.SelectedIndex];
            address.Filial = txtFilial.Text;
            addressFilial.DataSave(address);
            if (saveAddressFilial != null)
                saveAddressFilial(address);
        }

        private void lnkDeleteFilial_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Needs a selection and a delete delegate; the list and lbFilials are not changed
            // here.
            if (lbFilials.SelectedIndex < 0 || deleteAddressFilial == null)
                return;
            if (Alert.YesNo(this, "Вы действительно хотите удалить адрес филиала?"))
                deleteAddressFilial(new ArrayList(new object[] { listFilials[lbFilials.SelectedIndex] }));
        }

        private void UpdateLinks(object sender, EventArgs e)
        {
            // Read-only mode turns every link off; otherwise the delete links also need a current
            // item. With readOnly false and enabledServiceBox false, only the service box and
            // contract links are turned off.
            lnkSaveFilial.Enabled = lnkNewFilial.Enabled = !readOnly;
            lnkDeleteFilial.Enabled = !readOnly && lbFilials.SelectedIndex >= 0;
            lnkAddGroup.Enabled = !readOnly;
            lnkDeleteGroup.Enabled = !readOnly && treeGroups.CurrentGroup != null;
            lnkAddServiceBox.Enabled = lnkEditContracts.Enabled = !readOnly && enabledServiceBox;
            lnkDeleteServiceBox.Enabled = !readOnly && enabledServiceBox && treeServices.CurrentService != null;
        }

        /// <summary>
        /// Protected so the derived form can attach it to further controls.
        /// </summary>
        protected void SomethingChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
        }

        #endregion

        #region Component Designer generated code

        private static T Place<T>(Control parent, T control, string name, int x, int y, int width, int height) where T : Control
        {
            control.Location = new System.Drawing.Point(x, y);
            control.Name = name;
            control.Size = new System.Drawing.Size(width, height);
            // Taken before the Add, so the tab order follows the order of the Place calls within
            // each parent.
            control.TabIndex = parent.Controls.Count;
            parent.Controls.Add(control);
            return control;
        }

        private static TextBox Field(TabPage page, string label, string name, int y, bool readOnly)
        {
            // The label name swaps the three-letter prefix, e.g. "txtINN" gives "lblINN"; a name
            // shorter than three characters would throw.
            Label l = Place(page, new Label(), "lbl" + name.Substring(3), 6, y + 3, 120, 13);
            l.Text = label;
            TextBox t = Place(page, new TextBox(), name, 130, y, 320, 20);
            t.ReadOnly = readOnly;
            return t;
        }

        private static LinkLabel Link(Control parent, string text, string name, int x, int y)
        {
            LinkLabel l = Place(parent, new LinkLabel(), name, x, y, 120, 16);
            l.Text = text;
            return l;
        }

        private TabPage Page(string text, string name)
        {
            TabPage page = new TabPage(text);
            page.Name = name;
            page.Padding = new Padding(3);
            tabControl.TabPages.Add(page);
            return page;
        }

        /// <summary>
        /// The tab pages appear in the order of the Page calls; user rows are made from the dataRow
        /// template, and cols is applied only in DataLoads.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.tabControl = Place(this, new TabControl(), "tabControl", 12, 12, 478, 330);
            this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            this.pageCommon = Page("Общие", "pageCommon");
            this.txtFullName = Field(pageCommon, "Наименование:", "txtFullName", 6, true);
            this.txtINN = Field(pageCommon, "ИНН:", "txtINN", 32, true);
            this.txtKPP = Field(pageCommon, "КПП:", "txtKPP", 58, true);
            this.txtOGRN = Field(pageCommon, "ОГРН:", "txtOGRN", 84, true);
            this.txtEmail = Field(pageCommon, "E-mail:", "txtEmail", 110, false);
            this.txtPhone = Field(pageCommon, "Телефон:", "txtPhone", 136, false);
            this.txtFax = Field(pageCommon, "Факс:", "txtFax", 162, false);
            this.txtSite = Field(pageCommon, "Сайт:", "txtSite", 188, false);
            this.txtNote = Field(pageCommon, "Примечание:", "txtNote", 214, false);
            this.txtNote.Multiline = true;
            this.txtNote.Height = 80;

            this.pageLegalAddress = Page("Юридический адрес", "pageLegalAddress");
            this.addressLegal = Place(pageLegalAddress, new AddressRussian(), "addressLegal", 6, 6, 394, 206);
            this.pagePostAddress = Page("Почтовый адрес", "pagePostAddress");
            this.addressPost = Place(pagePostAddress, new AddressRussian(), "addressPost", 6, 6, 394, 206);

            this.pageFilials = Page("Филиалы", "pageFilials");
            this.lbFilials = Place(pageFilials, new ListBox(), "lbFilials", 6, 6, 456, 56);
            this.lnkNewFilial = Link(pageFilials, "Новый", "lnkNewFilial", 6, 66);
            this.lnkSaveFilial = Link(pageFilials, "Сохранить филиал", "lnkSaveFilial", 130, 66);
            this.lnkDeleteFilial = Link(pageFilials, "Удалить", "lnkDeleteFilial", 254, 66);
            this.txtFilial = Field(pageFilials, "Филиал:", "txtFilial", 86, false);
            this.addressFilial = Place(pageFilials, new AddressRussian(), "addressFilial", 6, 110, 394, 206);

            this.pageUsers = Page("Пользователи", "pageUsers");
            this.gridUsers = new Xceed.Grid.GridControl();
            this.dataRow = new Xceed.Grid.DataRow();
            this.columnManagerRow = new Xceed.Grid.ColumnManagerRow();
            ((System.ComponentModel.ISupportInitialize)(this.gridUsers)).BeginInit();
            this.gridUsers.DataRowTemplate = this.dataRow;
            this.gridUsers.FixedHeaderRows.Add(this.columnManagerRow);
            this.gridUsers.ReadOnly = true;
            Place(pageUsers, this.gridUsers, "gridUsers", 3, 3, 462, 296);
            ((System.ComponentModel.ISupportInitialize)(this.gridUsers)).EndInit();
            // Field names are the IUser properties the grid shows.
            this.cols = new ColumnInfo[] {
                GridHelper.MakeColumn("UserName", "Пользователь", 200, true),
                GridHelper.MakeColumn("Email", "E-mail", 150, true),
                GridHelper.MakeColumn("isAdministrator", "Администратор", 90, true)
            };

            this.pageGroups = Page("Группы пользователей", "pageGroups");
            this.treeGroups = Place(pageGroups, new TreeGroups(), "treeGroups", 3, 3, 462, 270);
            this.lnkAddGroup = Link(pageGroups, "Добавить", "lnkAddGroup", 6, 280);
            this.lnkDeleteGroup = Link(pageGroups, "Удалить", "lnkDeleteGroup", 130, 280);

            this.pageServices = Page("Сервисы", "pageServices");
            this.treeServices = Place(pageServices, new TreeServices(), "treeServices", 3, 3, 462, 150);
            this.lnkAddServiceBox = Link(pageServices, "Добавить", "lnkAddServiceBox", 6, 158);
            this.lnkDeleteServiceBox = Link(pageServices, "Удалить", "lnkDeleteServiceBox", 130, 158);
            this.lbContracts = Place(pageServices, new ListBox(), "lbContracts", 3, 180, 462, 95);
            this.lnkEditContracts = Link(pageServices, "Изменить договоры…", "lnkEditContracts", 6, 280);

            this.pageState = Page("Состояние", "pageState");
            this.txtDateLastSynch = Field(pageState, "Синхронизирован:", "txtDateLastSynch", 6, true);
            this.btnUpdate = Place(pageState, new Button(), "btnUpdate", 130, 32, 120, 23);
            this.btnUpdate.Text = "Обновить";
            this.lblInfoOfflineMode = Place(pageState, new Label(), "lblInfoOfflineMode", 6, 62, 456, 13);

            this.btnOK = Place(this, new Button(), "btnOK", 290, 350, 95, 23);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Text = "Сохранить";
            this.btnClose = Place(this, new Button(), "btnClose", 395, 350, 95, 23);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Text = "Отменить";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(502, 385);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "Properties";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Абонент";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
