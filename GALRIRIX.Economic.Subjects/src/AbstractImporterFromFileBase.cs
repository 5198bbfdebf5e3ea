/*
 * Adds a source file name to the importer base, so that the start message reports which file is
 * read and its size in bytes. The path is shown in full or cut to the file name, depending on
 * WriteAbsolutePathForFile.
 */
using System;
using System.IO;

using GALRIRIX.Common;

namespace GALRIRIX.Economic.Subjects
{
	public abstract class AbstractImporterFromFileBase : AbstractImporterBase
	{
		protected string m_FileName;
		public bool WriteAbsolutePathForFile = true;

		public AbstractImporterFromFileBase(IHome home, string fname) : base(home)
		{
			m_FileName = fname;
		}

		public AbstractImporterFromFileBase(IHome home, string fname, bool WriteAbsolutePathForFile) : base(home)
		{
			m_FileName = fname;
			this.WriteAbsolutePathForFile = WriteAbsolutePathForFile;
		}
		public abstract override void Do();

		class StartMessageBuilder : IMessageBuilder
		{
			private long m_Length;
			private string m_FileName;
			private bool m_WriteAbsolutePathForFile;

			public StartMessageBuilder(long length, string fname, bool WriteAbsolutePathForFile)
			{
				m_Length = length;
				m_FileName = fname;
				m_WriteAbsolutePathForFile = WriteAbsolutePathForFile;
			}
			
			public string MessageText
			{
				get
				{
					// With the switch off, e.g. D:\in\list.csv prints as list.csv.
					var print_filename = m_WriteAbsolutePathForFile ? m_FileName : Path.GetFileName(m_FileName);
					return String.Format("Начинается чтение ({0} байт) из файла\r\n \"{1}\"", m_Length, print_filename);
				}
			}
		}

		/// <summary>
		/// length is the byte count the caller passes; it is combined with the stored file name and
		/// path setting.
		/// </summary>
		protected override IMessageBuilder CreateStartMessage(long length)
		{
			return new StartMessageBuilder(length, m_FileName, WriteAbsolutePathForFile);
		}
	}
}
