/*
 * Shows who blocked the subject on a read-only panel. It holds a fixed warning label and a
 * non-editable text box that DataLoad fills from IBlocked.Blocker.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Вкладка "Блокировка": кем заблокирован субъект (только просмотр)
	/// </summary>
	public class Blocker : System.Windows.Forms.UserControl
	{
		private Label lBlocker;
		private TextBox txtBlocker;

		public Blocker()
		{
			lBlocker = new Label();
			lBlocker.Location = new Point(8, 8);
			lBlocker.Size = new Size(360, 32);
			lBlocker.Text = "Контрагент заблокирован, общие данные и адреса изменять нельзя. Блокировка:";
			txtBlocker = new TextBox();
			// Anchored to the right as well, so the box widens when the control is resized.
			txtBlocker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtBlocker.Location = new Point(8, 44);
			txtBlocker.Size = new Size(360, 20);
			txtBlocker.ReadOnly = true;
			Controls.Add(lBlocker);
			Controls.Add(txtBlocker);
			Size = new Size(376, 72);
		}

		public void DataLoad(IBlocked blocked)
		{
			// Replaces the text on each call rather than appending to it.
			txtBlocker.Text = blocked.Blocker;
		}
	}
}
