/*
 * Fixed dialog without close box, centred on screen: a status label over a progress bar, public
 * fields callers set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NORROTO
{
	/// <summary>
	/// Окно хода обновления базы данных: строка состояния и полоса прогресса, которые ведёт
	/// HomeUpdate.UpdateDatabase.
	/// </summary>
	public class FormProgress : Form
	{
		public Label labelStatus;
		public ProgressBar progressBar;

		public FormProgress()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelStatus = new Label();
			this.progressBar = new ProgressBar();
			this.SuspendLayout();
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new Point(12, 12);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new Size(360, 20);
			// 
			// progressBar
			// 
			this.progressBar.Location = new Point(12, 40);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(360, 20);
			// 
			// FormProgress
			// 
			this.ClientSize = new Size(384, 74);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.Name = "FormProgress";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Обновление базы данных";
			this.ResumeLayout(false);
		}
	}
}
