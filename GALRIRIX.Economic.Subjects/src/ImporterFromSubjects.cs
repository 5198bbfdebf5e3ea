/*
 * Copies subjects from another source into an IHome. Each item becomes a new legal or natural
 * person, filled by LegalPersonUtil or NaturalPersonUtil and committed in its own transaction.
 * CommitAddSubject_DoStop handles the commit, the progress or warning messages, and duplicates,
 * which are rolled back and passed to SafeRegisterConflict. Progress is counted in items against
 * m_Count, using a zero-based index that the messages show one-based. A helper returning true ends
 * Do at once, without a finish message.
 */
using System;
using NORROTO;
using System.Text;

using System.Collections;

using GALRIRIX.Common;

using GALRIRIX.BLL;
using GALRIRIX.Economic.Subjects.Smart;

namespace GALRIRIX.Economic.Subjects
{
	public class ImporterFromSubjects : AbstractImporterBase
	{
		private IEnumerable m_ImportSource;
		/// <summary>
		/// Progress total; with the IEnumerable constructor it is taken on trust from the caller.
		/// </summary>
		private int m_Count;

		public ImporterFromSubjects(IHome home, IEnumerable source, int count) : base(home)
		{
			this.m_ImportSource = source;
			this.m_Count = count;
		}

		public ImporterFromSubjects(IHome home, IList list)
            : base(home)
		{
			this.m_ImportSource = list;
			this.m_Count = list.Count;
		}

		public ImporterFromSubjects(IHome home, IHome home_src) : base(home)
		{
			var list = home_src.Subjects;
			this.m_ImportSource = list;
			this.m_Count = list.Count;
		}

		public override void Do()
		{
			ProcessProgress_Start(m_Count, CreateStartMessage(m_Count));

			int read_counter = 0;
			int add_counter = 0;
			
			var i = 0;
			// The foreach casts each item to ISubject, so an item of any other type throws
			// InvalidCastException.
			foreach(ISubject em in m_ImportSource)
			{
				ISubject added = null;
				ITransaction t = null;

				// Any subject whose Type is not assignable to ILegalPerson is treated as an
				// INaturalPerson and cast to it.
				if(typeof(ILegalPerson).IsAssignableFrom(em.Type))
				{
					var old_subj = (ILegalPerson) em;
					t = m_Home.StartTransaction();
					var added_lp = m_Home.AddLegalPerson(t);

					// сдампить все переменные
					LegalPersonUtil.CopyFromTo(old_subj, added_lp);

					added = added_lp;

					read_counter++;
				}
				else
				{
					var old_subj = (INaturalPerson) em;
					t = m_Home.StartTransaction();
					var added_lp = m_Home.AddNaturalPerson(t);

					// сдампить все переменные
					NaturalPersonUtil.CopyFromTo(old_subj, added_lp);

					added = added_lp;

					read_counter++;
				}

				// i is zero-based: the first item reports progress position 0 and is shown as 1 in
				// the message text.
				if(added != null && this.CommitAddSubject_DoStop(added, t, i, ref add_counter))
					return;

				i++;
			}
			
			// Reached only when no helper asked to stop; the position passed equals the total.
			ProcessProgress_Finish(m_Count, m_Count, CreateFinishMessage(read_counter, add_counter));
		}

		/// <summary>
		/// Follows the same commit steps as the CSV importer but reports against m_Count and the
		/// item index; here the rollback comes before the conflict is registered.
		/// </summary>
		private bool CommitAddSubject_DoStop(ISubject em, ITransaction t, int i, ref int add_count)
		{
			try
			{
				t.Commit();
				add_count++;

				IEnumerable w;
				if((w = t.Warnings) == null)
				{
					if(ProcessProgress_DoStop(m_Count, i, CreateInfoMessage(em, i)))
						return true;
				}
				else
				{
					if(ProcessWarning_DoStop(m_Count, i, CreateTransactionWarningsMessage(em, i, w)))
						return true;
				}
			}
			catch(DuplicatedSubjectException de)
			{
				var stop = ProcessWarning_DoStop(m_Count, i, CreateAlreadyExistsMessage(de.m_NewSubject, i));
				t.Rollback();
				this.SafeRegisterConflict(de);

				if(stop)
					return true;
			}

			return false;
		}

		class StartMessageBuilder : IMessageBuilder
		{
			private long m_Length;
			public StartMessageBuilder(long length)
			{
				m_Length = length;
			}
			public string MessageText
			{
				// The long count is cast to int for Russian_numeral.objects.numeral.
				get	{return String.Format("Начинается запись ({0} {1}).", m_Length, Russian_numeral.objects.numeral((int)m_Length));}
			}
		}

		protected override IMessageBuilder CreateStartMessage(long length)
		{
			return new StartMessageBuilder(length);
		}

		// помощники для формирования сообщений

		class InfoMessageBuilder : IMessageBuilder
		{
			protected ISubject m_Subject;
			protected int i;

			public InfoMessageBuilder(ISubject em, int i)
			{
				m_Subject = em;
				this.i = i;
			}

			public virtual string MessageText
			{
				get
				{
					// i + 1 turns the zero-based index into a one-based position, e.g. index 0 is
					// shown as 1.
					return String.Format("{0}-й элемент : <{1}>", i + 1, SubjectUtil.NameForList(m_Subject));
				}
			}
		}

		class TransactionWarningsMessageBuilder : InfoMessageBuilder
		{
			IEnumerable m_Warnings;

			public TransactionWarningsMessageBuilder(ISubject em, int i, IEnumerable warnings) : base(em, i)
			{
				m_Warnings = warnings;
			}

			public override string MessageText
			{
				get
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat("При добавлении {0}-го объекта <{1}>", i + 1, SubjectUtil.NameForList(m_Subject));
					foreach(string w in m_Warnings)
					{
						sb.Append("\r\n");
						sb.Append("  ");
						sb.Append(w);
					}
					return sb.ToString();
				}
			}
		}

		class AlreadyExistsMessageBuilder : InfoMessageBuilder
		{
			public AlreadyExistsMessageBuilder(ISubject em, int i) : base(em, i)
			{
			}
			
			public override string MessageText
			{
				get
				{
					var nambuf = SubjectUtil.NameForList(m_Subject);
					return String.Format("{0}-й объект уже есть в базе (<{1}>)", i + 1, nambuf);
				}
			}
		}

		private IMessageBuilder CreateInfoMessage(ISubject em, int i)
		{
			return new InfoMessageBuilder(em, i);
		}

		private IMessageBuilder CreateTransactionWarningsMessage(ISubject em, int i, IEnumerable warnings)
		{
			return new TransactionWarningsMessageBuilder(em, i, warnings);
		}

		private IMessageBuilder CreateAlreadyExistsMessage(ISubject em, int i)
		{
			return new AlreadyExistsMessageBuilder(em, i);
		}
	}
}
