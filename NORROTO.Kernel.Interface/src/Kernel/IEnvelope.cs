using System;

namespace NORROTO.Kernel
{
	/// <summary>
	/// Представляет недоставленное в данный момент сообщение
	/// </summary>
	public interface IEnvelope : IRegisteredMessage
	{
		/// <summary>
		/// Тема отправленного сообщения
		/// </summary>
		string Subject { get; set; }

		/// <summary>
		/// Время модификации сообщения (после редактирования)
		/// </summary>
		DateTime DateLastEdit { get; set; }
	}
}
