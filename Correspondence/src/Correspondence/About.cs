/*
 * Shows a fixed-size modal dialog with the application's product name in bold and its version. One
 * OK button serves as both the accept and the cancel button.
 */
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

		private Label lblProduct;
		private Label lblVersion;
		private Button bOk;

		public About()
		{
			InitializeComponent();
			lblProduct.Font = new Font(Font, FontStyle.Bold);
			lblProduct.Text = Application.ProductName;
			lblVersion.Text = "Версия " + Application.ProductVersion;
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			lblProduct = new Label();
			lblVersion = new Label();
			bOk = new Button();
			SuspendLayout();

			lblProduct.Location = new Point(12, 12);
			lblProduct.Name = "lblProduct";
			lblProduct.Size = new Size(300, 20);
			lblProduct.TabIndex = 0;

			lblVersion.Location = new Point(12, 36);
			lblVersion.Name = "lblVersion";
			lblVersion.Size = new Size(300, 20);
			lblVersion.TabIndex = 1;

			bOk.DialogResult = DialogResult.OK;
			bOk.Location = new Point(226, 68);
			bOk.Name = "bOk";
			bOk.Size = new Size(86, 24);
			bOk.TabIndex = 2;
			bOk.Text = "OK";

			AcceptButton = bOk;
			CancelButton = bOk;
			ClientSize = new Size(324, 104);
			Controls.Add(lblProduct);
			Controls.Add(lblVersion);
			Controls.Add(bOk);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "About";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "О программе";
			ResumeLayout(false);
		}

		#endregion
	}
}
