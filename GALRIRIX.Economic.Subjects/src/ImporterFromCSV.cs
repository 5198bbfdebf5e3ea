/*
 * Imports legal persons from a semicolon-separated file whose first line is a header. Each
 * remaining line with three or four fields becomes a new legal person in its own transaction; any
 * other field count raises a warning. CommitAddSubject_DoStop commits and reports progress or the
 * transaction's warnings, or reports a duplicate, registers it and rolls back. Whenever a helper
 * returns true, Do returns at once. Progress is measured in bytes through file_length and
 * file_pos.
 */
using System;

using System.IO;
using System.Text;

using System.Collections;

using GALRIRIX.Common;

using GALRIRIX.BLL;
using GALRIRIX.Economic.Subjects.Smart;

namespace GALRIRIX.Economic.Subjects
{
	public class ImporterFromCSV : AbstractImporterFromFileBase
	{
		static char[] csv_splitters = {';'};
		/// <summary>
		/// Set in Do before any line is handled, and passed as the progress total by every message
		/// call.
		/// </summary>
		private long file_length;
		private long file_pos;

		public ImporterFromCSV(IHome home, string fname) : base(home, fname)
		{
		}

		public ImporterFromCSV(IHome home, string fname, bool WriteAbsolutePathForFile) : base(home, fname, WriteAbsolutePathForFile)
		{
		}

		public override void Do()
		{
            StreamReader the_csv_reader = new StreamReader(m_FileName, Encoding.Default);
            Stream the_stream = the_csv_reader.BaseStream;
            this.file_length = the_stream.Length;

			try
			{
				ProcessProgress_Start(file_length, CreateStartMessage(file_length));

				string line;
				// The first line is the header and is discarded; an empty file ends after the
				// start message, with no finish message.
				if((line = the_csv_reader.ReadLine()) != null)
				{
					var line_num = 2;
					var read_count = 0;
					var add_count = 0;

					while((line = the_csv_reader.ReadLine()) != null)
					{
						// BaseStream.Position includes what the reader has buffered, so it
						// advances in buffer-sized steps rather than line by line.
						this.file_pos = the_stream.Position;

						if(ProcessLine_DoStop(line, line_num, ref read_count, ref add_count))
							return;

						line_num++;
					}

					ProcessProgress_Finish(this.file_length, this.file_length, CreateFinishMessage(read_count, add_count));
				}
			}
			finally
			{
				the_csv_reader.Close();
			}
		}

		private bool ProcessLine_DoStop(string line, int line_num, ref int read_count, ref int add_count)
		{
			// Краткое наименование;Индекс;Адрес
			var values = line.Split(csv_splitters);
			// Example: name;zip;line gives three fields, and a fourth field is taken as the email;
			// a line with two fields only warns, and stops the import if the warning call asks to.
			if(values.Length != 3 && values.Length != 4)
			{
				string msg = String.Format("неправильный формат в строке {0}!", line_num);
				if(base.ProcessWarning_DoStop(this.file_length, this.file_pos, new StringMessageBuilder(msg)))
					return true; // прервать импортирование
			}
			else
			{
				var lTr = m_Home.StartTransaction();
				var lp = m_Home.AddLegalPerson(lTr);

				var short_name = PrepName(values[0]);

				lp.ShortName = short_name;
				lp.Name = short_name;

				var fa = lp as IFullAddressed;
				// Subjects that implement IFullAddressed keep the zip and address line in their
				// legal address; other subjects keep them in the plain address.
				var a = fa == null ? lp.Address : fa.LegalAddress;

				a.ZipCode = values[1];
				a.AddressLine = values[2];

                if (values.Length == 4)
                {
                    lp.Email = values[3];
                }

				var print_filename = this.WriteAbsolutePathForFile ? m_FileName : Path.GetFileName(m_FileName);
				if(this.WriteImportSourceToNote)
				{
					lp.Note =
						String.Format("{0} Импортировано из {1} строки файла\r\n \"{2}\"", m_Home.TimeProvider.Now, line_num, print_filename);
				}

				// Counted before the commit, so a line rejected as a duplicate still counts as
				// read.
				read_count++;

				if(this.CommitAddSubject_DoStop(lp, lTr, line_num, ref add_count))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Commits t. On success, add_count grows and a progress notice is sent, or a warning
		/// listing the transaction's Warnings when they are non-null. A DuplicatedSubjectException
		/// is reported, handed to SafeRegisterConflict and rolled back.
		/// </summary>
		private bool CommitAddSubject_DoStop(ISubject em, ITransaction t, int line_num, ref int add_count)
		{
			try
			{
				t.Commit();
				add_count++;

				IEnumerable w;
				if((w = t.Warnings) == null)
				{
					if(base.ProcessProgress_DoStop(this.file_length, this.file_pos, CreateInfoMessage(em, line_num)))
						return true;
				}
				else
				{
					if(base.ProcessWarning_DoStop(this.file_length, this.file_pos, CreateTransactionWarningsMessage(em, line_num, w)))
						return true;
				}
			}
			catch(DuplicatedSubjectException de)
			{
				// The warning is sent first; a stop request is honoured only after the conflict is
				// registered and the transaction is undone.
				var stop = base.ProcessWarning_DoStop(this.file_length, this.file_pos, CreateAlreadyExistsMessage(de.m_NewSubject, line_num));
				this.SafeRegisterConflict(de);
				t.Rollback();

				if(stop)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Strips one pair of enclosing quotes and turns doubled quotes into single ones: "A ""B"""
		/// becomes A "B".
		/// </summary>
		private string PrepName(string line)
		{
			if(line.StartsWith("\"") && line.EndsWith("\""))
			{
				line = line.Remove(0, 1);
				line = line.Remove(line.Length - 1, 1);
			}
			line = line.Replace("\"\"", "\"");
			return line;
		}
		
		// помощники для формирования сообщений
		
		class InfoMessageBuilder : IMessageBuilder
		{
			protected ISubject m_Subject;
			protected int line_number;

			public InfoMessageBuilder(ISubject em, int line_num)
			{
				m_Subject = em;
				line_number = line_num;
			}

			public virtual string MessageText
			{
				get	{return String.Format("{0}-я строка : <{1}>", line_number, SubjectUtil.NameForList(m_Subject));}
			}
		}

		class TransactionWarningsMessageBuilder : InfoMessageBuilder
		{
			IEnumerable m_Warnings;

			public TransactionWarningsMessageBuilder(ISubject em, int line_num, IEnumerable warnings) : base(em, line_num)
			{
				m_Warnings = warnings;
			}

			public override string MessageText
			{
				get
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendFormat("При добавлении объекта, прочитанного из {0}-й строки <{1}>", line_number, SubjectUtil.NameForList(m_Subject));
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
			public AlreadyExistsMessageBuilder(ISubject em, int line_num) : base(em, line_num)
			{
			}
			
			public override string MessageText
			{
				get
				{
					var nambuf = SubjectUtil.NameForList(m_Subject);
					return String.Format("объект из {0}-й строки уже есть в базе (<{1}>)", line_number, nambuf);
				}
			}
		}

		private IMessageBuilder CreateInfoMessage(ISubject em, int line_num)
		{
			return new InfoMessageBuilder(em, line_num);
		}

		private IMessageBuilder CreateTransactionWarningsMessage(ISubject em, int line_num, IEnumerable warnings)
		{
			return new TransactionWarningsMessageBuilder(em, line_num, warnings);
		}

		private IMessageBuilder CreateAlreadyExistsMessage(ISubject em, int line_num)
		{
			return new AlreadyExistsMessageBuilder(em, line_num);
		}
	}
}
