/*
 * Synchronizes one letter with the server: it refreshes the letter itself, then the letter it
 * replies to, then, for workflow owners only, the letter's service documents. Do wraps the work in
 * start and finish progress messages, and DoProcess passes the three steps, in that order, to
 * DoSteps from the base class. Each step returns true when ProcessProgressDoStop signals that the
 * run should stop. The counters read_count and update_count, kept in the base class, grow as data
 * is fetched and stored.
 */
using System;
using NORROTO.Kernel;
using log4net;

namespace Client
{
    public class SynchronizationLetter : SynchronizationBase
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SynchronizationLetter));

        #region properties _ заполняются при создании объекта

        // обрабатываемое сообщение
        private NORROTO.ILetter m_Letter;

        #endregion

        #region Constructors

        /// <summary>
        /// dateLastSynch must carry a value. The stored document mark is one second past it, so
        /// 12:00:00 becomes 12:00:01. The letter is taken through the home's session lookup rather
        /// than used as passed in.
        /// </summary>
        public SynchronizationLetter(NORROTO.IHomeBase home, NORROTO.ILetter letter, DateTime? dateLastSynch, bool updateAll)
            : base(home)
        {
            m_Letter = ((NORROTO.IGetInSessionHome)home).GetLetterInSession(letter);
            m_DateLastSynchDoc = dateLastSynch.Value.AddSeconds(1);
            m_UpdateAll = updateAll;
            m_UpdatedDateLastSynch = false;
        }

        #endregion Constructors

        #region public methods ________________________________________________________________________ public methods

        public override void Do()
        {
            try
            {
                ProcessProgressDoStop(CreateStartMessage());
                DoProcess();
                ProcessProgressDoStop(CreateFinishMessage());
            }
            catch (Exception ex)
            {
                // On any exception the error is logged and reported, and the finish message is
                // still sent, so listeners get a finish message on both paths.
                string msg = "Ошибка при получении данных";
                log.Error(msg, ex);
                ProcessProgressDoStop(CreateErrorMessage(msg, ex));
                ProcessProgressDoStop(CreateFinishMessage());
            }
        }

        #endregion

        #region private methods _ processes ___________________________________________________________ private methods

        private void DoProcess()
        {
            // The current user is registered in UpdatedListUsers before any step runs.
            UpdatedListUsers.Add(em_whoAmI.id_User, em_whoAmI);
            DoSteps(
                UpdateStateMessage,
                UpdateStateReplyTo,
                GetDocuments
            );
        }

        #region UpdateStateMessage

        /// <summary>
        /// Всегда полное обновление письма.
        /// </summary>
        /// <returns></returns>
        private bool UpdateAllMessageInfo()
        {
            bool isExit = false;

            // A stop request at this progress report ends the step before the server is asked for
            // anything.
            if (isExit = ProcessProgressDoStop(CreateStringMessage(string.Format("Обновляем сообщение {0}", m_Letter.id_Message))))
            {
                return isExit;
            }
            NORROTO.Kernel.IMessageDetails letter = Client.connection.GetMessageDetails(m_Letter.id_Message);
            // If the server returns no message, only a progress message is produced and nothing
            // local changes.
            if (letter == null)
            {
                isExit = ProcessProgressDoStop(CreateStringMessage("Сообщение не найдено"));
            }
            else
            {
                ++read_count;
                isExit = UpdateLetter(letter);
                ++update_count;
                // m_Letter is fetched again through the home after UpdateLetter, so the reply and
                // document steps work with that fresh instance.
                m_Letter = ((NORROTO.IGetInSessionHome)m_Home).GetLetterInSession(m_Letter);
                isExit = ProcessProgressDoStop(CreateStringMessage("обновили сообщение успешно"));
            }
            return isExit;
        }

        private bool UpdateStateMessage()
        {
            // With updateAll set, the whole message is fetched from the server. Otherwise only its
            // state is updated through the base class.
            if (m_UpdateAll)
            {
                return UpdateAllMessageInfo();
            }
            return UpdateStateLetter(m_Letter);
        }

        #endregion

        private bool UpdateStateReplyTo()
        {
            bool isExit = false;

            // Letters with a null or empty id_ReplyTo skip this step and return false.
            if (!string.IsNullOrEmpty(m_Letter.id_ReplyTo))
            {
                isExit = UpdateStateLetter(((NORROTO.IDuplicateHome)m_Home).FindDuplicateLetter(m_Letter.id_ReplyTo, true, (short)0, em_whoAmI));
            }
            return isExit;
        }

        #region GetDocuments

        private bool GetDocuments()
        {
            int docs_count = 0;
            bool isExit = false;
            
            // No documents are requested for a letter whose IsWorkflowOwner is false, and the step
            // returns false.
            if (!m_Letter.IsWorkflowOwner)
            {
                return isExit;
            }
            // A full update sends no date, so the conditions carry no lower time bound. Otherwise
            // the bound is the mark set in the constructor.
            DateTime? dateLastSynch = m_UpdateAll ? null : m_DateLastSynchDoc;
            if (isExit = ProcessProgressDoStop(CreateStringMessage(string.Format("Запрашиваем служебные документы для сообщения {0}", m_Letter.id_Message))))
            {
                return isExit;
            }
            NORROTO.Kernel.IServiceDocConditions conds = Client.GetServiceDocConditions(dateLastSynch, em_whoAmI.id_User, m_Letter.id_Message);
            NORROTO.Kernel.IServiceDocList docs = Client.connection.GetServiceDocs(conds);
            docs_count += docs == null ? 0 : docs.Count;
            if (isExit = ProcessProgressDoStop(CreateInfoCountMessage(docs == null ? 0 : docs.Count, "документ", "документа", "документов")))
            {
                return isExit;
            }
            // A null list is reported as zero documents and ends the step without a stop.
            if (docs == null)
            {
                return isExit;
            }
            foreach (NORROTO.Kernel.IServiceDoc serviceDoc in docs)
            {
                // The loop ends at the first document whose update asks to stop, and the remaining
                // documents are not processed.
                if (isExit = UpdateDocument(serviceDoc))
                {
                    break;
                }
            }
            return isExit;
        }

        private bool UpdateDocument(NORROTO.Kernel.IServiceDoc serviceDoc)
        {
            bool isExit = false;
            if (isExit = ProcessProgressDoStop(CreateStringMessage(string.Format("обновляем {0} {1}", serviceDoc.Subject, serviceDoc.id_ServiceDoc))))
            {
                return isExit;
            }
            // Details are fetched per document for the current user, then stored against m_Letter
            // through the base class overload.
            NORROTO.Kernel.IServiceDocDetails doc = Client.connection.GetServiceDocDetails(serviceDoc.id_ServiceDoc, em_whoAmI.id_User);
            isExit = UpdateDocument(doc, m_Letter);
            ++read_count;
            return isExit;
        }

        #endregion

        #endregion Methods
    }
}
