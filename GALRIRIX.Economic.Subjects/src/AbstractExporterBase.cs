/*
 * Forms the base for exporters that walk a set of subjects and report progress through
 * LongProcess. It holds the subjects and a separate expected count, so that progress totals can be
 * given before enumeration starts. It also supplies the message builders that subclasses pass to
 * the progress calls in their Do.
 */
using System;
using NORROTO;

using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects
{
	public abstract class AbstractExporterBase : LongProcess
	{
		protected System.Collections.IEnumerable m_Subjects;
		protected int m_Count;

		/// <summary>
		/// The count is taken as given, since a plain sequence cannot report its length without
		/// being walked. It serves as the progress total and appears in the start message.
		/// </summary>
		public AbstractExporterBase(System.Collections.IEnumerable Subjects, int Count)
		{
			m_Subjects = Subjects;
			m_Count = Count;
		}

		public AbstractExporterBase(System.Collections.IList Subjects)
		{
			m_Subjects = Subjects;
			m_Count = Subjects.Count;
		}

		public AbstractExporterBase(IHome home)
		{
			System.Collections.IList list = home.Subjects;
			m_Subjects = list;
			m_Count = list.Count;
		}

		public abstract override void Do();

		// помощники для формирования сообщений

		class InfoMessageBuilder : IMessageBuilder
		{
			ISubject m_Subject;
			int m_Number;
			
			public InfoMessageBuilder(ISubject em, int num)
			{
				m_Subject = em;
				m_Number = num;
			}

			/// <summary>
			/// The text is formatted each time MessageText is read, not when the builder is made,
			/// e.g. "3 : &lt;name&gt;" from the running number and SubjectUtil.NameForList.
			/// </summary>
			public string MessageText
			{
				get	{return String.Format("{0} : <{1}>", m_Number, SubjectUtil.NameForList(m_Subject));}
			}
		}

		class FinishMessageBuilder : IMessageBuilder
		{
			public string MessageText
			{
				get	{return "Экспортировано всё";}
			}
		}
		
		class StartMessageBuilder : IMessageBuilder
		{
			private int m_Count;
			public StartMessageBuilder(int count)
			{
				m_Count = count;
			}
			public string MessageText
			{
				get	{return String.Format("Начинаю экспорт ({0} {1})", m_Count, Russian_numeral.objects.numeral(m_Count));}
			}
		}

		protected IMessageBuilder CreateInfoMessage(ISubject em, int num)
		{
			return new InfoMessageBuilder(em, num);
		}


		protected IMessageBuilder CreateFinishMessage()
		{
			return new FinishMessageBuilder();
		}

		/// <summary>
		/// Virtual so that file exporters can add the file name; the count is read from m_Count
		/// when the builder is created.
		/// </summary>
		protected virtual IMessageBuilder CreateStartMessage()
		{
			return new StartMessageBuilder(m_Count);
		}
	}
}
