using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALRIRIX.Merger
{
	/// <summary>
	/// Summary description for NotImportMessageControl.
	/// </summary>
	public class DoNotImportMessageUC : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A placeholder panel that only shows "Не Импортируется". Anchor None keeps the label at
		/// its relative position, so it stays centred when the control is resized.
		/// </summary>
		public DoNotImportMessageUC()
		{
			InitializeComponent();
		}
		#region Component Designer generated code
		/// <summary>
		/// Освобождение всех ислользуемых ресурсов.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label1.Location = new System.Drawing.Point(120, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Не Импортируется";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// NotImportMessageControl
			// 
			this.Controls.Add(this.label1);
			this.Name = "NotImportMessageControl";
			this.Size = new System.Drawing.Size(392, 224);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
