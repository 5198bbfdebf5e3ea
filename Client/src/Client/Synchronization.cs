/*
 * Runs one synchronization session for the current user between the local store and the exchange
 * server. It refreshes the user record and picks the starting dates, then pushes local changes
 * (letter archive flags and notes, client notes, pending outgoing letters) and pulls letters,
 * service documents and group data that changed on the server. Do wraps the ordered step list and
 * turns any exception into an error message followed by a finish message. Each step reports
 * progress through ProcessProgressDoStop and treats a true result as a request to stop. The steps
 * share em_whoAmI, which the first step fills and every later step reads, the two last-sync dates,
 * and the counters maxCount, read_count and sign_count.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Windows.Forms;

using System.IO;

using GALRIRIX.BLL;
using GALRIRIX.Commons;

using NORROTO;
using NORROTO.Kernel;

using NORROTO.UIBase;
using log4net;
using IUser = NORROTO.IUser;

namespace Client
{
	/// <summary>
	/// Класс, осуществляющий синхронизацию писем и абонентов.
	/// </summary>
	public class Synchronization : SynchronizationBase
	{
		/// <summary>
		/// One logger is shared by every instance; start, end and failure messages of each run go
		/// through it.
		/// </summary>
		private static ILog log = LogManager.GetLogger(typeof(Synchronization));
        /// <summary>
        /// Read once, when the class is first used, so a changed setting takes effect only after a
        /// restart.
        /// </summary>
        private static int sync_portion_size = GetSyncPortionSize();

		/// <summary>
		/// Считает размер пакета синхронизации
		/// </summary>
		/// <returns>размер пакета</returns>
		private static int GetSyncPortionSize()
		{
			// Looks up the batch size in the application's appSettings section.
			var appSettings = ConfigurationManager.AppSettings;
			string sz = appSettings["SynchronizationPortionSize"];
			// A missing or empty key falls back to the default below.
			if (!String.IsNullOrEmpty(sz))
			{
				// A value that is not an integer makes Int32.Parse throw. Because this runs from a
				// static field initializer, the first use of the class then fails with a
				// TypeInitializationException.
				return Int32.Parse(sz);
			}
			// Default batch: ten letters per server request.
			return 10;
		}

		/// <summary>
		/// Класс синхронизации
		/// </summary>
		/// <param name="home"></param>
		/// <param name="updateAll">Флаг обновления</param>
        /// <param name="dbPath">Путь до БД</param>
        public Synchronization(IHomeBase home, bool updateAll, string dbPath)
            : base(home)
        {
            // With updateAll set, SetDatesSynchronization starts from a fixed early date, so every
            // letter and document is requested again.
            m_UpdateAll = updateAll;
            m_DBPath = dbPath;
        }

        /// <summary>
        /// Dates passed here take precedence over the ones stored on the user record. A null date
        /// is filled in later by SetDatesSynchronization.
        /// </summary>
        public Synchronization(IHomeBase home, bool updateAll, string dbPath, DateTime? dateLastSynchLett, DateTime? dateLastSynchDoc)
            : base(home)
        {
            m_UpdateAll = updateAll;
            m_DBPath = dbPath;

            // A non-null value is kept as the starting point for letters.
            m_DateLastSynchLett = dateLastSynchLett;
            m_DateLastSynchDoc = dateLastSynchDoc;
        }

		/// <summary>
		/// Выполнить синхронизацию
		/// </summary>
		public override void Do()
        {
            // The start and finish messages bracket the whole run. Both paths end with a finish
            // message, so a listener waiting for it is released even after a failure.
            try
            {
                log.Error("Start synchroonization");
                ProcessProgressDoStop(CreateStartMessage());
                DoProcess();
                ProcessProgressDoStop(CreateFinishMessage());
                log.Error("End synchroonization");
            }
            catch (Exception ex)
            {
                string message = "Ошибка при получении данных";
                log.Error(message, ex);

                // The error is reported before the finish message so the user sees the cause
                // first.
                ProcessProgressDoStop(CreateErrorMessage(message, ex));
                ProcessProgressDoStop(CreateFinishMessage());
            }
        }

		/// <summary>
		/// Процесс синхронизации
		/// 
		/// 1) Обновление данных текущего пользователя
		/// 2) Уставновка последних дат синхронизации
		/// 3) Отправка изменений к письмам
		/// 4) Отправка примечаний к абонентам
		/// 5) Отправка писем, ожидающих отправки
		/// 6) Поиск писем в папке и их отправка
		/// 7) Получение и обновление писем и документов
		/// 8) Обновление данных о назначении групп для писем
		/// 9) Обновление данных о назначении групп для абонентов
		/// </summary>
		private void DoProcess()
        {
            // Order matters. Step 1 must fill em_whoAmI before step 2 reads its dates. The push
            // steps (3–6) run before the pull steps (7–9), so local edits reach the server before
            // server changes are applied locally.
            DoSteps(
                    UpdateEmWhoAmI, //1
                    SetDatesSynchronization, //2
                    PostLetterNotesInfo, //3
                    PostClientNotesInfo, //4
                    PostLetters, //5
                    ScanFolderAndPostLetters, //6
                    GetLettersAndDocuments,// 7
                    GetLetterGroups, //8
                    GetClientGroups//9
                    );
        }

		/// <summary>
		/// Установка последних дат синхронизации
		/// </summary>
		/// <returns>Успешно/Неуспешно выполнен метод</returns>
		private bool SetDatesSynchronization()
        {
            // A date supplied through the constructor is left untouched.
            if (m_DateLastSynchLett == null)
            {
                // Needs em_whoAmI from the previous step. If DateLastEditedLetter has no value,
                // .Value throws InvalidOperationException, which Do catches.
                m_DateLastSynchLett = m_UpdateAll ? DateTime.Parse("01.01.1976") : em_whoAmI.DateLastEditedLetter.Value;
            }

            if (m_DateLastSynchDoc == null)
            {
                // The same rule applies to documents, using the user's last-edited-document date.
                m_DateLastSynchDoc = m_UpdateAll ? DateTime.Parse("01.01.1976") : em_whoAmI.DateLastEditedDocument.Value;
            }

            // Always returns false, so this step never stops the run.
            return false;
        }

		/// <summary>
		/// Обновление данных о текущем пользователе
		/// </summary>
		/// <returns>Успешно/Неуспешно выполнен метод</returns>
		private bool UpdateEmWhoAmI()
        {
            // Each stage below first posts a progress message. If the listener asks to stop, the
            // flag is returned at once and the remaining stages are skipped.
            bool DoStop = false;

            // подготовка к обновлению сотрудника
            if (DoStop = ProcessProgressDoStop(CreateStringMessage("Обновляем данные текущего пользователя")))
            {
                return DoStop;
            }

            if (em_whoAmI == null)
            {
                // On the first run only the user is fetched. The refresh stages below are needed
                // only when an earlier run already loaded the user.
                em_whoAmI = Client.GetWhoAmI(m_Home);
            }
            else                                 // если уже был, то обновляем его свойства
            {
                // обновление свойств сотрудника
                if (DoStop = ProcessProgressDoStop(CreateStringMessage("обновляем данные пользователя")))
                {
                    return DoStop;
                }
                // The refreshed object replaces em_whoAmI. Later stages, including the next line,
                // use this new instance.
                em_whoAmI = Client.UpdateContact(m_Home, em_whoAmI) as IUser;

                // обновление контрагента сотрудника
                if (DoStop = ProcessProgressDoStop(CreateStringMessage("обновляем данные абонента")))
                {
                    return DoStop;
                }
                // Refreshes the user's client record from the server; the return value is not
                // used.
                Client.UpdateContact(m_Home, em_whoAmI.Client);

                // обновление пользователя сессии
                em_whoAmI = m_Home.GetUserInSession(em_whoAmI);

                // обновление набора системных папок пользователя
                if (DoStop = ProcessProgressDoStop(CreateStringMessage("обновляем локальную систему папок")))
                {
                    return DoStop;
                }
				// Runs last, after the session user has been replaced, so the folder set follows
				// the refreshed client type.
				Client.UpdateSystemFoldersByClientType(m_Home, em_whoAmI);
            }

            return DoStop;
        }

		/// <summary>
		/// Проверка наличия письма в базе по IdSenderMessage
		/// </summary>
		/// <param name="letter"></param>
		/// <returns></returns>
		private bool CheckMessageToIdSenderMessage(NORROTO.IOutcoming letter)
        {
            // Builds a server query for outgoing messages only, filtered by the letter's sender id
            // and starting at position 0.
            IMessageConditions msgCond = Client.connection.CreateMessageConditions();
            msgCond.id_SenderMessage = letter.id_SenderMessage;
            msgCond.ShowOutcoming = true;
            msgCond.ShowIncoming = false;
            msgCond.position = 0;

            IMessageList messages = Client.connection.GetMessages(msgCond);

            // Any match means the server already has this letter. PostLetters then only reports it
            // and does not send it again.
            return messages.Count > 0;
        }

		/// <summary>
		/// Отправка писем используя абонентских администраторов
		/// </summary>
		/// <param name="outcoming"></param>
		private bool PostLetter(IOutcoming outcoming)
        {
            // Letters with an invoice attachment take a separate posting path; all others go
            // through the template-based path.
            if (HaveInvoiceAttachment(outcoming))
            {
                return PostLetterToDiadoc(outcoming);
            } else
            {
                return PostSimpleLetter(outcoming);
            }
        }
        
		private bool PostSimpleLetter(IOutcoming outcoming)
		{
            MessageDetails messageDetails = null;

			// The letter's prepared files are expected in a subfolder of the temporary folder
			// named after its sender id.
			string pathToTemplate = Path.Combine(m_TmpFolderPath, outcoming.id_SenderMessage);

            // A static base path is set before preparing the message; it is shared by every
            // Attachment user.
            Attachment.BasePathOnClient = m_TmpFolderPath;

            // A null result means preparation failed, and the reason is left in
            // Client.exceptionClient.
            messageDetails = Client.PostPreparateMessage(pathToTemplate, m_Home, m_DBPath);

			if (messageDetails != null)
			{
				// The local outgoing record is saved with the server's details before its template
				// folder is deleted recursively.
				Client.SavePostOutcoming(m_Home, outcoming, messageDetails, GetPathForAttachments(false));
				Directory.Delete(pathToTemplate, true);
				return true;
			}

			// An error message is shown only when the client layer recorded a reason.
			if (!String.IsNullOrEmpty(Client.exceptionClient))
			{
			    ProcessProgressDoStop(CreateErrorMessage(Client.exceptionClient, null));
			}
			// The reason, or null, is stored on the letter. The caller commits it in the letter's
			// transaction.
			outcoming.ErrorSynchronization = Client.exceptionClient;

			return false;
		}
        
		/// <summary>
		/// Обработка писем на отправку
		/// </summary>
		/// <returns>Успешно/Неуспешно выполнен метод</returns>
		private bool PostLetters()
        {
            bool DoStop = false;

            if (DoStop = ProcessProgressDoStop(CreateStringMessage("Проверяем письма, ожидающие отправки")))
            {
                return DoStop;
            }

            // Letters waiting to be posted for the current user. The loop below assumes a non-null
            // list.
            IList lst = m_Home.GetLetterForPost(em_whoAmI);

            if (DoStop = ProcessProgressDoStop(CreateStringMessage((lst == null || lst.Count == 0) ? "писем на отправку нет" : "отправляем письма")))
            {
                return DoStop;
            }

            string msg;
            foreach (IOutcoming outcoming in lst)
            {
                // Guards against sending twice: a letter the server already knows is reported and
                // skipped.
                if (CheckMessageToIdSenderMessage(outcoming))
                { 
                    msg = String.Format("исходящее уже отправлено: № - {0}, тема - {1}, получатели - {2}", outcoming.id_Message, outcoming.Subject, outcoming.NamesRecipients);
                    ProcessProgressDoStop(CreateStringMessage(msg));
                }
                else
                {
                    // The overload with a ref flag opens the letter's transaction and may set
                    // DoStop.
                    if (PostLetter(outcoming, ref DoStop))
                    {
                        // отображать initial ReplyTo оригинального письма
                        Client.UpdateReplyTo(m_Home, outcoming.id_ReplyTo, em_whoAmI);
                    }

                    // A stop request from a failed or successful send ends the loop; the remaining
                    // letters wait for the next run.
                    if (DoStop)
                    {
                        break;
                    }
                }
            }

            return DoStop;
        }

		/// <summary>
		/// Отправка письма на почтовый сервер
		/// </summary>
		/// <param name="outcoming">Письмо</param>
		/// <param name="DoStop">Флаг остановки метода</param>
		/// <returns>Успешно/Неуспешно выполнен метод</returns>
		private bool PostLetter(IOutcoming outcoming, ref bool DoStop)
        {
            bool noErrors = false;
            // The letter is edited inside its own transaction, committed with the server's fields
            // or with the reason it was not sent.
            ITransaction t = m_Home.StartTransaction();
            outcoming.StartEdit(t);
            try
            {
                string msg = String.Format("отправляем исходящее: тема - {0}, получатели - {1}", outcoming.Subject, outcoming.NamesRecipients);
                if (DoStop = ProcessProgressDoStop(CreateStringMessage(msg)))
                {
                    return false;
                }

                // Cleared so that an error text left over from an earlier letter is not stored on
                // this one.
                Client.exceptionClient = null;
                noErrors = PostLetter(outcoming);
                // Committed whether or not the send succeeded, so either the server details or the
                // error reason are saved.
                t.Commit();

                DoStop = ProcessProgressDoStop(CreateStringMessage(noErrors ? "отправили успешно" : "письмо не отправлено"));
            }
            catch (Exception e)
            {
                // Any exception from sending or committing undoes the letter's local edits.
                if (t != null)
                {
                    t.Rollback();
                }

                string msg = String.Format("Ошибка при отправке сообщения: тема - {0}, получатели - {1}, id_SenderMessage - {2}", outcoming.Subject, outcoming.NamesRecipients, outcoming.id_SenderMessage);
                log.Error(msg, e);
                ProcessProgressDoStop(CreateErrorMessage(msg, e));

                // The letter counts as not sent; the method returns false because noErrors stays
                // false or is never set to true.
                DoStop = ProcessProgressDoStop(CreateStringMessage("письмо не отправлено"));
            }

            return noErrors;
        }

		/// <summary>
        /// Отправка на сервер изменений к письмам (признак архивности и примечание),
        /// по одному письму за раз
        /// </summary>
        /// <returns>Успешно/Неуспешно выполнен метод</returns>
        private bool PostLetterNotesInfo()
        {
            bool DoStop = false;

            if (DoStop = ProcessProgressDoStop(CreateStringMessage("Проверяем письма которые изменились")))
            {
                return DoStop;
            }

            // Letters whose archive flag or note changed locally.
            IList lst = m_Home.GetLetterWithChangedNote(em_whoAmI);

            if (DoStop = ProcessProgressDoStop(CreateStringMessage((lst == null || lst.Count == 0) ? "письма не найдены" : "отправляем изменения к письмам" )))
            {
                return DoStop;
            }

            ITransaction t;
            foreach (ILetter letter in lst)
            {
                // Each letter gets its own transaction, so a failure on one letter does not undo
                // the letters already sent.
                t = m_Home.StartTransaction();

                try
                {
                    (letter).StartEdit(t);

                    if (ProcessProgressDoStop(CreateStringMessage(string.Format("отправляем изменения для сообщения {0}", letter.id_Message))))
                    {
                        break;
                    }

                    // The archive flag and the note are sent in two separate calls, archive first.
                    Client.connection.ArchiveMessage(letter.id_Message, letter.isArchived);
                    
                    Client.connection.StoreNoteForMessage(letter.id_Message, letter.Note);
                    // The local time stamp is set only after both server calls return without an
                    // exception, and is saved by the commit below.
                    letter.DateLastSynchNote = DateTime.Now;
                    
                    t.Commit();

                    DoStop = ProcessProgressDoStop(CreateStringMessage("отправили успешно"));
                    if (DoStop)
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    // A failure is logged and shown; the loop then continues with the next letter
                    // unless the listener asks to stop.
                    string msg = string.Format("Ошибка при отправке изменений к сообщению {0} с темой \"{1}\" от {2}", letter.id_Message, letter.Subject, letter.DateOutcoming);
                    log.Error(msg, e);
                    ProcessProgressDoStop(CreateErrorMessage(msg, e));

                    DoStop = ProcessProgressDoStop(CreateStringMessage("изменения не отправлены"));
                }

                if (DoStop)
                {
                    break;
                }
            }

            return DoStop;
        }

		/// <summary>
        /// Отправка на сервер изменившихся примечаний к абонентам, по одному абоненту за раз
        /// </summary>
        /// <returns>Успешно/Неуспешно выполнен метод</returns>
        private bool PostClientNotesInfo()
        {
            bool DoStop = false;

            if (DoStop = ProcessProgressDoStop(CreateStringMessage("Проверяем абонентов у которых изменилось примечание")))
            {
                return DoStop;
            }

            // Clients whose note changed locally.
            IList lst = m_Home.GetClietWithChangedNote();

            if (DoStop = ProcessProgressDoStop(CreateStringMessage((lst == null || lst.Count == 0) ? "абоненты не найдены" : "отправляем примечания к абонентам")))
            {
                return DoStop;
            }

            ITransaction t;
            foreach (IEconomicMember em in lst)
            {
                t = m_Home.StartTransaction();

                try
                {
                    em.StartEdit(t);

                    if (ProcessProgressDoStop(CreateStringMessage(string.Format("отправляем примечание для абонента: {0}", em.GlobalName))))
                    {
                        break;
                    }

                    // The note is stored on the server under the current user's client id as owner
                    // and the edited client's id as target.
                    Client.connection.StoreNoteForClient(em_whoAmI.Client.id_Client, em.id_Client, em.Note);
                    // Stamped only after the server call returns, and committed in the same
                    // transaction as the client's edit.
                    em.DateLastSynchNote = DateTime.Now;
                    
                    t.Commit();

                    DoStop = ProcessProgressDoStop(CreateStringMessage("отправили успешно"));
                    if (DoStop)
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    // The message includes both the client's name and id, so one failing client
                    // can be found in the log.
                    string msg = string.Format("Ошибка при отправке примечания к абоненту {0} ({1})", em.GlobalName, em.id_Client);
                    log.Error(msg, e);
                    ProcessProgressDoStop(CreateErrorMessage(msg, e));

                    DoStop = ProcessProgressDoStop(CreateStringMessage("примечание не отправлено"));
                }

                if (DoStop)
                {
                    break;
                }
            }

            return DoStop;
        }

        /// <summary>
        ///	Обновление писем и документов.
        ///
        ///	Письма и документы, изменившиеся на сервере обмена с даты последней синхронизации,
        ///	запрашиваются и обновляются повторно, пока сервер возвращает изменения.
        /// </summary>
        private bool GetLettersAndDocuments()
        {
            bool DoStop = false;
            // Sums the letters and documents found in one pass. A pass that finds none ends the
            // outer loop.
            int countEvelopes = 0;

            // Цикл повторяется, пока на сервере находятся изменившиеся письма или документы
            do
            {
                countEvelopes = 0;

                // Registers the current user in the shared list before letters are read. The list
                // is emptied at the end of each pass, so every pass starts with only this user in
                // it.
                UpdatedListUsers.Add(em_whoAmI.id_User, em_whoAmI);
                DoStop = GetLetters(ref countEvelopes);

                // The starting date for the next pass is read back from the user record. This
                // assignment runs before the stop check, so it is kept even when the pass stops
                // early.
                m_DateLastSynchLett = em_whoAmI.DateLastEditedLetter;

                if (DoStop)
                {
                    return DoStop;
                }

                // Documents are processed only after letters, using the same envelope counter.
                DoStop = GetDocuments(ref countEvelopes);

                m_DateLastSynchDoc = em_whoAmI.DateLastEditedDocument;

                if (DoStop)
                {
                    return DoStop;
                }

                // The three shared lists collect per-pass updates and are emptied before the next
                // pass.
                UpdatedListUsers.Clear();
                UpdatedListUserGroups.Clear();
                UpdatedListServices.Clear();
            }
            while ((countEvelopes > 0) && (!DoStop));

            return DoStop;
        }

        /// <summary>
        ///    Обновление набора писем, изменившихся на сервере обмена с даты последней синхронизации.
        ///
        ///    Письма запрашиваются пакетами по sync_portion_size писем.
        /// </summary>
        private bool GetLetters(ref int countEvelopes)
        {
            bool DoStop = false;

            // countMsgPart is the size of the last batch received; countMsgAll is the total the
            // server reports as changed since dt.
            int countMsgPart = 0;
            int countMsgAll = 0;
            // Offset of the next batch. It advances by what was actually received, so a short
            // batch is not skipped.
            int skip = 0;

            DateTime dt = m_DateLastSynchLett.Value;

            do
            {
                if (ProcessProgressDoStop(CreateStringMessage(string.Format("Запрашиваем {0} писем обновившихся с {1}", sync_portion_size, dt))))
                {
                    break;
                }

                IMessageList messages = Client.connection.GetMessagesToSynchronizeCount(dt, sync_portion_size, skip, out countMsgAll);

                // Only the first non-zero total is kept; later calls do not change maxCount.
                maxCount = maxCount == 0 ? countMsgAll : maxCount;

                countMsgPart = messages.Count;
                // Example with a batch size of 10 and 23 changed letters: skip goes 10, 20, 23.
                // The third batch holds 3 letters, so the loop ends. With exactly 20 letters, a
                // third request returns 0 and ends it.
                skip += messages.Count;

                if (ProcessProgressDoStop(CreateInfoCountMessage(countMsgPart, "письмо", "письма", "писем")))
                {
                    break;
                }

                foreach (IMessage m in messages)
                {
                    // Обновление письма
                    if (DoStop = ProcessProgressDoStop(CreateStringMessage(string.Format("обновляем письмо {0} от {1}", m.id_Message, m.DateSent))))
                    {
                        break;
                    }

                    // проверка/обработка заявок на исправление ошибок в письме
                    ProcessPortionOfReactions();

                    // Returns the stop flag. The letter is counted in read_count even when the
                    // update asks to stop.
                    DoStop = UpdateLetter(m as IMessageDetails);
                    ++read_count; // обновлено писем 
                    
                    if (DoStop)
                    {
                        break;
                    }
                    DoStop = ProcessProgressDoStop(CreateStringMessage("обновили письмо успешно"));
                }
            }
            while ((countMsgPart == sync_portion_size) && (!DoStop));            // последний пакет писем всегда меньше sync_portion_size, обрывает цикл

            // Adds the server's reported total rather than the number of letters processed, so a
            // pass that found changes triggers another pass.
            countEvelopes = countEvelopes + countMsgAll;

            return DoStop;
        }

        /// <summary>
        ///    Обновление набора служебных документов, изменившихся с даты последней синхронизации.
        ///
        ///    Если при обновлении были подписаны служебные документы, документы запрашиваются
        ///    повторно с новой даты последних изменений.
        /// </summary>
        private bool GetDocuments(ref int countEvelopes)
        {
            bool DoStop = false;

            DateTime dt = m_DateLastSynchDoc.Value;

            // Existing documents without a letter are updated before any new documents are
            // requested.
            UpdateExistingDocumentsWithoutLetter();

            // A snapshot of sign_count; a higher value after the request means documents were
            // signed during the update.
            int lastSignCount = sign_count;

            DoStop = GetDocuments(dt, ref countEvelopes);

            // Signing changes the user's last-edited-document date. The documents are requested
            // once more from that new date, and at most one extra request is made.
            if (sign_count > lastSignCount)
            {
                dt = em_whoAmI.DateLastEditedDocument.Value;

                if (DoStop = ProcessProgressDoStop(CreateStringMessage("Были подписаны служебные документы"))) return DoStop;

                DoStop = GetDocuments(dt, ref countEvelopes);
            }

            return DoStop;
        }

        /// <summary>
        /// Обновление документов сотрудника
        /// </summary>
        /// <param name="dt">Дата последнего обновления</param>
        /// <param name="countEvelopes">Количество обработанных сообщений</param>
        private bool GetDocuments(DateTime dt, ref int countEvelopes)
        {
            bool DoStop = false;
            int docCount = 0;

            if (ProcessProgressDoStop(CreateStringMessage(string.Format("Запрашиваем служебные документы, обновившиеся с {0}", dt))))
            {
                return DoStop;
            }

            // список служебных документов по условиям получения
            IServiceDocList serviceDocs = Client.connection.GetServiceDocs(Client.GetServiceDocConditions(dt, em_whoAmI.id_User));
            // A null list counts as zero documents.
            docCount += serviceDocs == null ? 0 : serviceDocs.Count;
            if (ProcessProgressDoStop(CreateInfoCountMessage(docCount, "документ", "документа", "документов")))
            {
                return DoStop;
            }

            // Documents are added to the total taken from the letter count, so maxCount covers
            // both kinds.
            maxCount += docCount;
            
            foreach (IServiceDoc sd in serviceDocs)
            {

                if (ProcessProgressDoStop(CreateStringMessage(string.Format("обновляем {0} {1}", sd.Subject, sd.id_ServiceDoc))))
                {
                    break;
                }

                // The full details are fetched one document at a time, inside the loop.
                IServiceDocDetails sdd = Client.connection.GetServiceDocDetails(sd.id_ServiceDoc, em_whoAmI.id_User);

                DoStop = UpdateDocument(sdd);
                if (DoStop)
                {
                    break;
                }
                ++read_count;
            }
            // Adds the number of documents listed, whether or not the loop stopped early. A
            // non-zero count makes GetLettersAndDocuments run another pass.
            countEvelopes = countEvelopes + docCount;

            return DoStop;
        }
    }
}
