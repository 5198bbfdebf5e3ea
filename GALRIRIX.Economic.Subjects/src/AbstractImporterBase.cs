/*
 * Forms the base for importers that add subjects to an IHome one transaction at a time and gather
 * duplicate conflicts as they go. Subclasses call SafeRegisterConflict or
 * SafeUpdateMergeBasedOnNewConflict when a commit throws DuplicatedSubjectException. Both methods
 * act only when the new and old subjects are both legal persons or both not. Start and finish
 * builders supply the progress text, and CreateStartMessage is virtual so that source-specific
 * importers can name their source.
 */
using System;
using NORROTO;

using System.Collections;

using GALRIRIX.Common;

using GALRIRIX.BLL;
using GALRIRIX.Economic.Subjects.Smart;

using GALRIRIX.Economic.Subjects.Merger;

namespace GALRIRIX.Economic.Subjects
{
	public abstract class AbstractImporterBase : LongProcess
	{
		public IHome m_Home;

		/// <summary>
		/// Filled with Conflict entries by SafeRegisterConflict; setting it to null turns
		/// registration off.
		/// </summary>
		public ArrayList m_Conflicts;
		/// <summary>
		/// Read by ImporterFromCSV, which writes a time stamp, the line number and the file name
		/// into each new subject's note while this is true.
		/// </summary>
		public bool WriteImportSourceToNote = true;
		public string m_UseBlocker = String.Empty;

		public AbstractImporterBase(IHome home)
		{
			m_Conflicts = new ArrayList();
			m_Home = home;
		}

		protected void SafeRegisterConflict(DuplicatedSubjectException de)
		{
			if(m_Conflicts != null)
			{
				// IsAssignableFrom tests each subject's reported Type, so any implementer of
				// ILegalPerson counts as a legal person.
				var lptype = typeof(ILegalPerson);
				var type1 = de.m_NewSubject.Type;
				var type2 = de.m_OldSubject.Type;
				var lptype_is_base1 = lptype.IsAssignableFrom(type1);
				var lptype_is_base2 = lptype.IsAssignableFrom(type2);

				if(lptype_is_base1 && lptype_is_base2 || !lptype_is_base1 && !lptype_is_base2)
				{
					// О конфликтах, в которых один объект - юр.лицо,
					//  а другой - нет, сообщать не надо, типы разные,
					//   должны быть загружены, причём с одного основания
					m_Conflicts.Add( new Conflict(de.m_OldSubject, de.m_NewSubject) );
				}
			}
		}
		
		protected void SafeUpdateMergeBasedOnNewConflict(ITransaction t,
			DuplicatedSubjectException de, Conflict.IResolver resolver)
		{
			var lptype = typeof(ILegalPerson);
			var type1 = de.m_NewSubject.Type;
			var type2 = de.m_OldSubject.Type;
			var lptype_is_base1 = lptype.IsAssignableFrom(type1);
			var lptype_is_base2 = lptype.IsAssignableFrom(type2);

			if(lptype_is_base1 && lptype_is_base2 || !lptype_is_base1 && !lptype_is_base2)
			{
				// The merge is left to the resolver inside transaction t; mixed pairs are skipped
				// by the same rule as registration.
				resolver.ResolveMerge(t, de.m_OldSubject, de.m_NewSubject);
			}
		}

		public abstract override void Do();

		class StartMessageBuilder : IMessageBuilder
		{
			private long m_Length;
			public StartMessageBuilder(long length)
			{
				m_Length = length;
			}
			public string MessageText
			{
				get	{return String.Format("Начинается чтение ({0} байт).", m_Length);}
			}
		}
		class FinishMessageBuilder : IMessageBuilder
		{
			private int m_ReadCount;
			private int m_AddCount;
			public FinishMessageBuilder(int read_count, int add_count)
			{
				m_ReadCount = read_count;
				m_AddCount = add_count;
			}
			public string MessageText
			{
				get	{return String.Format("Прочитано {0} {1}, {2} добавлено, чтение закончено.", m_ReadCount, Russian_numeral.objects.numeral(m_ReadCount), m_AddCount);}
			}
		}
		
		protected virtual IMessageBuilder CreateStartMessage(long length)
		{
			return new StartMessageBuilder(length);
		}
		

		/// <summary>
		/// The read count can exceed the added count, because a record rejected as a duplicate is
		/// counted as read but not as added.
		/// </summary>
		protected IMessageBuilder CreateFinishMessage(int read_count, int add_count)
		{
			return new FinishMessageBuilder(read_count, add_count);
		}
	}
}
