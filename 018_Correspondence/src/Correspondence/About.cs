using System;
using System.Drawing;
using System.Windows.Forms;

namespace Correspondence
{
	/// <summary>
	/// Окно "О программе".
	/// </summary>
	public class About : Form
	{
		public static void ShowModal(IWin32Window owner)
		{
			using (About about = new About())
			{
				about.ShowDialog(owner);
			}
		}

		public About()
		{
			Label lblProduct = new Label();
			Label lblVersion = new Label();
			Button bOk = new Button();

			SuspendLayout();
			lblProduct.Text = Application.ProductName;
			lblProduct.Font = new Font(Font, FontStyle.Bold);
			lblProduct.SetBounds(12, 12, 300, 20);
			lblVersion.Text = "Версия " + Application.ProductVersion;
			lblVersion.SetBounds(12, 36, 300, 20);
			bOk.Text = "OK";
			bOk.DialogResult = DialogResult.OK;
			bOk.SetBounds(226, 68, 86, 24);

			Controls.AddRange(new Control[] { lblProduct, lblVersion, bOk });
			AcceptButton = bOk;
			CancelButton = bOk;
			ClientSize = new Size(324, 104);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "О программе";
			ResumeLayout(false);
		}
	}
}
