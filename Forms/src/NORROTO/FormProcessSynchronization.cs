/*
 * Window that follows a background synchronization run by the SynchronizationHelper singleton. It
 * shows the last and current run dates, a progress bar and a running text log, plus a link that
 * opens the log file in Notepad. DataLoad must be called before the form is shown. When a run is
 * in progress, DataLoad subscribes the form's progress and completion callbacks; otherwise it
 * hides the progress panel. Callbacks are marshalled onto the UI thread before they touch
 * controls. While a run is active the form refuses to close, and AfterSynchronization detaches
 * both callbacks once the run ends.
 */
namespace NORROTO
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using GALRIRIX.Common;
    using NORROTO.NHiber;
    using log4net;

    public class FormProcessSynchronization : System.Windows.Forms.Form
    {
        private log4net.ILog log = log4net.LogManager.GetLogger(typeof(FormProcessSynchronization));

        private string PathLogSynchronization;

        /// <summary>
        /// Delegates are kept in fields so that the exact instances registered with the helper can
        /// later be removed.
        /// </summary>
        private SynchronizationHelper.AfterSynchronization AfterSynchronizationHandler;
        private NORROTOProcessWriter.ProcessProgressHandler ProcessProgressHandler;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblLastSynchronization;
        private System.Windows.Forms.TextBox dateLastSynchronization;
        private System.Windows.Forms.TextBox txtLogSynchronization;
        private System.Windows.Forms.TextBox dateActualSynchronization;
        private System.Windows.Forms.Label lblActualSynchronization;
        private System.Windows.Forms.LinkLabel lnkLogSynchronization;
        private System.Windows.Forms.ProgressBar progressSynchronization;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnStopSynchronization;
        private System.Windows.Forms.Panel panelProcessInfo;

        public FormProcessSynchronization()
        {
            InitializeComponent();
            FormHelper.FixFormIcon(this);
        }

        public void DataLoad(string pathLogSynchronization)
        {
            PathLogSynchronization = pathLogSynchronization;

            AfterSynchronizationHandler = new SynchronizationHelper.AfterSynchronization(AfterSynchronization);
            ProcessProgressHandler = new NORROTOProcessWriter.ProcessProgressHandler(ProcessProgress);

            ISettings set = Home.Instance.LastSettings;
            dateLastSynchronization.Text = (!set.DateLastSynchronization.HasValue) ? "" : set.DateLastSynchronization.ToString();

            SynchronizationHelper helper = SynchronizationHelper.Instance;
            btnStopSynchronization.Enabled = helper.ProcessRunning;
            if (helper.ProcessRunning)
            {
                DateTime? f = helper.DateCurrentSynchronization;
                dateActualSynchronization.Text = (!f.HasValue) ? "" : f.ToString();
                helper.SetProcessProgressHandler(ProcessProgressHandler);
                helper.AddHandlerAfterSynchronization(AfterSynchronizationHandler);
            }
            else
            {
                // With no run active, the handler is registered and at once removed, so no
                // progress callback stays attached to this form.
                helper.SetProcessProgressHandler(ProcessProgressHandler);
                helper.RemoveProcessProgressHandler(ProcessProgressHandler);
                FixedLocationControls();
            }
        }

        /// <summary>
        /// Hides the progress panel and gives its height to the log box by moving the box up and
        /// growing it by the same amount. With the designer sizes, the 56-pixel panel moves the log
        /// from Y 101 to 45 and raises its height from 316 to 372.
        /// </summary>
        private void FixedLocationControls()
        {
            int heightInfo = panelProcessInfo.Size.Height;

            panelProcessInfo.Visible = false;
            txtLogSynchronization.Size = new System.Drawing.Size(txtLogSynchronization.Width, txtLogSynchronization.Height + heightInfo);
            txtLogSynchronization.Location = new System.Drawing.Point(txtLogSynchronization.Location.X, txtLogSynchronization.Location.Y - heightInfo);
        }

        private void lnkLogSynchronization_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (!System.IO.File.Exists(PathLogSynchronization))
                {
                    Alert.Warning(this, string.Format("Файл {0} не найден", PathLogSynchronization));
                    return;
                }

                // The path is wrapped in quotes so that a path containing spaces reaches Notepad
                // as one argument.
                WinAPIWrapper.ShellExecute("notepad.exe", string.Format("\"{0}\"", PathLogSynchronization));
            }
            catch (Exception ex)
            {
                // A failure to open the log is only written to the logger, not shown to the user.
                log.Error("Невозможно открыть файл журнала", ex);
            }
        }

        private void FormProcessSynchronization_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            SynchronizationHelper helper = SynchronizationHelper.Instance;

            if (helper.ProcessRunning)
            {
                Alert.Info(this, "Дождитесь окончания синхронизации, либо завершите процесс.");
                e.Cancel = true;
                // The DialogResult is also reset to None, so the form reports no result for a
                // close that did not happen.
                this.DialogResult = DialogResult.None;
            }
        }

        private void btnStopSynchronization_Click(object sender, System.EventArgs e)
        {
            SynchronizationHelper helper = SynchronizationHelper.Instance;

            if (helper.ProcessRunning)
            {
                helper.DoStopProcess(false);
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            SynchronizationHelper helper = SynchronizationHelper.Instance;

            if (helper.ProcessRunning)
            {
                Alert.Info(this, "Дождитесь окончания синхронизации, либо завершите процесс.");
                return;
            }

            // Setting DialogResult closes the form when it is shown modally. FormClosing then lets
            // the close through, because no run is active.
            this.DialogResult = DialogResult.Cancel;
        }

        void ProcessProgress(ProcessProgressEventArgs e)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until the log and progress
                // bar have been updated on the UI thread.
                Invoke(ProcessProgressHandler, e);
                return;
            }

            AppendTextToLog(e);
            UpdateProcessProgress(e);
        }

        private void AppendTextToLog(ProcessProgressEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Message))
            {
                txtLogSynchronization.AppendText(e.Message);
                // A line break is added only when the message lacks one, so every message ends on
                // its own line.
                if (!e.Message.EndsWith("\r\n"))
                {
                    txtLogSynchronization.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Maps the step counter onto the bar. If CountSteps exceeds Maximum, Maximum is raised to
        /// it and one step is one unit; otherwise each step is worth Maximum / CountSteps + 1
        /// units. With the default Maximum of 100 and 30 steps, a step is worth 4: step 10 gives
        /// 40, and step 26 gives 104, which is clamped to 100. With CountSteps 0, a step is worth
        /// 1. The bar never moves backwards.
        /// </summary>
        private void UpdateProcessProgress(ProcessProgressEventArgs e)
        {
            int countStepsOne = 1;

            if (progressSynchronization.Maximum < e.CountSteps)
            {
                progressSynchronization.Maximum = e.CountSteps;
            }
            else if (e.CountSteps != 0)
            {
                countStepsOne = (progressSynchronization.Maximum / e.CountSteps) + 1;
            }

            int valueProgress = countStepsOne * e.CurrentStep;

            if (progressSynchronization.Maximum < valueProgress)
            {
                progressSynchronization.Value = progressSynchronization.Maximum;
                return;
            }

            if (progressSynchronization.Value < valueProgress)
            {
                progressSynchronization.Value = valueProgress;
            }
        }

        private void AfterSynchronization()
        {
            if (btnStopSynchronization.InvokeRequired)
            {
                btnStopSynchronization.Invoke(AfterSynchronizationHandler);
                return;
            }

            SynchronizationHelper helper = SynchronizationHelper.Instance;

            // The button stays enabled only if the helper still reports a running process that has
            // not been asked to stop.
            btnStopSynchronization.Enabled = (helper.ProcessRunning && (!helper.StopProcess));
            // Both callbacks are detached so the helper no longer calls into this form, which also
            // lets it close.
            helper.RemoveProcessProgressHandler(ProcessProgressHandler);
            helper.RemoveHandlerAfterSynchronization(AfterSynchronizationHandler);
        }

        #region Windows Form Designer implementation

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblLastSynchronization = new System.Windows.Forms.Label();
            this.dateLastSynchronization = new System.Windows.Forms.TextBox();
            this.txtLogSynchronization = new System.Windows.Forms.TextBox();
            this.dateActualSynchronization = new System.Windows.Forms.TextBox();
            this.lblActualSynchronization = new System.Windows.Forms.Label();
            this.lnkLogSynchronization = new System.Windows.Forms.LinkLabel();
            this.progressSynchronization = new System.Windows.Forms.ProgressBar();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnStopSynchronization = new System.Windows.Forms.Button();
            this.panelProcessInfo = new System.Windows.Forms.Panel();
            this.panelProcessInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLastSynchronization
            // 
            this.lblLastSynchronization.AutoSize = true;
            this.lblLastSynchronization.Location = new System.Drawing.Point(13, 21);
            this.lblLastSynchronization.Name = "lblLastSynchronization";
            this.lblLastSynchronization.Size = new System.Drawing.Size(146, 13);
            this.lblLastSynchronization.TabIndex = 3;
            this.lblLastSynchronization.Text = "Последняя синхронизация:";
            // 
            // dateLastSynchronization
            // 
            this.dateLastSynchronization.Location = new System.Drawing.Point(165, 18);
            this.dateLastSynchronization.Name = "dateLastSynchronization";
            this.dateLastSynchronization.ReadOnly = true;
            this.dateLastSynchronization.Size = new System.Drawing.Size(118, 20);
            this.dateLastSynchronization.TabIndex = 4;
            this.dateLastSynchronization.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtLogSynchronization
            // 
            this.txtLogSynchronization.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLogSynchronization.Location = new System.Drawing.Point(12, 101);
            this.txtLogSynchronization.Multiline = true;
            this.txtLogSynchronization.Name = "txtLogSynchronization";
            this.txtLogSynchronization.ReadOnly = true;
            this.txtLogSynchronization.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLogSynchronization.Size = new System.Drawing.Size(575, 316);
            this.txtLogSynchronization.TabIndex = 8;
            // 
            // dateActualSynchronization
            // 
            this.dateActualSynchronization.Location = new System.Drawing.Point(162, 3);
            this.dateActualSynchronization.Name = "dateActualSynchronization";
            this.dateActualSynchronization.ReadOnly = true;
            this.dateActualSynchronization.Size = new System.Drawing.Size(118, 20);
            this.dateActualSynchronization.TabIndex = 6;
            this.dateActualSynchronization.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblActualSynchronization
            // 
            this.lblActualSynchronization.AutoSize = true;
            this.lblActualSynchronization.Location = new System.Drawing.Point(10, 6);
            this.lblActualSynchronization.Name = "lblActualSynchronization";
            this.lblActualSynchronization.Size = new System.Drawing.Size(135, 13);
            this.lblActualSynchronization.TabIndex = 5;
            this.lblActualSynchronization.Text = "Текущая синхронизация:";
            // 
            // lnkLogSynchronization
            // 
            this.lnkLogSynchronization.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkLogSynchronization.AutoSize = true;
            this.lnkLogSynchronization.Location = new System.Drawing.Point(460, 21);
            this.lnkLogSynchronization.Name = "lnkLogSynchronization";
            this.lnkLogSynchronization.Size = new System.Drawing.Size(127, 13);
            this.lnkLogSynchronization.TabIndex = 2;
            this.lnkLogSynchronization.TabStop = true;
            this.lnkLogSynchronization.Text = "Журнал синхронизации";
            this.lnkLogSynchronization.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLogSynchronization_LinkClicked);
            // 
            // progressSynchronization
            // 
            this.progressSynchronization.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressSynchronization.Location = new System.Drawing.Point(9, 33);
            this.progressSynchronization.Name = "progressSynchronization";
            this.progressSynchronization.Size = new System.Drawing.Size(575, 18);
            this.progressSynchronization.TabIndex = 7;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(463, 423);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(124, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Закрыть";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnStopSynchronization
            // 
            this.btnStopSynchronization.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStopSynchronization.Location = new System.Drawing.Point(12, 423);
            this.btnStopSynchronization.Name = "btnStopSynchronization";
            this.btnStopSynchronization.Size = new System.Drawing.Size(143, 23);
            this.btnStopSynchronization.TabIndex = 1;
            this.btnStopSynchronization.Text = "Завершить процесс";
            this.btnStopSynchronization.UseVisualStyleBackColor = true;
            this.btnStopSynchronization.Click += new System.EventHandler(this.btnStopSynchronization_Click);
            // 
            // panelProcessInfo
            // 
            this.panelProcessInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProcessInfo.Controls.Add(this.dateActualSynchronization);
            this.panelProcessInfo.Controls.Add(this.lblActualSynchronization);
            this.panelProcessInfo.Controls.Add(this.progressSynchronization);
            this.panelProcessInfo.Location = new System.Drawing.Point(3, 41);
            this.panelProcessInfo.Name = "panelProcessInfo";
            this.panelProcessInfo.Size = new System.Drawing.Size(593, 56);
            this.panelProcessInfo.TabIndex = 9;
            // 
            // FormProcessSynchronization
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(599, 454);
            this.Controls.Add(this.panelProcessInfo);
            this.Controls.Add(this.btnStopSynchronization);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lnkLogSynchronization);
            this.Controls.Add(this.txtLogSynchronization);
            this.Controls.Add(this.dateLastSynchronization);
            this.Controls.Add(this.lblLastSynchronization);
            this.MinimumSize = new System.Drawing.Size(615, 492);
            this.Name = "FormProcessSynchronization";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Синхронизация";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormProcessSynchronization_FormClosing);
            this.panelProcessInfo.ResumeLayout(false);
            this.panelProcessInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
