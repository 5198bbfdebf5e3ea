using System;

namespace GALRIRIX.Common
{
	/// <summary>
	/// длительный процесс
	/// </summary>
	public interface ILongProcess
	{
		/// <summary>
		/// Runs the whole process synchronously.
		/// </summary>
		void Do();
	}

	/// <summary>
	/// построитель текста сообщения
	/// </summary>
	public interface IMessageBuilder
	{
		string MessageText { get; }
	}

	/// <summary>
	/// источник текущего времени
	/// </summary>
	public interface ITimeProvider
	{
		/// <summary>
		/// Current time source; lets callers replace the system clock, for example in tests.
		/// </summary>
		DateTime Now { get; }
	}

	/// <summary>
	/// объект с проверкой введенных данных
	/// </summary>
	public interface IValidateable
	{
		/// <summary>
		/// The handler is attached to the controls before ValidateControls is called.
		/// </summary>
		void InitializeValidation(EventHandler handler);
		void ValidateControls(ValidationContext context);
	}

	/// <summary>
	/// обертка для объектов
	/// </summary>
	public interface IWrapper
	{
		/// <summary>
		/// Returns a wrapper object around o.
		/// </summary>
		object Wrap(object o);
	}

	/// <summary>
	/// делегат для отображения хода процесса
	/// </summary>
	public delegate void ProgressHandler(ProgressStopPauseEventArgs e);
}
