/*
 * Shows an unhandled exception to the user in a modal error dialog and logs it. One of the
 * exception constructors stores the exception and shrinks the window to the summary panel. The
 * Load handler then fills the labels and the details text box from that exception and beeps. The
 * details toggle grows or shrinks the window to reveal the details panel. A screen capture of the
 * application's main window can be saved and copied to the clipboard with Ctrl+Z.
 */
using System;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace GALRIRIX.Common.Forms
{
    /// <summary>
    /// Форма обработки исключительных ситуаций.
    /// </summary>
    public class FormError : Form
    {
        /// <summary>
        /// Logger for this form; it records the shown exception on load and any failure while
        /// taking a screenshot.
        /// </summary>
        ILog log = LogManager.GetLogger(typeof(FormError));

        /// <summary>
        /// Set only by the exception constructors; the Load handler reads it without a null check.
        /// </summary>
        private Exception _exception;
        /// <summary>
        /// When true, the screenshot save dialog uses English filter and title text.
        /// </summary>
        private bool _isEnglish;
        private Button btnClose;
        private Label Label1;
        private Label lblMessage;
        private Panel pnlMain;
        private CheckBox chkDetails;
        private Panel pnlDetail;
        private TextBox txtDetail;
        private PictureBox PictureBox1;
        private Label lblInnerMsg;
        private Button buttonScreenCapture;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Форма обработки исключительных ситуаций.
        /// </summary>
        public FormError()
        {
            // The parameterless constructor leaves _exception null, so showing a form built this
            // way fails in FormError_Load.
            InitializeComponent();
        }

        /// <summary>
        /// Форма обработки исключительных ситуаций.
        /// </summary>
        public FormError(Exception exception)
            : this()
        {
            _exception = exception;

            Text = "Ошибка ― " + Application.ProductName;

            // Collapses the window so the client area holds only the 8-pixel top padding and
            // pnlMain. At designer sizes, 427 - 8 - 128 = 291 is removed, leaving 136, which hides
            // pnlDetail.
            Height -= ClientSize.Height - 8 - pnlMain.Height;
        }

        /// <summary>
        /// Форма обработки исключительных ситуаций (для английской версии).
        /// </summary>
        public FormError(Exception exception, bool isEnglish)
            : this()
        {
            _isEnglish = isEnglish;

            // Replaces the Russian designer captions; lblMessage and lblInnerMsg are filled from
            // the exception later, so they need no translation.
            Label1.Text = "The application throw an exception.";
            chkDetails.Text = "Detail";
            buttonScreenCapture.Text = "Screen shot";
            btnClose.Text = "Continue";

            _exception = exception;

            Text = "Error ― " + Application.ProductName;

            Height -= ClientSize.Height - 8 - pnlMain.Height;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormError));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblInnerMsg = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.chkDetails = new System.Windows.Forms.CheckBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlDetail = new System.Windows.Forms.Panel();
            this.txtDetail = new System.Windows.Forms.TextBox();
            this.buttonScreenCapture = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.pnlDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.buttonScreenCapture);
            this.pnlMain.Controls.Add(this.lblInnerMsg);
            this.pnlMain.Controls.Add(this.PictureBox1);
            this.pnlMain.Controls.Add(this.lblMessage);
            this.pnlMain.Controls.Add(this.chkDetails);
            this.pnlMain.Controls.Add(this.Label1);
            this.pnlMain.Controls.Add(this.btnClose);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMain.Location = new System.Drawing.Point(8, 8);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(550, 128);
            this.pnlMain.TabIndex = 0;
            // 
            // lblInnerMsg
            // 
            this.lblInnerMsg.BackColor = System.Drawing.SystemColors.Control;
            this.lblInnerMsg.Location = new System.Drawing.Point(72, 56);
            this.lblInnerMsg.Name = "lblInnerMsg";
            this.lblInnerMsg.Size = new System.Drawing.Size(470, 36);
            this.lblInnerMsg.TabIndex = 5;
            this.lblInnerMsg.UseMnemonic = false;
            // 
            // PictureBox1
            // 
            this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
            this.PictureBox1.Location = new System.Drawing.Point(10, 8);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(38, 32);
            this.PictureBox1.TabIndex = 4;
            this.PictureBox1.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblMessage.Location = new System.Drawing.Point(72, 24);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(470, 32);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.Text = "[Описание ошибки]";
            this.lblMessage.UseMnemonic = false;
            // 
            // chkDetails
            // 
            this.chkDetails.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.chkDetails.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkDetails.Location = new System.Drawing.Point(0, 96);
            this.chkDetails.Name = "chkDetails";
            this.chkDetails.Size = new System.Drawing.Size(120, 24);
            this.chkDetails.TabIndex = 2;
            this.chkDetails.Text = "Подробнее";
            this.chkDetails.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkDetails.CheckedChanged += new System.EventHandler(this.chkDetails_CheckedChanged);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(72, 4);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(177, 17);
            this.Label1.TabIndex = 1;
            this.Label1.Text = "В приложении возникла ошибка.";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClose.Location = new System.Drawing.Point(427, 96);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(120, 24);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Продолжить";
            // 
            // pnlDetail
            // 
            this.pnlDetail.Controls.Add(this.txtDetail);
            this.pnlDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDetail.DockPadding.Bottom = 8;
            this.pnlDetail.DockPadding.Top = 8;
            this.pnlDetail.Location = new System.Drawing.Point(8, 136);
            this.pnlDetail.Name = "pnlDetail";
            this.pnlDetail.Size = new System.Drawing.Size(550, 283);
            this.pnlDetail.TabIndex = 1;
            // 
            // txtDetail
            // 
            this.txtDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDetail.Location = new System.Drawing.Point(0, 8);
            this.txtDetail.Multiline = true;
            this.txtDetail.Name = "txtDetail";
            this.txtDetail.ReadOnly = true;
            this.txtDetail.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDetail.Size = new System.Drawing.Size(550, 267);
            this.txtDetail.TabIndex = 1;
            this.txtDetail.Text = "";
            this.txtDetail.WordWrap = false;
            // 
            // buttonScreenCapture
            // 
            this.buttonScreenCapture.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.buttonScreenCapture.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonScreenCapture.Location = new System.Drawing.Point(136, 96);
            this.buttonScreenCapture.Name = "buttonScreenCapture";
            this.buttonScreenCapture.Size = new System.Drawing.Size(120, 24);
            this.buttonScreenCapture.TabIndex = 6;
            this.buttonScreenCapture.Text = "Снимок экрана";
            this.buttonScreenCapture.Click += new System.EventHandler(this.buttonScreenCapture_Click);
            // 
            // FormError
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(566, 427);
            this.Controls.Add(this.pnlDetail);
            this.Controls.Add(this.pnlMain);
            this.DockPadding.All = 8;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormError";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ошибка";
            this.Load += new System.EventHandler(this.FormError_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormError_KeyUp);
            this.pnlMain.ResumeLayout(false);
            this.pnlDetail.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void FormError_Load(object sender, EventArgs e)
        {
            // The screenshot button is hidden, so capture is reached only through Ctrl+Z in
            // FormError_KeyUp.
            buttonScreenCapture.Visible = false;

            log.Error(_exception.Message, _exception);
            lblMessage.Text = _exception.Message;
            if (_exception.InnerException != null)
            {
                lblInnerMsg.Text = _exception.InnerException.Message;
            }
            // The details box starts with the current time and the full exception text, including
            // its stack trace.
            txtDetail.Text += string.Format("{0}\r\n{1}\r\n", DateTime.Now, _exception.ToString());

            // Reflection-invoked calls wrap the real error. When the inner exception is a
            // TargetInvocationException that has its own cause, its full text is appended under
            // the inner message.
            if (_exception.InnerException is TargetInvocationException)
            {
                TargetInvocationException te = (TargetInvocationException)_exception.InnerException;

                if (te.InnerException != null)
                {
                    lblInnerMsg.Text += string.Format("\r\n{0}\r\n\r\n", te.ToString());
                }
            }

            // Environment lines are appended after the exception so the details can be copied as
            // one report.
            txtDetail.Text += string.Format("App: {0} {1}\r\nOS:  {2}\r\nCLR: {3}",
                Application.ProductName, Application.ProductVersion, Environment.OSVersion, Environment.Version);

            WinAPI.MessageBeep(MessageBeepTypes.Error);
        }

        private void chkDetails_CheckedChanged(object sender, EventArgs e)
        {
            // Adds or removes twice pnlMain's height (256 pixels at designer size), which opens or
            // closes room for the docked detail panel.
            Height += chkDetails.Checked ? pnlMain.Height * 2 : -pnlMain.Height * 2;
        }

        private void buttonScreenCapture_Click(object sender, EventArgs e)
        {
            try
            {
                // Captures the process's main window rather than this dialog.
                IntPtr wndHandler = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
                System.Drawing.Image img = GALRIRIX.Common.Forms.ScreenCapture.CaptureWindow(wndHandler);

                SaveFileDialog sfd = new SaveFileDialog();

                sfd.DefaultExt = "ScreenCapture.jpg";
                sfd.FileName = "ScreenCapture.jpg";
                sfd.Filter = "Файлы в формате JPG|*.jpg";

                if (_isEnglish)
                {
                    sfd.Filter = "Files in a format JPG|*.jpg";
                }

                sfd.OverwritePrompt = true;
                sfd.RestoreDirectory = true;
                sfd.Title = "Сохранить образ окна программы";

                if (_isEnglish)
                {
                    sfd.Title = "Save the image window";
                }

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    img.Save(sfd.FileName, ImageFormat.Jpeg);
                }

                // Runs whether or not the user saved the file, so the image is always placed on
                // the clipboard.
                Clipboard.SetDataObject(img);
            }
            catch (Exception exception)
            {
                // Failures are only logged, so a failed capture gives the user no message.
                log.Error(exception);
            }
        }

        private void FormError_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so the form sees Ctrl+Z even when a child control has focus.
            if (e.Control && e.KeyCode == Keys.Z)
            {
                this.buttonScreenCapture_Click(this.buttonScreenCapture, EventArgs.Empty);
            }
        }
    }
}
