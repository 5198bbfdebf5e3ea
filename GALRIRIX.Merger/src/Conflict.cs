/*
 * Records one import conflict: the old, new and merged objects with their field wrappers, plus the
 * decision taken for it. The decision starts as Conflicted. Ignore and AddNew only change the
 * decision. The two merge methods set Merge and then fill each field of the merged object through
 * the per-field default merge, taking the new or the old value where both sides are filled and
 * differ. The static s-methods match the Resolve delegate, so one action can be handed around and
 * applied to many conflicts.
 */
namespace GALRIRIX.Merger
{
	/// <summary>
	/// Cтруктура для описания конфликта.
	/// </summary>
	public class Conflict : ObjectValues
	{
		public delegate void Resolve(Conflict c);
		public Conflict(object aOld, object aNew, object aMerged, IFieldSpecifier[] aFieldSpecifiers) : base(aOld, aNew, aMerged, aFieldSpecifiers) {}
		/// <summary>
		/// The base copy constructor rebuilds the field wrappers bound to the copy, and the
		/// decision is carried over.
		/// </summary>
		public Conflict(Conflict c) : base((ObjectValues)c) { Decision = c.Decision; }

		public Conflict(object Old, object New, object Merged) : base(Old, New, Merged) {}

		/// <summary>
		/// Решение.
		/// </summary>
		public ConflictDecision Decision = ConflictDecision.Conflicted;

		static public void		sIgnore(Conflict c)						{ c.Ignore(); }
		static public void		sAddNew(Conflict c)						{ c.AddNew(); }
		static public void		sMergeBasedOnNew(Conflict c)			{ c.MergeBasedOnNew(); }
		static public void		sMergeBasedOnOld(Conflict c)			{ c.MergeBasedOnOld(); }

		public virtual void		Ignore()								{ Decision = ConflictDecision.Ignore; } // Пропустить
		public virtual void		AddNew()								{ Decision = ConflictDecision.Add; } // Добавить
		public virtual void		MergeBasedOnNew()						{ Decision = ConflictDecision.Merge; DefaultMergeWithNewObj(); } // Изменить значение на
		public virtual void		MergeBasedOnOld()						{ Decision = ConflictDecision.Merge; DefaultMergeWithOldObj(); } // Изменить из базы значение

		/// <summary>
		///		Имя старого объекта
		/// </summary>
		public virtual string OldObjectName	{ get { return NameForList(m_Old); } }
		/// <summary>
		///		Имя объединённого объекта
		/// </summary>
		public virtual string MergedObjectName
		{
			get
			{
				// Only a decision that writes something (Add, Merge, or any value other than
				// Equal, Conflicted and Ignore) shows the merged object's name; the rest show the
				// not-imported caption.
				if (Decision != ConflictDecision.Equal && Decision != ConflictDecision.Conflicted && Decision != ConflictDecision.Ignore)
					return NameForList(m_Merged);
				else
					return "Не импортируется";
			}
		}

		public string DecisionText
		{
			get
			{
				switch (Decision)
				{
					case ConflictDecision.Add		: return "Добавить";
					case ConflictDecision.Ignore	: return "Игнорировать";
					case ConflictDecision.Merge		: return "Объединить";
					case ConflictDecision.Conflicted: return "Конфликт";
					default							: return "Идентичны";
				}
			}
		}
	}
}
