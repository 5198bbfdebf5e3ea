/*
 * Draws the startup splash: a borderless topmost form carrying the progress bar and text labels
 * over a separately shown PerPixelAlphaForm, which paints the background image. TransparencyKey
 * equals BackColor, so the form's empty background is see-through and only its controls cover the
 * backdrop. The startup code calls SetProgress and ProgressBar as it proceeds and CloseForm at the
 * end, which tears down both windows.
 */
namespace Correspondence
{
    using NORROTO;
    using GALRIRIX.Common.Controls;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using log4net;

    [System.ComponentModel.DesignerCategory("Form")]
    internal class LoadingSplashForm : SplashForm
    {
        private ProgressBar pbLoad;
        /// <summary>
        /// Ceiling that ProgressBar may fill up to. SetProgress raises it in steps of 18, so the
        /// bar advances one stage at a time instead of running ahead of the reported stages.
        /// </summary>
        private int progressLimit = 18;
        private LabelTransparent lblVersion;
        private LabelTransparent lblProgress;
        private LabelTransparent lblCopyright;
        private LabelTransparent lblCopyright2;
        private Form backgroundForm;
        
        public LoadingSplashForm()
        {
            this.InitializeComponent();

            // The labels are filled in on Load rather than here, and the backdrop window is
            // created only then.
            this.Load += new EventHandler(this.OnFormLoad);

            // These colours run after InitializeComponent, so they override the DimGray set by the
            // designer code.
            this.lblProgress.ForeColor = Color.FromArgb(64, 64, 64);
            this.lblVersion.ForeColor = Color.Black;
            this.lblCopyright.ForeColor = Color.FromArgb(64, 64, 64);
            this.lblCopyright2.ForeColor = Color.FromArgb(64, 64, 64);
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            this.lblProgress.Text = "Инициализация приложения…";
            this.lblVersion.Text = string.Format("Версия {0}", Application.ProductVersion);
            int year = DateTime.Now.Year;
            this.lblCopyright.Text = string.Format("© {0}, ООО НПП «Примерсофт».", year);
            this.lblCopyright2.Text = string.Format("Все права защищены.", year);
            // Shown as a separate window; CloseForm closes and disposes it, which fails if Load
            // never ran and the field is still null.
            this.backgroundForm = new PerPixelAlphaForm();
            this.backgroundForm.Show();
        }

        /// <summary>
        /// Each call adds the bar's Step of 3 while the value is below the limit. Starting at limit
        /// 18, six calls bring the value from 0 to 18; further calls do nothing until SetProgress
        /// raises the limit.
        /// </summary>
        public override void ProgressBar()
        {
            if (this.pbLoad.Value < this.progressLimit)
            {
                this.pbLoad.PerformStep();
            }
        }

        public override void CloseForm()
        {
            this.backgroundForm.Close();
            this.backgroundForm.Dispose();
            base.Close();
            base.Dispose();
        }

        public override void SetProgress(string text)
        {
            this.lblProgress.EraseOldText();
            this.lblProgress.Text = text;
            // With the progress bar's default Maximum of 100 the limit grows 18, 36, 54, 72, 90,
            // 108 and then stops, since 108 is not below 100.
            if (this.progressLimit < this.pbLoad.Maximum)
            {
                this.progressLimit = this.progressLimit + 18;
            }
        }

        private void InitializeComponent()
        {
            this.pbLoad = new ProgressBar();
            this.lblCopyright = new LabelTransparent();
            this.lblCopyright2 = new LabelTransparent();
            this.lblProgress = new LabelTransparent();
            this.lblVersion = new LabelTransparent();
            base.SuspendLayout();
            this.pbLoad.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pbLoad.BackColor = Color.White;
            this.pbLoad.Location = new Point(0x53, 0x118);
            this.pbLoad.Name = "pbLoad";
            this.pbLoad.Size = new Size(0x1a8, 15);
            this.pbLoad.Step = 3;
            this.pbLoad.TabIndex = 0;
            this.lblCopyright.Font = new Font("Arial", 13f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
            this.lblCopyright.ForeColor = Color.DimGray;
            this.lblCopyright.IsTextAlignToCenter = true;
            this.lblCopyright.Location = new Point(0x53, 380);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(0x1a8, 0x15);
            this.lblCopyright.TabIndex = 0x72;
            this.lblCopyright2.Font = new Font("Arial", 13f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
            this.lblCopyright2.ForeColor = Color.DimGray;
            this.lblCopyright2.IsTextAlignToCenter = true;
            this.lblCopyright2.Location = new Point(0x53, 0x194);
            this.lblCopyright2.Name = "lblCopyright2";
            this.lblCopyright2.Size = new Size(0x1a8, 0x15);
            this.lblCopyright2.TabIndex = 0x72;
            this.lblProgress.Font = new Font("Arial", 13f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
            this.lblProgress.ForeColor = Color.DimGray;
            this.lblProgress.IsTextAlignToCenter = true;
            this.lblProgress.Location = new Point(0x53, 0x13b);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new Size(0x1a8, 0x15);
            this.lblProgress.TabIndex = 4;
            this.lblVersion.Font = new Font("Arial", 13f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
            this.lblVersion.ForeColor = Color.DimGray;
            this.lblVersion.IsTextAlignToCenter = true;
            this.lblVersion.Location = new Point(420, 0xb9);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(0xb0, 0x15);
            this.lblVersion.TabIndex = 0x74;
            base.AutoScaleBaseSize = new Size(5, 14);
            this.BackColor = SystemColors.Control;
            base.ClientSize = new Size(0x384, 0x1ca);
            base.Controls.Add(this.lblVersion);
            base.Controls.Add(this.lblCopyright);
            base.Controls.Add(this.lblCopyright2);
            base.Controls.Add(this.lblProgress);
            base.Controls.Add(this.pbLoad);
            base.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0xcc);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "frmSplash";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frmSplash";
            base.TopMost = true;
            base.TransparencyKey = SystemColors.Control;
            base.ResumeLayout(false);
        }

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                // The value is assigned rather than OR-ed, replacing the base class's extended
                // styles; it includes the 0x80000 layered bit that PerPixelAlphaForm also sets.
                cp.ExStyle = 0x90008;
                return cp;
            }
        }
    }
}
