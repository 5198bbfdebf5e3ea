using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Common.UI.Dialogs
{
	/// <summary>
	/// Summary description for WizardBaseForm.
	/// </summary>
	public class WizardBaseForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private WizardBase wb;
	
		public WizardBaseForm(WizardBase wb)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.wb=wb;
			// The form takes the wizard's size before docking, so the window fits the designed
			// wizard.
			this.ClientSize=wb.Size;
			wb.Dock=DockStyle.Fill;
			wb.Location=new Point(0,0);
			this.Controls.Add(wb);
			wb.Parent=this;
			
			// Parent is set first so that overrides using ParentForm, such as FormTitle, find this
			// form.
			wb.DataLoad();

		}

	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(544, 266);
			this.Name = "WizardBaseForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "WizardBaseForm";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WizardBaseForm_Closing);

		}
		#endregion

		private void WizardBaseForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs on every close, including Cancel. The DataSave result is ignored, so a failed
			// save does not stop closing.
			wb.DataSave();
		}
	}
}
