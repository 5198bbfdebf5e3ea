/*
 * Writes a list of letters to a semicolon-separated file: a header line, then one row per letter,
 * while reporting progress. WriteToCSV opens the file, writes the header and hands each letter to
 * WriteLetter until a stop is requested. WriteCountragent supplies sender name, INN and KPP, and
 * WriteLetterInfo supplies subject, sending date and state. Every cell, including each header
 * cell, is followed by the separator.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using NORROTO;
using log4net;
using GALRIRIX.Common;

namespace ImportExport
{
	public class ExportLettersToCSV : LongProcess
	{
		//Пока разделитель захардкожен
		private const string CSVSplitter = ";";

		private const string DefaultResultFile = "Result.csv";

		private static ILog log = LogManager.GetLogger(typeof (ExportLettersToCSV));

		private ArrayList letters = new ArrayList();
		private string resultFile;

		//общее количество сообщений для выгрузки
		public int maxCount;
		//общее количество прочтенных сообщений
		public int read_count;
		//общее количество сохраненных сообщений
		public int add_count;

		/// <summary>
		/// The letters are copied into the object's own list. A null list leaves it empty with
		/// maxCount 0, so only the header is written.
		/// </summary>
		public ExportLettersToCSV(IList letters, string resultFile)
		{
			this.resultFile = resultFile;
			if (letters != null)
			{
				this.maxCount = letters.Count;
				this.letters.AddRange(letters);
			}
		}

		/// <summary>
		/// Every progress text built here is also written to the log before being wrapped for the
		/// progress callbacks.
		/// </summary>
		protected IMessageBuilder CreateStringMessage(string format, params object[] args)
		{
			string txt = string.Format(format, args);
			log.Error(txt);
			return new StringMessageBuilder(txt);
		}

		public override void Do()
		{
			try
			{
				ProcessProgress_Start(0, CreateStringMessage("Сохраняем список сообщений в {0}", resultFile));

				WriteToCSV();

				ProcessProgress_Finish(maxCount, read_count, CreateStringMessage("Сохранено {0} сообщений", add_count));
			}
			catch (Exception ex)
			{
				string mess = string.Format("Ошибка экспорта сообщений - {0}", ex.Message);
				log.Error(mess, ex);
				ProcessProgress_Error(maxCount, read_count, new StringMessageBuilder(mess));
				ProcessProgress_Finish(maxCount, read_count, CreateStringMessage("Сохранено {0} сообщений", add_count));
			}
		}

		private void WriteHeader(TextWriter writer)
		{
			writer.Write("Контрагент-отправитель"); writer.Write(CSVSplitter);
			writer.Write("ИНН"); writer.Write(CSVSplitter);
			writer.Write("КПП"); writer.Write(CSVSplitter);
			writer.Write("Сообщение"); writer.Write(CSVSplitter);
			writer.Write("Дата отправления"); writer.Write(CSVSplitter);
			writer.Write("Статус"); writer.WriteLine(CSVSplitter);
		}

		private void WriteToCSV()
		{
			// A null path falls back to Result.csv. An existing file is overwritten, not appended
			// to.
			resultFile = resultFile ?? DefaultResultFile;

			TextWriter txtWriter = new StreamWriter(resultFile, false, Encoding.Default);

			try
			{
				WriteHeader(txtWriter);

				foreach (ILetter letter in letters)
				{
					// read_count counts every letter reached, including ones that fail, and it
					// drives the progress calls. add_count counts only rows written without an
					// exception.
					read_count++;

					if (WriteLetter(txtWriter, letter))
						break;
				}
			}
			finally
			{
				txtWriter.Close();
			}
		}

		/// <summary>
		/// The two progress answers are or-ed, so a stop requested at the first call still lets the
		/// current row finish before WriteToCSV breaks. On an exception, only the last progress
		/// call decides whether to stop.
		/// </summary>
		private bool WriteLetter(TextWriter writer, ILetter letter)
		{
			bool doStop = false;

			try
			{
				doStop = ProcessProgress_DoStop(maxCount, read_count,
				                                CreateStringMessage("сохраняем сообщение {0}", letter.id_Message));

				WriteCountragent(writer, letter.From);

				WriteLetterInfo(writer, letter);

				writer.WriteLine();

				doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage("сообщение сохранено")) || doStop;
				add_count++;
			}
			catch (Exception ex)
			{
				ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage("Ошибка при сохранении сообщения: {0}", ex.Message));
				log.Error("", ex);
				doStop = ProcessProgress_DoStop(maxCount, read_count, CreateStringMessage("сообщение не сохранено"));
			}

			return doStop;
		}

		/// <summary>
		/// Writes name, INN and KPP; with no sender or client the three columns stay empty.
		/// </summary>
		private void WriteCountragent(TextWriter writer, IUser user)
		{
			// Both branches write exactly three separators: two from write plus the one after KPP,
			// or the two written here plus that one. This keeps the columns aligned with the
			// header.
			if (user != null && user.Client != null)
			{
				write(writer, user.Client.FullName); 
				write(writer, user.Client.INN);
				writer.Write(user.Client.KPP);
			}
			else
				writer.Write(CSVSplitter + CSVSplitter);

			writer.Write(CSVSplitter);
		}

		private void WriteLetterInfo(TextWriter writer, ILetter letter)
		{
			if (letter != null)
			{
				write(writer, letter.Subject);
				// The if governs only the date write. The separator after it is always written, so
				// a letter without a sending date gets an empty date cell.
				if (letter.DateOutcoming != null)
					writer.Write(letter.DateOutcoming.Value.ToString("dd.MM.yyyy HH:mm")); writer.Write(CSVSplitter);
				writer.Write(letter.ReadableState);
			}

			writer.Write(CSVSplitter);
		}


		private void write(TextWriter writer, string value)
		{
			writer.Write(value);
			writer.Write(CSVSplitter);
		}

		#region StringMessageBuilder

		private class StringMessageBuilder : IMessageBuilder
		{
			private string m_Mess;

			public StringMessageBuilder(string mess)
			{
				m_Mess = mess;
			}

			#region Implementation of IMessageBuilder

			public string MessageText
			{
				get { return m_Mess; }
			}

			#endregion
		}

		#endregion
	}
}
