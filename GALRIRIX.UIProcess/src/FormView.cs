/*
 * Windows Forms window that hosts one layout control, docked to fill it, and hands form setup and
 * page navigation to that layout. The constructor stores the layout, builds the form and then lets
 * the layout configure it. On Load the layout starts navigating. Two static events let outside
 * code observe any FormView loading or closing.
 */
#region Using

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using GALRIRIX.UIProcess.Config;
using GALRIRIX.UIProcess.Layouts;

using log4net;


#endregion

namespace GALRIRIX.UIProcess
{
    /// <summary>
    /// Summary description for FormView.
    /// </summary>
    public class FormView : System.Windows.Forms.Form
    {
        public static ILog log = LogManager.GetLogger(typeof(FormView));

        private LayoutBase _layout;

        public FormView(LayoutBase layout)
        {
            // Stored before InitializeComponent, which reads it to dock and add the layout.
            _layout = layout;
            InitializeComponent();
            log.DebugFormat("Called configure form, layout '{0}'", _layout.GetType().ToString());
            // Runs after InitializeComponent, so any form property the layout sets here overrides
            // the defaults set there.
            _layout.ConfigureForm(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormView));
            this.SuspendLayout();
            if (_layout != null)
            {
                _layout.Dock = DockStyle.Fill;
                this.Controls.Add(_layout);
            }
            // 
            // FormView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "FormView";
            this.Text = Application.ProductName;

            this.Load += new System.EventHandler(this.FormView_Load);
            this.Closing += new CancelEventHandler(this.FormView_Closing);
            this.SizeChanged += new EventHandler(this.FormView_SizeChanged);
            this.ResumeLayout(false);

        }
        #endregion

        public LayoutBase ActiveLayout
        {
            get
            {
                return _layout;
            }
        }

        #region CLASS EVENTS
        /// <summary>
        /// Static, so one subscription hears every FormView; the sender is the form concerned.
        /// </summary>
        static public event EventHandler StaticOnLoad;
        static public event EventHandler StaticOnClosing;
        #endregion

        private void FormView_Load(object sender, EventArgs e)
        {
            try
            {
                if (_layout != null)
                {
                    _layout.StartNavigation();
                }
                else
                {
                    log.Warn("FormView: _layout property is null.");
                }

                if (StaticOnLoad != null)
                    StaticOnLoad(this, new EventArgs());
            }
            catch (System.Exception exc)
            {
                // The form is closed before the exception is rethrown, so a failed start leaves no
                // half-built window open.
                log.Error("FormView: Error opening view.", exc);
                Close();
                throw;
            }
        }

        private void FormView_Closing(object sender, CancelEventArgs e)
        {

            // The CancelEventArgs is not passed on, so these handlers cannot cancel the close.
            if (StaticOnClosing != null)
                StaticOnClosing(this, new EventArgs());
        }

        private void FormView_SizeChanged(object sender, EventArgs e)
        {
            // Forms with a fixed border stay where they are; all others re-center after each
            // resize according to StartPosition.
            if (FormBorderStyle == FormBorderStyle.FixedDialog ||
                FormBorderStyle == FormBorderStyle.FixedToolWindow)
                return;
            switch (StartPosition)
            {
                case FormStartPosition.CenterParent:
                    CenterToParent();
                    break;
                case FormStartPosition.CenterScreen:
                    CenterToScreen();
                    break;
                default:
                    break;
            }
        }
    }
}
