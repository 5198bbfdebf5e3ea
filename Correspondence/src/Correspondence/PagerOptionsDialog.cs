/*
 * Modal dialog for choosing the paging size of a content view: either a page size that fits the
 * window or a fixed number of rows. The static Show creates the dialog, fills it through
 * Initialize, runs it modally and returns it as IPagerOptionsForm, from which the caller reads
 * DialogResult, PortionSize and FitPortionSizeToWindow. On OK the chosen size is also remembered
 * in BaseContentView's static last-used value for the selected mode, and switching the checkbox
 * reloads the text box from those remembered values.
 */
namespace Correspondence
{
    using NORROTO;
    using Correspondence.Views;
    using log4net;
    using GALRIRIX.Common;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal class PagerOptionsDialog : Form, IPagerOptionsForm
    {
        private TextBox txtCount;
        private Button bOK;
        private Button bCancel;
        private bool fitPortionSizeToWindow = true;
        private CheckBox chkFitToWindow;
        private Label lblCount;
        private ValidationContext validation = new ValidationContext();
        private int position;
        private int portionSize;
        private Container components;

        public PagerOptionsDialog()
        {
            this.InitializeComponent();
            this.AttachEvents();
        }

        /// <summary>
        /// The returned dialog has already been closed, so only its result properties are
        /// meaningful afterwards.
        /// </summary>
        public static IPagerOptionsForm Show(IWin32Window owner, int portionSize, int position, bool fitToWindow)
        {
            PagerOptionsDialog dialog = new PagerOptionsDialog();
            dialog.Initialize(portionSize, fitToWindow);
            dialog.ShowDialog(owner);
            return dialog;
        }

        private void AttachEvents()
        {
            this.bOK.Click += new EventHandler(this.OnOkClick);
            this.chkFitToWindow.CheckedChanged += new EventHandler(this.OnFitToWindowCheckedChanged);
            this.txtCount.EnabledChanged += new EventHandler(this.OnCountEnabledChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(PagerOptionsDialog));
            this.chkFitToWindow = new CheckBox();
            this.lblCount = new Label();
            this.txtCount = new TextBox();
            this.bOK = new Button();
            this.bCancel = new Button();
            base.SuspendLayout();
            this.chkFitToWindow.FlatStyle = FlatStyle.System;
            this.chkFitToWindow.Location = new Point(14, 0x10);
            this.chkFitToWindow.Name = "chkFitToWindow";
            this.chkFitToWindow.Size = new Size(0x110, 0x18);
            this.chkFitToWindow.TabIndex = 0;
            this.chkFitToWindow.Text = "Подстраивать размер страницы под размер окна";
            this.lblCount.AutoSize = true;
            this.lblCount.FlatStyle = FlatStyle.System;
            this.lblCount.Location = new Point(13, 0x30);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new Size(0xb3, 13);
            this.lblCount.TabIndex = 1;
            this.lblCount.Text = "Количество записей на странице:";
            this.txtCount.Location = new Point(0xc6, 0x2e);
            this.txtCount.Name = "txtCount";
            this.txtCount.Size = new Size(0x6c, 0x15);
            this.txtCount.TabIndex = 2;
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.FlatStyle = FlatStyle.System;
            this.bOK.Location = new Point(0x7a, 0x51);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(0x58, 0x18);
            this.bOK.TabIndex = 10;
            this.bOK.Text = "Сохранить";
            this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.FlatStyle = FlatStyle.System;
            this.bCancel.Location = new Point(0xda, 0x51);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(0x58, 0x18);
            this.bCancel.TabIndex = 11;
            this.bCancel.Text = "Отмена";
            base.AcceptButton = this.bOK;
            base.AutoScaleBaseSize = new Size(5, 14);
            base.CancelButton = this.bCancel;
            base.ClientSize = new Size(0x13c, 0x71);
            base.Controls.Add(this.bOK);
            base.Controls.Add(this.bCancel);
            base.Controls.Add(this.txtCount);
            base.Controls.Add(this.lblCount);
            base.Controls.Add(this.chkFitToWindow);
            base.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSettingsPager";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Настройка страницы";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void OnCountTextChanged(object sender, EventArgs e)
        {
            this.ValidateInput();
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // A failed validation leaves DialogResult unset, so the modal dialog stays open for
            // correction.
            if (!this.validation.Validated)
            {
                Alert.Warning(this, "Некоторые данные заполнены некорректно.");
            }
            else
            {
                // Stored into the static value for the mode now selected, so the next time the
                // checkbox switches to this mode it shows this size.
                this.portionSize = StringUtil.ParseInt(this.txtCount.Text);
                this.fitPortionSizeToWindow = this.chkFitToWindow.Checked;
                if (this.fitPortionSizeToWindow)
                    BaseContentView.LastPagingPortionSizeFitWindow = this.portionSize;
                else
                    BaseContentView.LastPagingPortionSize = this.portionSize;
                // Setting DialogResult on a modal form closes it; Cancel closes through the
                // button's own DialogResult.
                base.DialogResult = DialogResult.OK;
            }
        }

        public void Initialize(int portionSize, bool fitToWindow)
        {
            // Changing Checked from its default false fires the checkbox handler, which loads the
            // remembered size and disables the text box; the next line then overwrites the text
            // with the caller's portionSize.
            this.chkFitToWindow.Checked = fitToWindow;
            this.txtCount.Text = portionSize.ToString();
            // TextChanged is hooked only after the text is filled in, so programmatic setup does
            // not validate before validation.Initialize runs; validation is run explicitly once
            // ready.
            this.AttachTextChanged();
            this.validation.Initialize();
            this.ValidateInput();
        }

        private void AttachTextChanged()
        {
            this.txtCount.TextChanged += new EventHandler(this.OnCountTextChanged);
        }

        private void OnFitToWindowCheckedChanged(object sender, EventArgs e)
        {
            this.txtCount.Text = StringUtil.FormatInt(this.chkFitToWindow.Checked ? BaseContentView.LastPagingPortionSizeFitWindow : BaseContentView.LastPagingPortionSize);
            // The count is editable only in fixed-size mode, and the label is dimmed along with
            // the text box.
            this.lblCount.Enabled = this.txtCount.Enabled = !this.chkFitToWindow.Checked;
        }

        private void ValidateInput()
        {
            this.validation.StartValidation();
            // Accepts whole numbers from 0 to int.MaxValue.
            this.validation.ValidateInteger(this.txtCount, 0, 0x7fffffff);
        }

        private void OnCountEnabledChanged(object sender, EventArgs e)
        {
            Control control = (Control) sender;
            // A disabled text box gets the control background colour, and validation reruns so it
            // reflects the new enabled state.
            control.BackColor = control.Enabled ? SystemColors.Window : SystemColors.Control;
            this.ValidateInput();
        }

        DialogResult IPagerOptionsForm.DialogResult
        {
            get
            {
                return base.DialogResult;
            }
        }

        public int PortionSize
        {
            get
            {
                return this.portionSize;
            }
        }

        public int Position
        {
            get
            {
                return this.position;
            }
        }

        public bool FitPortionSizeToWindow
        {
            get
            {
                return this.fitPortionSizeToWindow;
            }
        }
    }
}
