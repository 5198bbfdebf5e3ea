using System;

namespace NORROTO.Kernel
{
	/// <summary>
	/// All set filters narrow the log query together. EarlierThan and LaterThan are inclusive
	/// bounds, so giving both selects the records from LaterThan to EarlierThan, ends included. A
	/// null bound leaves that end open. RecordTypes lists the accepted record types, and
	/// ElapsedMillisecondsMoreThan keeps only records whose elapsed time is at least that value.
	/// </summary>
	public interface ILogQueryConditions : IListQueryConditions
	{
		/// <summary>
		/// Дата и время создания записи должны быть приедшими или равными
		/// дате и времени, заданными в данной записи.
		/// </summary>
		DateTime? EarlierThan { get; set; }
		/// <summary>
		/// Дата и время создании записи должны быть позже или равными
		/// дате и времени, заданными в данной записи.
		/// </summary>
		DateTime? LaterThan { get; set; }
		/// <summary>
		/// Тип записи в журнале.
		/// </summary>
		string[] RecordTypes { get; set; }
		/// <summary>
		/// Запрос, полученный из шаблона запроса на описание.
		/// </summary>
		string QueryForDescription { get; set; }
		/// <summary>
		/// Идентификатор записи в журнале.
		/// </summary>
		string id_Record { get; set; }
		/// <summary>
		/// Идентификатор клиента, которым запрашивается список записей в журнале.
		/// </summary>
		string id_Actor { get; set; }
		/// <summary>
		/// Идентификатор объекта, в котором регистрируются записи в журнале.
		/// </summary>
		string id_Object { get; set; }
		/// <summary>
		/// Время выполнения процедур, записи о которых поставлены в журнал - не меньше заданного.
		/// </summary>
		int ElapsedMillisecondsMoreThan { get; set; }
	}
}
