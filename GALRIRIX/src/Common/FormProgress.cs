/*
 * Hosts a UCProgress control bound to a LongProcess in a resizable window, and passes the
 * info-message setting and the window's closing event on to that control.
 */
namespace GALRIRIX.Common
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	public class FormProgress : Form
	{
		private GALRIRIX.Common.UCProgress ucImportShow1;

		public FormProgress(LongProcess process)
		{
			InitializeComponent();
			ucImportShow1.SetProcess(process);
			ucImportShow1.ShowCloseButton();
		}

		public bool ShowInfoMessages
		{
			get { return ucImportShow1.ShowInfoMessages; }
			set { ucImportShow1.ShowInfoMessages = value; }
		}

		private void InitializeComponent()
		{
			this.ucImportShow1 = new GALRIRIX.Common.UCProgress();
			this.SuspendLayout();
			// 
			// ucImportShow1
			// 
			this.ucImportShow1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucImportShow1.AutoScroll = true;
			this.ucImportShow1.AutoScrollMinSize = new System.Drawing.Size(502, 192);
			this.ucImportShow1.Location = new System.Drawing.Point(6, 9);
			this.ucImportShow1.Name = "ucImportShow1";
			this.ucImportShow1.Size = new System.Drawing.Size(502, 347);
			this.ucImportShow1.TabIndex = 1;
			// 
			// FormProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(516, 366);
			this.Controls.Add(this.ucImportShow1);
			this.MinimumSize = new System.Drawing.Size(524, 248);
			this.Name = "FormProgress";
			this.Text = "Импорт\\экспорт данных";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormProgress_Closing);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The CancelEventArgs is handed on, so the control can cancel the close.
		/// </summary>
		private void FormProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ucImportShow1.FormProgress_Closing(sender, e);
		}
	}
}
