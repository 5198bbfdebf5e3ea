using System.Windows.Forms;

using System.ComponentModel;

namespace NORROTO
{
	/// <summary>
	/// форма окна программы
	/// </summary>
	[DesignerCategory("Default")]
	public abstract class SplashForm : Form
	{
		#region Methods
		/// <summary>
		/// Устанавливает заданное сообщение индикатору хода выполнения формы
		/// </summary>
		/// <param name="text">Текст сообщения</param>
		public abstract void SetProgress(string text);
		/// <summary>
		/// Закрывает форму
		/// </summary>
		public abstract void CloseForm();
		/// <summary>
		/// заполняет полосу прогресса
		/// </summary>
		public abstract void ProgressBar();
		#endregion
	}
}
