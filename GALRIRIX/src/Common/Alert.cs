using System;
using System.Windows.Forms;
using GALRIRIX.Common.Forms;
using log4net;

namespace GALRIRIX.Common
{
	/// <summary>
	/// Сообщения пользователю: ошибка, предупреждение, информация, вопрос Да/Нет и окно исключения.
	/// </summary>
	public sealed class Alert
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(Alert));

		private Alert() {}

		/// <summary>
		/// Сообщение об ошибке с текстом исключения; исключение пишется в журнал.
		/// </summary>
		public static void Error(IWin32Window owner, string message, Exception ex)
		{
			log.Error(message, ex);
			string text = ex == null ? message : message + "\r\n\r\n" + ex.Message;
			MessageBox.Show(owner, text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void Warning(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void Info(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Вопрос с кнопками Да/Нет; true, если выбрано "Да".
		/// </summary>
		public static bool YesNo(IWin32Window owner, string message)
		{
			return MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		/// <summary>
		/// Окно исключения FormError (сообщение, подробности, снимок экрана по Ctrl+Z).
		/// </summary>
		public static void ShowErrorBox(Exception ex)
		{
			ShowErrorBox(null, ex);
		}

		public static void ShowErrorBox(IWin32Window owner, Exception ex)
		{
			using (FormError form = new FormError(ex))
			{
				form.ShowDialog(owner);
			}
		}
	}
}
