/*
 * Windows Forms dialog that edits one subject, a legal or natural person, across tabs for common
 * data, addresses, additional fields, sender numbering and blocking. The constructor subscribes to
 * the child controls' events, and any change they report revalidates every child control and
 * enables the OK button only when all of them pass. DataLoad fills the child controls from the
 * subject through optional interfaces, and DataSave writes back through the same interfaces and
 * the same type branch. The numbering and blocking tabs are added or removed at run time. The
 * default-address controls on the common and address tabs are coupled through a switcher that
 * follows the selected tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
    /// <summary>
    /// Редактор адресата/отправителя PePro schema
    /// </summary>
    public class MinimumEditorPePro : System.Windows.Forms.Form
    {
        private TabControl tabControl;
        private TabPage tabPageCommon;
        private TabPage tabPageAddresses;
        private MinimumPEPro minimumPEPro;
        private AddressesWithDefaults ctlAddresses;
        private Button btnCancel;
        private Button btnOk;


        protected GALRIRIX.Common.ValidationContext m_Validator;



        private TabPage tabSender;
        private NumberingSettingsPicker numberingSettingsPicker;
        private TabPage pageBlocker;
        private Blocker uсBlocker;
        private TabPage tabPageAdditionalData;
        private AdditionalDataNP additionalDataNP;
        private AdditionalDataLP additionalDataLP;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Bound in the constructor to the default-address control on the common tab and to the
        /// address control, and told which of the two is active whenever the selected tab changes.
        /// </summary>
        private AddressControlsSwitcher defAddressSwitcher = new AddressControlsSwitcher();

        public MinimumEditorPePro()
        {
            // Must run first, because every child control field used below is created there.
            InitializeComponent();

            DefaultAddresses2 defaultAddress = minimumPEPro.ctlDefaultAddress;
            defAddressSwitcher.Bind(defaultAddress, ctlAddresses);

            defaultAddress.lnkChangeDefaultEvent += new EventHandler(OnChangeDefaultAddressesLink);
            defaultAddress.lnkChangeNotifyEvent += new EventHandler(OnChangeNotifyAddressesLink);

            minimumPEPro.cbSenderCheckedChangeEvent += new EventHandler(SenderChecked_Changed);
            minimumPEPro.OnChangedType += new EventHandler(OnChangedType);

            // Created before the InitializeValidation calls, since each of them hands over
            // Something_Changed, which reads m_Validator.
            m_Validator = new GALRIRIX.Common.ValidationContext();
            m_Validator.Initialize();

            ctlAddresses.InitializeValidation(new EventHandler(Something_Changed));
            minimumPEPro.InitializeValidation(new EventHandler(Something_Changed));
            numberingSettingsPicker.InitializeValidation(new EventHandler(Something_Changed));

            additionalDataLP.InitializeValidation(new EventHandler(Something_Changed));
            additionalDataNP.InitializeValidation(new EventHandler(Something_Changed));

            // Applies the initial sender state, removing the numbering tab if the subject is not
            // yet marked as a sender.
            SenderChecked();
            // The handler ignores its arguments, so nulls are enough to set the initial visibility
            // of the additional-data panels.
            OnChangedType(null, null);
            // The blocking page is removed at run time and is added back by DataLoad only for a
            // subject that has a blocker.
            if (!DesignMode)
            {
                tabControl.TabPages.Remove(pageBlocker);
            }
        }


        /// <summary>
        /// The address control gets only the checker's address part, while the common-data control
        /// gets the whole checker.
        /// </summary>
        public void InitMaxLengthForControlsByChecker(LengthFieldsChecker c)
        {
            ctlAddresses.InitMaxLengthForControlsByChecker(c.address_checker);
            minimumPEPro.InitMaxLengthForControlsByChecker(c);
        }//InitMaxLengthForControlsByChecker


        #region Init_OKFS_OKOPF_lists
        public void Init_OKFS_OKOPF_lists(IEnumerable okfs_list, IEnumerable okopf_list)
        {
            additionalDataLP.Init_OKFS_OKOPF_lists(okfs_list, okopf_list);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public System.Type CurrentType
        {
            get { return minimumPEPro.CurrentType; }
        }

        /// <summary>
        /// Loads the common data first, then each optional part only when the subject implements
        /// the matching interface. A subject whose Type is not INaturalPerson goes to the
        /// legal-person panel. The caption changes only for the two known person types, and the OK
        /// button is relabelled from add to save.
        /// </summary>
        public void DataLoad(ISubject s)
        {
            minimumPEPro.DataLoad(s);

            IFullDefNotifyAddressed fullDefNotifyAddressed = s as IFullDefNotifyAddressed;
            if (fullDefNotifyAddressed != null)
                defAddressSwitcher.DataLoad(fullDefNotifyAddressed);
            if (typeof(INaturalPerson).IsAssignableFrom(s.Type))
            {
                additionalDataNP.DataLoad(s as IAdditionalDataNaturalPerson);
            }
            else
            {
                additionalDataLP.DataLoad(s as IAdditionalDataLegalPerson);
            }
            IFullNumberingSettings numSettings = s as IFullNumberingSettings;
            if (numSettings != null)
                numberingSettingsPicker.DataLoad(numSettings);

            System.Type type = s.Type;
            if (typeof(ILegalPerson).IsAssignableFrom(type))
            {
                this.Text = "Юридическое лицо";
            }
            else
                if (typeof(INaturalPerson).IsAssignableFrom(type))
                {
                    this.Text = "Физическое лицо";
                }

            btnOk.Text = "Сохранить";

            IBlocked blocked = s as IBlocked;
            // A blocked subject with a non-empty Blocker string shows the blocking tab and makes
            // the common and address data read-only. The sender checkbox is still re-enabled after
            // the common control becomes read-only.
            if ((blocked != null) && !String.IsNullOrEmpty(blocked.Blocker))
            {
                tabControl.TabPages.Add(pageBlocker);
                uсBlocker.DataLoad(blocked);
                minimumPEPro.ReadOnly = true;
                ctlAddresses.ReadOnly = true;
                minimumPEPro.cbSender.Enabled = true;
            }

        }

        /// <summary>
        /// Mirrors DataLoad with the same type branch. The blocking data and the window caption are
        /// not written back.
        /// </summary>
        public void DataSave(ISubject s)
        {
            minimumPEPro.DataSave(s);

            IFullDefNotifyAddressed fullDefNotifyAddressed = s as IFullDefNotifyAddressed;
            if (fullDefNotifyAddressed != null)
                defAddressSwitcher.DataSave(fullDefNotifyAddressed);

            if (typeof(INaturalPerson).IsAssignableFrom(s.Type))
            {
                additionalDataNP.DataSave(s as IAdditionalDataNaturalPerson);
            }
            else
            {
                additionalDataLP.DataSave(s as IAdditionalDataLegalPerson);
            }            
            IFullNumberingSettings numSettings = s as IFullNumberingSettings;
            if (numSettings != null)
                numberingSettingsPicker.DataSave(numSettings);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageCommon = new System.Windows.Forms.TabPage();
            this.minimumPEPro = new GALRIRIX.Economic.Subjects.UI.MinimumPEPro();
            this.tabPageAddresses = new System.Windows.Forms.TabPage();
            this.ctlAddresses = new GALRIRIX.Economic.Subjects.UI.AddressesWithDefaults();
            this.tabPageAdditionalData = new System.Windows.Forms.TabPage();
            this.additionalDataNP = new GALRIRIX.Economic.Subjects.UI.AdditionalDataNP();
            this.additionalDataLP = new GALRIRIX.Economic.Subjects.UI.AdditionalDataLP();
            this.tabSender = new System.Windows.Forms.TabPage();
            this.numberingSettingsPicker = new GALRIRIX.Economic.Subjects.UI.NumberingSettingsPicker();
            this.pageBlocker = new System.Windows.Forms.TabPage();
            this.uсBlocker = new GALRIRIX.Economic.Subjects.UI.Blocker();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageCommon.SuspendLayout();
            this.tabPageAddresses.SuspendLayout();
            this.tabPageAdditionalData.SuspendLayout();
            this.tabSender.SuspendLayout();
            this.pageBlocker.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageCommon);
            this.tabControl.Controls.Add(this.tabPageAddresses);
            this.tabControl.Controls.Add(this.tabPageAdditionalData);
            this.tabControl.Controls.Add(this.tabSender);
            this.tabControl.Controls.Add(this.pageBlocker);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(492, 481);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageCommon
            // 
            this.tabPageCommon.Controls.Add(this.minimumPEPro);
            this.tabPageCommon.Location = new System.Drawing.Point(4, 22);
            this.tabPageCommon.Name = "tabPageCommon";
            this.tabPageCommon.Size = new System.Drawing.Size(484, 455);
            this.tabPageCommon.TabIndex = 0;
            this.tabPageCommon.Text = "Общие";
            // 
            // minimumPEPro
            // 
            this.minimumPEPro.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.minimumPEPro.AutoScroll = true;
            this.minimumPEPro.AutoScrollMinSize = new System.Drawing.Size(390, 434);
            this.minimumPEPro.Location = new System.Drawing.Point(0, 0);
            this.minimumPEPro.Name = "minimumPEPro";
            this.minimumPEPro.Size = new System.Drawing.Size(478, 455);
            this.minimumPEPro.TabIndex = 0;
            // 
            // tabPageAddresses
            // 
            this.tabPageAddresses.Controls.Add(this.ctlAddresses);
            this.tabPageAddresses.Location = new System.Drawing.Point(4, 22);
            this.tabPageAddresses.Name = "tabPageAddresses";
            this.tabPageAddresses.Size = new System.Drawing.Size(484, 455);
            this.tabPageAddresses.TabIndex = 1;
            this.tabPageAddresses.Text = "Адреса";
            // 
            // ctlAddresses
            // 
            this.ctlAddresses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctlAddresses.Location = new System.Drawing.Point(5, 6);
            this.ctlAddresses.Name = "ctlAddresses";
            this.ctlAddresses.Size = new System.Drawing.Size(476, 446);
            this.ctlAddresses.TabIndex = 0;
            // 
            // tabPageAdditionalData
            // 
            this.tabPageAdditionalData.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageAdditionalData.Controls.Add(this.additionalDataNP);
            this.tabPageAdditionalData.Controls.Add(this.additionalDataLP);
            this.tabPageAdditionalData.Location = new System.Drawing.Point(4, 22);
            this.tabPageAdditionalData.Name = "tabPageAdditionalData";
            this.tabPageAdditionalData.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAdditionalData.Size = new System.Drawing.Size(484, 455);
            this.tabPageAdditionalData.TabIndex = 4;
            this.tabPageAdditionalData.Text = "Дополнительные поля";
            // 
            // additionalDataNP
            // 
            this.additionalDataNP.AutoScroll = true;
            this.additionalDataNP.AutoScrollMinSize = new System.Drawing.Size(477, 434);
            this.additionalDataNP.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.additionalDataNP.Location = new System.Drawing.Point(3, 213);
            this.additionalDataNP.Name = "additionalDataNP";
            this.additionalDataNP.Size = new System.Drawing.Size(478, 239);
            this.additionalDataNP.TabIndex = 1;
            // 
            // additionalDataLP
            // 
            this.additionalDataLP.AutoScroll = true;
            this.additionalDataLP.AutoScrollMinSize = new System.Drawing.Size(390, 434);
            this.additionalDataLP.Dock = System.Windows.Forms.DockStyle.Top;
            this.additionalDataLP.Location = new System.Drawing.Point(3, 3);
            this.additionalDataLP.Name = "additionalDataLP";
            this.additionalDataLP.Size = new System.Drawing.Size(478, 204);
            this.additionalDataLP.TabIndex = 0;
            // 
            // tabSender
            // 
            this.tabSender.Controls.Add(this.numberingSettingsPicker);
            this.tabSender.Location = new System.Drawing.Point(4, 22);
            this.tabSender.Name = "tabSender";
            this.tabSender.Size = new System.Drawing.Size(484, 455);
            this.tabSender.TabIndex = 2;
            this.tabSender.Text = "Нумерация отправлений";
            // 
            // numberingSettingsPicker
            // 
            this.numberingSettingsPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numberingSettingsPicker.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.numberingSettingsPicker.Location = new System.Drawing.Point(17, 21);
            this.numberingSettingsPicker.Name = "numberingSettingsPicker";
            this.numberingSettingsPicker.Size = new System.Drawing.Size(481, 382);
            this.numberingSettingsPicker.TabIndex = 0;
            // 
            // pageBlocker
            // 
            this.pageBlocker.BackColor = System.Drawing.SystemColors.Control;
            this.pageBlocker.Controls.Add(this.uсBlocker);
            this.pageBlocker.Location = new System.Drawing.Point(4, 22);
            this.pageBlocker.Name = "pageBlocker";
            this.pageBlocker.Padding = new System.Windows.Forms.Padding(3);
            this.pageBlocker.Size = new System.Drawing.Size(484, 455);
            this.pageBlocker.TabIndex = 3;
            this.pageBlocker.Text = "Блокировка";
            // 
            // uсBlocker
            // 
            this.uсBlocker.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uсBlocker.Location = new System.Drawing.Point(3, 3);
            this.uсBlocker.Name = "uсBlocker";
            this.uсBlocker.Size = new System.Drawing.Size(478, 449);
            this.uсBlocker.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(425, 499);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Отмена";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(340, 499);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(79, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Добавить";
            // 
            // MinimumEditorPePro
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(516, 534);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl);
            this.MinimumSize = new System.Drawing.Size(532, 572);
            this.Name = "MinimumEditorPePro";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Добавить контрагента";
            this.Load += new System.EventHandler(this.MinimumEditorPePro_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPageCommon.ResumeLayout(false);
            this.tabPageAddresses.ResumeLayout(false);
            this.tabPageAdditionalData.ResumeLayout(false);
            this.tabSender.ResumeLayout(false);
            this.pageBlocker.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Public properties

        public TextBox txtNote
        {
            get
            {
                return minimumPEPro.txtNote;
            }
        }

        private void OnChangeDefaultAddressesLink(object sender, EventArgs e)
        {
            // Index 1 is the addresses tab because of the page order set in InitializeComponent.
            // Changing the index raises SelectedIndexChanged, which makes ctlAddresses the
            // switcher's active control before the focus moves.
            tabControl.SelectedIndex = 1;
            ctlAddresses.cboxAddressDefault.Focus();
        }

        private void OnChangeNotifyAddressesLink(object sender, EventArgs e)
        {
            tabControl.SelectedIndex = 1;
            ctlAddresses.cboxAddressNotify.Focus();
        }





        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            DefaultAddresses2 defaultAddress = minimumPEPro.ctlDefaultAddress;
            // Any tab other than common or addresses leaves the switcher's active control
            // unchanged.
            switch (tabControl.SelectedIndex)
            {
                case 0:
                    //фокус относится к вкладке "общие"
                    defAddressSwitcher.ActiveControl = defaultAddress;
                    break;
                case 1:
                    //фокус относится к вкладке "Адреса"
                    defAddressSwitcher.ActiveControl = ctlAddresses;
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Write-only. When true, it hides OK and makes Cancel the accept button, so pressing Enter
        /// closes the dialog with Cancel. It sets every editable child control, including the
        /// numbering picker.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                if (value)
                {
                    btnOk.Visible = false;
                    this.AcceptButton = btnCancel;
                }
                else
                {
                    btnOk.Visible = true;
                    this.AcceptButton = btnOk;
                }

                minimumPEPro.ReadOnly = value;
                ctlAddresses.ReadOnly = value;
                numberingSettingsPicker.ReadOnly = value;

                additionalDataLP.ReadOnly = value;
                additionalDataNP.ReadOnly = value;
            }
        }

        /// <summary>
        /// Affects only the numbering picker. A later ReadOnly assignment overwrites it.
        /// </summary>
        public bool NumberingSettingsReadOnly
        {
            set
            {
                numberingSettingsPicker.ReadOnly = value;
            }
        }

        #endregion

        #region Protected and private functions

        /// <summary>
        /// StartValidation begins a fresh pass, and each of the five child controls adds its
        /// results. For example, if only the address control fails, Validated is false and OK is
        /// disabled.
        /// </summary>
        protected void Something_Changed(Object sender, EventArgs e)
        {
            m_Validator.StartValidation();
            ctlAddresses.ValidateControls(m_Validator);
            minimumPEPro.ValidateControls(m_Validator);
            numberingSettingsPicker.ValidateControls(m_Validator);
            additionalDataLP.ValidateControls(m_Validator);
            additionalDataNP.ValidateControls(m_Validator);
            btnOk.Enabled = m_Validator.Validated;

        }

        protected void SenderChecked_Changed(Object sender, EventArgs e)
        {
            SenderChecked();
        }

        /// <summary>
        /// The Contains checks keep the numbering tab from being added twice or removed when it is
        /// absent. When the subject is not a sender, the selection goes back to the common tab at
        /// index 0.
        /// </summary>
        private void SenderChecked()
        {
            if (minimumPEPro.IsSender())
            {
                if (!tabControl.Controls.Contains(tabSender))
                {
                    tabControl.TabPages.Add(tabSender);
                }
                numberingSettingsPicker.Visible = true;
            }
            else
            {
                if (tabControl.Controls.Contains(tabSender))
                {
                    tabControl.TabPages.Remove(tabSender);
                }
                tabControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// On load, focus goes to the name field of the common tab.
        /// </summary>
        private void MinimumEditorPePro_Load(object sender, EventArgs e)
        {
            minimumPEPro.SetFocumsOnName1();
        }

        /// <summary>
        /// Uses CurrentType from the common-data control. For a natural person, the NP panel is
        /// shown and fills the page. Any other type, including a legal person, shows the LP panel
        /// instead.
        /// </summary>
        private void OnChangedType(Object sender, EventArgs e)
        {
            #region обработка события OnChangedType
            #region расчёт видимости элементов

            if (typeof(INaturalPerson).IsAssignableFrom(CurrentType))
            {
                //если типа NaturalPerson, то показываем данные для NP
                additionalDataNP.Visible = true;
                additionalDataLP.Visible = false;
                additionalDataNP.Dock = DockStyle.Fill;
            }
            else
            {
                //если типа LegalPerson или NaturalPersonIndividualBusinessman, то показываем данные для LP
                additionalDataLP.Visible = true;
                additionalDataNP.Visible = false;
                additionalDataLP.Dock = DockStyle.Fill;
            }

            #endregion
            #endregion

        }
        #endregion
    }
}
