/*
 * Reads subjects from an XML reader and stores each one through the home, reporting progress,
 * warnings and duplicates as it goes. Do walks the elements, and ReadXmlReaderNode_ShouldStop
 * records each element's line and position. LegalPerson and NaturalPerson elements go to a handler
 * that opens a transaction, adds and fills the subject, stamps its note and blocker, and commits
 * through CommitAddSubject_DoStop. A duplicate found on commit goes to a replaceable handler that
 * either registers a conflict and rolls back, or merges and commits. Each reporting call returns
 * true to ask for a stop, and that flag travels back up to Do.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Text;
using GALRIRIX.BLL;
using GALRIRIX.Common;
using GALRIRIX.Economic.Subjects;
using GALRIRIX.Economic.Subjects.Smart;

namespace GALRIRIX.Economic.Subjects
{
    public abstract class ImportFromXMLBase : AbstractImporterFromFileBase
    {
        /// <summary>
        /// Total work units for progress: bytes of the file or lines of the string, set by the
        /// subclass before Do runs.
        /// </summary>
        protected long process_length;
        /// <summary>
        /// Current progress in the same units as process_length, updated after each element in Do.
        /// </summary>
        protected long process_pos;
        /// <summary>
        /// Line and position of the element being imported, set in ReadXmlReaderNode_ShouldStop and
        /// read by the message builders, FixNote and the duplicate handlers.
        /// </summary>
        protected int line_num = 0;
        protected int line_pos = 0;

        public abstract override void Do();

        public ImportFromXMLBase(IHome home, String fname)
            : base(home, fname)
        {
        }

        public ImportFromXMLBase(IHome home, String fname, bool WriteAbsolutePathForFile)
            : base(home, fname, WriteAbsolutePathForFile)
        {
        }

        #region MessageBuiders

        /// <summary>
        /// Builds the per-subject progress message from the element position and the subject's list
        /// name. The text is built each time MessageText is read, so it reflects the subject's
        /// state at that moment.
        /// </summary>
        public class InfoMessageBuilder : GALRIRIX.Common.IMessageBuilder
        {
            protected ISubject m_Subject;
            protected int line_number = 0;
            protected int line_position = 0;

            public InfoMessageBuilder(ISubject em, int line_num, int line_pos)
            {
                m_Subject = em;
                line_number = line_num;
                line_position = line_pos;
            }

            public virtual String MessageText
            {
                get
                {
                    return String.Format("{0}-я позиция {1}-й строки : <{2}>", line_position, line_number, SubjectUtil.NameForList(m_Subject));
                }
            }
        }

        public class TransactionWarningsMessageBuilder : InfoMessageBuilder
        {
            private IEnumerable m_Warnings;

            public TransactionWarningsMessageBuilder(ISubject em, int line_num, int line_pos, IEnumerable warnings)
                : base(em, line_num, line_pos)
            {
                m_Warnings = warnings;
            }

            public override String MessageText
            {
                get
                {
                    StringBuilder txt = new StringBuilder();
                    txt.AppendFormat("При добавлении объекта, прочитанного из {0}-й позиции {1}-й строки <{2}>", this.line_position, this.line_number, SubjectUtil.NameForList(m_Subject));
                    // Each warning goes on its own line, indented by two spaces. Entries of the
                    // warnings collection are cast to String, so a non-string entry throws when
                    // the text is read.
                    foreach (String warning in m_Warnings)
                    {
                        txt.Append("\r\n");
                        txt.Append("  ");
                        txt.Append(warning);
                    }
                    return txt.ToString();
                }
            }
        }

        /// <summary>
        /// Describes a subject that is already in the base; in update mode it adds a line saying
        /// the stored data is being replaced by the imported data.
        /// </summary>
        public class AlreadyExistsMessageBuilder : InfoMessageBuilder
        {
            bool m_UpdateMode;
            public AlreadyExistsMessageBuilder(ISubject em, int line_num, int line_pos, bool um)
                : base(em, line_num, line_pos)
            {
                m_UpdateMode = um;
            }

            public override String MessageText
            {
                get
                {
                    String txt_already_exists = SubjectUtil.NameForList(m_Subject);
                    return String.Format("объект из {0}-й позиции {1}-й строки уже есть в базе (<{2}>){3}", this.line_position, this.line_number, txt_already_exists,
                            m_UpdateMode ? "\r\n   данные объекта в базе заменяются на импортируемые.." : "");
                }
            }
        }

        #endregion

        #region Content Process and Check


        public IMessageBuilder CreateInfoMessage(ISubject em, int line_num, int line_pos)
        {
            return new InfoMessageBuilder(em, line_num, line_pos);
        }

        public IMessageBuilder CreateTransactionWarningsMessage(ISubject em, int line_num, int line_pos, IEnumerable warnings)
        {
            return new TransactionWarningsMessageBuilder(em, line_num, line_pos, warnings);
        }

        public IMessageBuilder CreateAlreadyExistsMessage(ISubject em, int line_num, int line_pos)
        {
            return new AlreadyExistsMessageBuilder(em, line_num, line_pos, false);
        }

        public IMessageBuilder CreateAlreadyExistsUpdateMessage(ISubject em, int line_num, int line_pos)
        {
            return new AlreadyExistsMessageBuilder(em, line_num, line_pos, true);
        }

        // Любой обработчик импорта после успешной попытки добавления объекта должен вызвать эту функцию
        public bool CommitAddSubject_DoStop(ISubject em, ITransaction t, int read_count, ref int add_count)
        {
            // If the commit finds a duplicate, the current duplicate handler decides what happens
            // and its stop flag is returned; add_count is not increased in that case.
            try
            {
                t.Commit();
            }
            catch (Smart.DuplicatedSubjectException de)
            {
                return m_ProcessDuplicatedSubjectException_DoStop(t, de, this);
            }
            // Counted only after a commit that succeeded.
            add_count++;
            IEnumerable ws = t.Warnings;
            // A non-null warnings collection, even an empty one, turns the report into a warning
            // that lists them; otherwise a plain progress message is sent.
            if (ws != null)
            {
                return ProcessWarning_DoStop(process_length, process_pos, CreateTransactionWarningsMessage(em, line_num, line_pos, ws));
            }
            else
            {
                return ProcessProgress_DoStop(process_length, process_pos, CreateInfoMessage(em, line_num, line_pos));
            }
        }

        /// <summary>
        /// Adds the source file name to the note text, either as stored or reduced to the bare file
        /// name; subclasses with no file can override it.
        /// </summary>
        public virtual void AppendFileNameNote(StringBuilder txt)
        {
            txt.Append(" файла\r\n \"");
            txt.Append(WriteAbsolutePathForFile ? m_FileName : System.IO.Path.GetFileName(m_FileName));
            txt.Append("\"");
        }

        public delegate bool Delegate_ProcessDuplicatedSubjectException_DoStop(ITransaction t, Smart.DuplicatedSubjectException de, ImportFromXMLBase importer);

        private Delegate_ProcessDuplicatedSubjectException_DoStop _ProcessDuplicatedSubjectException_DoStop;
        /// <summary>
        /// Handler used when a commit finds a duplicate. With nothing set, it falls back to
        /// registering a conflict and rolling back; setting null restores that default on the next
        /// read. Assign the delegate from
        /// CreateProcessDuplicatedSubjectException_MergeBasedOnNew_DoStop to merge instead.
        /// </summary>
        public Delegate_ProcessDuplicatedSubjectException_DoStop m_ProcessDuplicatedSubjectException_DoStop
        {
            get
            {
                if (_ProcessDuplicatedSubjectException_DoStop == null)
                {
                    _ProcessDuplicatedSubjectException_DoStop = ProcessDuplicatedSubjectException_SafeRegisterConflict_DoStop;
                }
                return _ProcessDuplicatedSubjectException_DoStop;
            }
            set { _ProcessDuplicatedSubjectException_DoStop = value; }
        }

        private void FixNote(ISubject em)
        {
            if (WriteImportSourceToNote)
            {
                StringBuilder txt = new StringBuilder();
                if (!String.IsNullOrEmpty(em.Note))
                {
                    txt.Append(em.Note);
                    txt.Append("\r\n---\r\n");
                }
                txt.Append(this.m_Home.TimeProvider.Now);
                txt.Append(" Импортировано из ");
                txt.Append(this.line_pos);
                txt.Append("-й позиции ");
                txt.Append(this.line_num);
                txt.Append(" строки");
                AppendFileNameNote(txt);
                em.Note = txt.ToString();
            }
        }

        /// <summary>
        /// Sets the blocker only when one is configured and the subject implements IBlocked; other
        /// subjects are left unchanged.
        /// </summary>
        private void FixBlocker(ISubject em)
        {
            if (!string.IsNullOrEmpty(m_UseBlocker) && (em is IBlocked))
            {
                ((IBlocked)em).Blocker = m_UseBlocker;
            }
        }

        /// <summary>
        /// Creates the subject inside a new transaction, fills it from the current element, then
        /// commits. read_count goes up before the commit, so duplicates still count as read.
        /// </summary>
        public bool ProcessLegalPerson_DoStop(XmlTextReader xmlReader, ref int read_count, ref int add_count)
        {
            ITransaction t = m_Home.StartTransaction();
            ILegalPerson lp = m_Home.AddLegalPerson(t);
            LegalPersonUtil.ReadFromXml(xmlReader, lp);
            FixNote(lp);
            FixBlocker(lp);
            read_count++;
            return CommitAddSubject_DoStop(lp, t, read_count, ref add_count);
        }

        /// <summary>
        /// Same steps as ProcessLegalPerson_DoStop, for a natural person.
        /// </summary>
        public bool ProcessNaturalPerson_DoStop(XmlTextReader xmlReader, ref int read_count, ref int add_count)
        {
            ITransaction t = m_Home.StartTransaction();
            INaturalPerson np = m_Home.AddNaturalPerson(t);
            NaturalPersonUtil.ReadFromXml(xmlReader, np);
            FixNote(np);
            FixBlocker(np);
            read_count++;
            return CommitAddSubject_DoStop(np, t, read_count, ref add_count);
        }

        /// <summary>
        /// Default duplicate handler. It reports the new subject as already present, hands the
        /// conflict to SafeRegisterConflict and rolls back, so the imported copy is not stored. The
        /// stop flag comes from the warning call made first.
        /// </summary>
        public static bool ProcessDuplicatedSubjectException_SafeRegisterConflict_DoStop(ITransaction t, Smart.DuplicatedSubjectException de, ImportFromXMLBase importer)
        {
            bool res = importer.ProcessWarning_DoStop(importer.process_length, importer.process_pos, importer.CreateAlreadyExistsMessage(de.m_NewSubject, importer.line_num, importer.line_pos));
            importer.SafeRegisterConflict(de);
            t.Rollback();
            return res;
        }

        /// <summary>
        /// Binds the resolver into a helper object and returns that object's method, so the merge
        /// handler fits the same delegate slot as the default.
        /// </summary>
        public static Delegate_ProcessDuplicatedSubjectException_DoStop CreateProcessDuplicatedSubjectException_MergeBasedOnNew_DoStop(Merger.Conflict.IResolver resolver)
        {
            ProcessDuplicatedSubjectException_MergeBasedOnNew_DoStoper d = new ProcessDuplicatedSubjectException_MergeBasedOnNew_DoStoper(resolver);
            return d.ProcessDuplicatedSubjectException_MergeBasedOnNew_DoStop;
        }

        private class ProcessDuplicatedSubjectException_MergeBasedOnNew_DoStoper
        {
            Merger.Conflict.IResolver m_Resolver;
            internal ProcessDuplicatedSubjectException_MergeBasedOnNew_DoStoper(Merger.Conflict.IResolver resolver)
            {
                m_Resolver = resolver;
            }

            /// <summary>
            /// Reports the replacement, merges the new data into the existing subject within the
            /// same transaction using the resolver, then commits.
            /// </summary>
            public bool ProcessDuplicatedSubjectException_MergeBasedOnNew_DoStop(ITransaction t, Smart.DuplicatedSubjectException de, ImportFromXMLBase importer)
            {
                bool res = importer.ProcessWarning_DoStop(importer.process_length, importer.process_pos, importer.CreateAlreadyExistsUpdateMessage(de.m_NewSubject, importer.line_num, importer.line_pos));
                importer.SafeUpdateMergeBasedOnNewConflict(t, de, m_Resolver);
                t.Commit();
                return res;
            }
        }

        /// <summary>
        /// Line and position are taken before the handler reads the element, so messages point to
        /// the element's start. Elements with other names, such as a wrapping root, are skipped and
        /// never stop the run.
        /// </summary>
        protected bool ReadXmlReaderNode_ShouldStop(XmlTextReader xmlReader,
                                                    ref int read_count, ref int add_count)
        {
            line_num = xmlReader.LineNumber;
            line_pos = xmlReader.LinePosition;
            bool res = false;
            switch (xmlReader.Name)
            {
                case "LegalPerson":
                    res = ProcessLegalPerson_DoStop(xmlReader, ref read_count, ref add_count);
                    break;
                case "NaturalPerson":
                    res = ProcessNaturalPerson_DoStop(xmlReader, ref read_count, ref add_count);
                    break;
            }
            return res;
        }

        /// <summary>
        /// Runs the element loop between a start notice and a finish notice. process_pos is updated
        /// only after an element that did not stop the run. It holds the stream position when a
        /// stream is given, else the reader's line number, matching the unit of process_length. A
        /// stop breaks the loop, but the finish notice with the read and added counts is still
        /// sent, with progress at the full length.
        /// </summary>
        public void Do(XmlTextReader xmlReader, Stream BaseStream, ref int read_count, ref int add_count)
        {
            ProcessProgress_Start(process_length, CreateStartMessage(process_length));
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element) // The node is an element.
                {
                    if (ReadXmlReaderNode_ShouldStop(xmlReader, ref read_count, ref add_count))
                    {
                        break; // Остановится!
                    }
                    process_pos = (BaseStream != null) ? BaseStream.Position : xmlReader.LineNumber;
                }
            }
            ProcessProgress_Finish(process_length, process_length, CreateFinishMessage(read_count, add_count));
        }
        #endregion
    }
}
