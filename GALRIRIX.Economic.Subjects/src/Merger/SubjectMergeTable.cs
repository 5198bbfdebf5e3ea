/*
 * Wraps an old, new and merged counterparty in ObjectValues, using the same field list as
 * Conflict, and exposes the merged object typed as ISubject.
 */
using System.Windows.Forms;

using GALRIRIX.Merger;

using GALRIRIX.Economic.Subjects;
using GALRIRIX.Economic.Subjects.Mock;

namespace GALRIRIX.Economic.Subjects.Merger
{
	public class SubjectMergeTable : ObjectValues
	{
		public SubjectMergeTable(ISubject Old, ISubject New, ISubject Merged)
			:
			base(Old, New, Merged, SubjectsSpecifiers.GetSpecifiers(Old))
		{
		}

		public ISubject MergedResult
		{
			get
			{
				return (ISubject)m_Merged;
			}
		}
	}
}
