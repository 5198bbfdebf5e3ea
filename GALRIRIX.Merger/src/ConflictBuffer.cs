/*
 * Wraps a Conflict, sharing its Old, New and Merged objects and copying its Decision, and gives
 * each field a BufferedFieldSpecifier over the Merged object. SaveData copies Decision back and
 * calls SaveData on every buffered specifier.
 */
namespace GALRIRIX.Merger
{
	public class ConflictBuffer : Conflict
	{
		private Conflict m_OriginalConflict;

		public ConflictBuffer( Conflict c) : base (c.Old, c.New, c.Merged)
		{
			m_OriginalConflict = c;
			Decision = m_OriginalConflict.Decision;
			BufferedFieldSpecifier bufferedFieldSpecifier;

			foreach (FieldValues fieldValues in m_OriginalConflict.Fields)
			{
				bufferedFieldSpecifier = new BufferedFieldSpecifier(fieldValues.FieldSpecificator, Merged);
				m_Fields.Add(new FieldValues(this, bufferedFieldSpecifier));
			}
		}

		public void SaveData()
		{
			m_OriginalConflict.Decision = Decision;
			BufferedFieldSpecifier bufferedFieldSpecifier;
			foreach (FieldValues fieldValues in Fields)
			{
				bufferedFieldSpecifier = (BufferedFieldSpecifier)fieldValues.FieldSpecificator;
				bufferedFieldSpecifier.SaveData();
			}
		}
	}
}
