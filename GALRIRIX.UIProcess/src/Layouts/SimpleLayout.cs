/*
 * Single-panel layout: each page shows at most one view, named by the page's Content, in a panel
 * that fills the layout. SetControls creates or reuses that view and then sizes the parent form to
 * it. When the form closes with OK, the view's DataSave runs first and a false result cancels the
 * close; otherwise the view is finished and finalized. Either way, whether the result was OK is
 * copied into the task arguments.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using log4net;

using GALRIRIX.UIProcess.Config;

namespace GALRIRIX.UIProcess.Layouts
{
	[LayoutAttribute]
	public class SimpleLayout : LayoutBase
	{
		#region Protected Variables

        protected Panel panel;
        protected bool fillPanelToForm = false;

		#endregion

		#region Constructors

		public SimpleLayout()
			: base()
		{
            // Finalized views stay in the panel rather than being removed.
            SuppressClearControlsOnFinalize = true;
			InitializeComponent();
        }
        
		#endregion

        #region LayoutBase implementation

        public override void ConfigureForm(Form form)
        {
            // Must run once the layout sits on its form; it hooks the close handler that saves
            // data.
            form.Closing += new CancelEventHandler(OnComponentClose);
        }

        private void OnComponentClose(Object sender, CancelEventArgs e)
        {
            if (ParentForm.DialogResult == DialogResult.OK && !DataSavePanel(panel))
            {
                e.Cancel = true;
            }
            else
            {
                try
                {
                    FinishPanelView(panel);
                    FinalizePanelView(panel);
                }
                catch (Exception ex)
                {
                    log.Error("Ошибка при закрытии окна", ex);
                }
            }

            // Runs on every close attempt, including one cancelled above.
            if (ActiveTask.Arguments != null)
                ActiveTask.Arguments.DialogResult = (ParentForm.DialogResult == DialogResult.OK);
        }

        private static ILog log = LogManager.GetLogger(typeof(ResizableDialogLayout));

        protected override void BindControls()
        {
            if (panel.Controls.Count > 0 && panel.Controls[0] is IView)
            {
                (panel.Controls[0] as IView).DataLoad();
            }
        }

        protected override void UnsetControls(PageVO vo)
        {
            // A null Content becomes the empty string, which LayoutBase treats as "no view".
            UnsetPanelView(panel, (vo.Content == null) ? String.Empty : vo.Content);
        }

        protected override void SetControls(PageVO vo)
        {
            SetPanelView(panel, (vo.Content == null) ? String.Empty : vo.Content, true, fillPanelToForm);

            if (panel.Controls.Count > 0)
            {
                if (panel.Controls[0] is IFormLocationAndSizeProvider)
                {
                    // A view that implements the provider chooses both the form's client size and
                    // its location.
                    ParentForm.ClientSize = (panel.Controls[0] as IFormLocationAndSizeProvider).FormSize;
                    ParentForm.Location = (panel.Controls[0] as IFormLocationAndSizeProvider).FormLocation;
                }
                else
                {
                    Size newSize = panel.Controls[0].Size;
                    // Example: a 300×200 view with form padding 4 gives a client size of 308×208.
                    int borders = 2 * ParentForm.DockPadding.All;
                    newSize += new Size(borders, borders);
                    ParentForm.ClientSize = newSize;
                }
            }
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
		{
			this.panel=new Panel();
			this.SuspendLayout();
			//
			// panel
			//
			this.panel.Dock=DockStyle.Fill;
			this.panel.Location=new System.Drawing.Point(0, 0);

			//
			// SimpleLayout
			//
			this.Controls.Add(this.panel);
			this.ResumeLayout(false);
		}
		#endregion
    }
}
