/*
 * Synchronizes a local database with a remote server for the current user. It pulls messages,
 * service documents, letter folders and client folders into local records, downloads attachments
 * and checks their hashes, unpacks report-related letters into scanned folders, and posts prepared
 * packages found under a scanned folder. Do is left to subclasses. DoSteps runs a list of stage
 * delegates in order, and each stage returns a stop flag. Nearly every step reports through
 * ProcessProgressDoStop, which writes a progress line and returns the shared cancel flag, so a
 * stop request takes effect at the next message. Saves run inside m_Home transactions, and the
 * Updated* hashtables cache users, groups and services already fetched during one run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Text;
using GALRIRIX.BLL;
using Config = System.Configuration.Configuration;
using NORROTO;
using NORROTO.Kernel;
using NORROTO.NHiber;
using GALRIRIX.Economic.Subjects;
using NORROTO.NHiber.Util;
using log4net;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using GALRIRIX.Common;
using NORROTO.Synchronization;

using IUser = NORROTO.IUser;
using IGroup = NORROTO.IGroup;
using ICertificate = NORROTO.ICertificate;
namespace Client
{
	/// <summary>
	/// Абстрактный класс для реализации основных функций синхронизации дополнительных данных Диадок с локальной базой данных
	/// и обмена данными между локальной базой данных и сервером
	/// </summary>
	public abstract partial class SynchronizationBase
	{
		/// <summary>
		/// Data store for every lookup, insert and transaction in this class. Several paths cast it
		/// to ISettingHome to read LastSettings, so the instance given to the constructor has to
		/// implement that interface as well.
		/// </summary>
		protected IHomeBase m_Home;
		/// <summary>
		/// Current user. Searches are scoped to it, and its DateLastEditedLetter and
		/// DateLastEditedDocument move forward after each saved item. It is put into edit mode in a
		/// transaction before those dates change. UpdateLetterInLetterGroup replaces it with the
		/// session copy.
		/// </summary>
		public IUser em_whoAmI;
		/// <summary>
		/// Progress sink. When it is null, WriteToLog sends progress lines to the class logger
		/// instead.
		/// </summary>
		public NORROTOProcessWriter m_Writer;
		/// <summary>
		/// Read once in the constructor. Automatic signing of service documents also needs the
		/// AutoSignInServiceDoc setting; see UpdateDocument.
		/// </summary>
		protected bool SignServiceDocMode;
		/// <summary>
		/// When set, line feeds in a decrypted message body become CR LF before the body is written
		/// to $workflow.xml.
		/// </summary>
		public bool ReplaceCarriageReturn;
		protected int maxCount;
		/// <summary>
		/// Counters shown by CreateFinishMessage. In this file add_count and update_count grow for
		/// letters in CreateLetter and for service documents in UpdateDocumentInfo, so they mix
		/// both kinds. read_count grows only in UpdateStateLetter.
		/// </summary>
		protected int read_count;
		protected int add_count;
		protected int update_count;
		/// <summary>
		/// Counts service documents signed successfully through SignIncomingServiceDoc.
		/// </summary>
		protected int sign_count;
		/// <summary>
		/// Step total and current index, sent with each progress line. DoSteps sets both, and
		/// CreateFinishMessage moves CurrentStep to the end.
		/// </summary>
		protected int CountSteps;
		protected int CurrentStep;
		/// <summary>
		/// Cancel flag. It is set through DoStopProcess and returned by every ProcessProgressDoStop
		/// call, which is how long loops notice a stop request.
		/// </summary>
		protected bool _DoStopProcess;
		/// <summary>
		/// Set by CreateErrorMessage, so any error message built during a run marks the run as
		/// failed. Nothing in this file clears it.
		/// </summary>
		private bool _ProcessFinishWithError;
		/// <summary>
		/// Created lazily by ObjectsWaitingUpdates and filled only by
		/// AddToObjectsWaitingForUpdates.
		/// </summary>
		private IList _objectsWaitingUpdates;
		/// <summary>
		/// Optional callback run by ProcessPortionOfReactions after a service document is signed, a
		/// prepared message is posted or message signatures are posted.
		/// </summary>
		public ProcessPortionOfReaction delegateProcessPortionOfReaction;

		/// <summary>
		/// All trace lines in this class, routine progress as well as failures, are written at
		/// Error level.
		/// </summary>
		private static ILog log = LogManager.GetLogger(typeof(SynchronizationBase));

		/// <summary>
		/// Шаг процесса синхронизации, возвращает признак остановки процесса
		/// </summary>
		protected delegate bool Delegate_SynchronizationStep();

		/// <summary>
		/// Обработка порции реакций
		/// </summary>
		public delegate void ProcessPortionOfReaction();

		/// <summary>
		/// Запуск процесса синхронизации
		/// </summary>
		public abstract void Do();

		/// <summary>
		/// Инициализация класса
		/// </summary>
		/// <param name="home"></param>
		public SynchronizationBase(IHomeBase home)
        {
            // em_whoAmI, the folder paths and m_Writer are not set here, so they must be assigned
            // before any step runs. Most methods read em_whoAmI without a null check.
            m_Home = home;
			NameValueCollection appSettings = ConfigurationManager.AppSettings;
			// Only the exact string "true" turns the mode on. A missing key gives null and leaves
			// it off.
			SignServiceDocMode = appSettings["signservicedoc.mode"] == "true";
		}

		#region Шаги процесса синхронизации

		/// <summary>
		/// Обработка очереди шагов процесса
		/// </summary>
		/// <param name="steps"></param>
		protected void DoSteps(
			params Delegate_SynchronizationStep[] steps)
		{
			// Progress restarts at zero for each call, and CountSteps becomes the number of
			// delegates passed.
			CurrentStep = 0;
			CountSteps = steps.Count();
			bool flag;
			foreach (Delegate_SynchronizationStep action in steps)
			{
				// A step that returns true means stop: the loop ends at once and later steps are
				// skipped. Example: with steps A, B and C where B returns true, C never runs and
				// CurrentStep ends at 2.
				flag = action();
				CurrentStep++;
				if (flag)
					return;
			}
			return;
		}
		#endregion
		#region свойства
		/// <summary>
		/// Путь к базе данных, куда сохраняются данные Диадок
		/// </summary>
		public string m_DBPath = string.Empty;
        /// <summary>
        /// Дата последней синхронизации писем.
        /// </summary>
        public DateTime? m_DateLastSynchLett = null;
        /// <summary>
        /// Дата последней синхронизации документов.
        /// </summary>
        public DateTime? m_DateLastSynchDoc = null;
        /// <summary>
        /// Путь к папкам в локальной файловой системе, куда сохраняются вложения к письмам
        /// </summary>
        public string m_FilesFolderPath = string.Empty;
        /// <summary>
        /// Путь к временной папке для промежуточного хранения файлов вложений
        /// </summary>
        public string m_TmpFolderPath = string.Empty;

		/// <summary>
		/// When false, UpdateDateLastEditedLetter and UpdateDateLastEditedDocument leave the user's
		/// sync dates unchanged.
		/// </summary>
		protected bool m_UpdatedDateLastSynch = true;

		/// <summary>
		/// When set, every letter is converted in full: sender, recipients, attachment records and
		/// a fresh attachment download. Otherwise only the changing fields are updated.
		/// </summary>
		protected bool m_UpdateAll = false;

		#region список id абонентов, пользователей, серивисов которые мы пытались обновить с сервера в процессе обновления данных
		//Нам может не порадиться обновлять данный один раз, а много,
		//т.к. мы им будем обновлять не то, что записано на сервере, а то, что обсчитали на сервере
		//а обсчитывает он и по несколько раз,
		//и в каждом файле будедт цепочка исторических данных, а результат вычислений будет записан только в последнем

		protected Hashtable UpdatedListUsers = new Hashtable(); //кого мы уже обновили на предмет id_Messange_Last
		/// <summary>
		/// Per-run caches keyed by server id. A hit skips the server request and the save in
		/// GetRecipientsGroups, GetRecipientsUsers and GetFromMessage. An entry is added only for a
		/// non-null result, so a failed lookup is tried again for the next message.
		/// UpdatedListUsers is also handed to the signature converter.
		/// </summary>
		protected Hashtable UpdatedListUserGroups = new Hashtable(); //кого мы уже обновили на предмет id_Messange_Last
		/// <summary>
		/// Service boxes resolved by SetServiceBox, keyed by id_ServiceBox.
		/// </summary>
		protected Hashtable UpdatedListServices = new Hashtable();
		#endregion
		#endregion
		#region Процессы основных функций синхронизации

		/// <summary>
		/// Устанавливает, необходимо ли остановить операцию
		/// </summary>
		public bool DoStopProcess
		{
			// Any assignment, including false, is logged as a stop. The flag is read back only
			// through ProcessProgressDoStop.
			set
			{
				_DoStopProcess = value;
				log.ErrorFormat("Процесс синхронизации {0} остановлен", ToString());
			}
		}
		/// <summary>
		/// Признак того, что обработка закончена с ошибками
		/// </summary>
		public bool ProcessFinishWithError
		{
			get
			{
				return _ProcessFinishWithError;
			}
		}
		/// <summary>
		/// Список объектов, которые ждали сторого решения на сохранение обновлений с сервера в локальной базе
		/// </summary>
		public IList ObjectsWaitingUpdates
		{
			get
			{
				// Created on first read, so callers always get a list, which stays empty until
				// something is added.
				if (_objectsWaitingUpdates == null)
				{
					_objectsWaitingUpdates = new ArrayList();
				}
				return _objectsWaitingUpdates;
			}
		}
		/// <summary>
		/// Добавить объект в ожидаемые для обновления
		/// </summary>
		/// <param name="_object"></param>
		internal void AddToObjectsWaitingForUpdates(object _object)
		{
			// Objects are queued only when the user's settings have AutoSynchronization on.
			// Otherwise the call does nothing.
			if (((ISettingHome)m_Home).LastSettings.AutoSynchronization)
			{
				ObjectsWaitingUpdates.Add(_object);
			}
		}
		#endregion
		#region информационные сообещения

		/// <summary>
		/// Создает сообщение о начале чтения обновлений
		/// </summary>
		/// <returns></returns>
		protected IMessageBuilder CreateStartMessage()
		{
			return new StartMessageBuilder();
		}

		/// <summary>
		/// Создает сообщение о завершении чтения обновлений
		/// </summary>
		/// <returns></returns>
		protected IMessageBuilder CreateFinishMessage()
		{
			// Moves the progress index to the last step so the closing line shows a finished run.
			// It then copies the four counters into the builder, so later counter changes do not
			// alter this message.
			CurrentStep = CountSteps;
			return new FinishMessageBuilder(read_count, add_count, update_count, sign_count);
		}

		/// <summary>
		/// Создает сообщение по указанному тексту
		/// </summary>
		protected IMessageBuilder CreateStringMessage(string mess)
		{
			return new StringMessageBuilder(mess);
		}

		/// <summary>
		/// Создает сообщение по указанному формату и параметрам
		/// </summary>
		protected IMessageBuilder CreateStringMessage(string format, params object[] args)
		{
			return new StringMessageBuilder(format, args);
		}

		/// <summary>
		/// Сообщение о том, что произошла ошибка при синхронизации
		/// </summary>
		/// <param name="message"></param>
		/// <param name="exception"></param>
		/// <returns></returns>
		public IMessageBuilder CreateErrorMessage(string message, Exception exception = null)
		{
			// Side effect: building any error message sets ProcessFinishWithError, even when the
			// text is only logged and the run goes on.
			_ProcessFinishWithError = true;
			return new ErrorMessageBuilder(message, exception);
		}

		/// <summary>
		/// Builds error text line by line: the caller's message, then the exception message, then
		/// the message of one inner exception level. Deeper inner exceptions are not shown.
		/// </summary>
		public class ErrorMessageBuilder : IMessageBuilder
		{
			string message;
			Exception exception;

			public ErrorMessageBuilder(string message, Exception exception)
			{
				this.message = message;
				this.exception = exception;
			}

			#region IMessageBuilder Members

			public string MessageText
			{
				get
				{
					// The text is rebuilt on every read of MessageText, from the message and
					// exception stored in the constructor.
					StringBuilder messageText = new StringBuilder();
					messageText.AppendLine(message);
					if (exception != null)
					{
						messageText.AppendLine(exception.Message);
						if (exception.InnerException != null)
						{
							messageText.AppendLine(exception.InnerException.Message);
						}
					}
					return messageText.ToString();
				}
			}

			#endregion
		}
		/// <summary>
		/// Сообщение для вывода количества объектов построчно
		/// </summary>
		/// <param name="count"></param>
		/// <returns></returns>
		public IMessageBuilder CreateInfoCountMessage(int count, string form1, string form2, string form5)
		{
			// Count text with a noun form chosen by the count; see InfoCountBuilder for the rules
			// and examples.
			return new InfoCountBuilder(count, form1, form2, form5);
		}
		/// <summary>
		/// Формирует текст для подробного информационного сообщения о добавлении/обновлении  служебных документов
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="createDoc"></param>
		/// <param name="isCreatedOrUpdated"></param>
		/// <param name="id_Message"></param>
		/// <returns></returns>
		public string PrepareMessageForDocument(IDocument doc, bool createDoc, bool isCreatedOrUpdated, string id_Message)
		{
			// There are four cases, from two facts: whether the document has a letter and whether
			// saving succeeded. Without a letter, the text quotes the id_Message passed in and
			// says the message was not found. With a letter, it names the letter's direction and
			// its own id_Message. createDoc chooses the add or update verb.
			string messageForLog = string.Empty;
			if (doc.Letter == null && isCreatedOrUpdated)
			{
				messageForLog = string.Format("{0} служебный документ: {1} - сообщение {2} не найдено",
					createDoc ? "Добавлен" : "Обновлен",
					doc.Subject,
					id_Message);
			}
			else if (doc.Letter != null && isCreatedOrUpdated)
			{
				messageForLog = string.Format("{0} служебный документ: {1} - {2} {3}",
					createDoc ? "Добавлен" : "Обновлен",
					doc.Subject,
					doc.Letter.letterType == Letter.letterType_Incoming ? "входящее" : "исходящее",
					doc.Letter.id_Message);
			}
			else if (doc.Letter == null && !isCreatedOrUpdated)
			{
				messageForLog = string.Format("Служебный документ не был {0} : {1} - сообщение {2} не найдено",
					createDoc ? "добавлен" : "обновлен",
					doc.Subject,
					id_Message);
			}
			else if (doc.Letter != null && !isCreatedOrUpdated)
			{
				messageForLog = string.Format("Служебный документ не был {0} : {1} - {2} {3}",
					createDoc ? "добавлен" : "обновлен",
					doc.Subject,
					doc.Letter.letterType == Letter.letterType_Incoming ? "входящее" : "исходящее",
					doc.Letter.id_Message);
			}
			return messageForLog;
		}

		/// <summary>
		/// Формирует текст для подробного информационного сообщения о добавлении/обновлении  писем
		/// </summary>
		/// <param name="isCreatedOrUpdated"></param>
		/// <param name="createLetter"></param>
		/// <param name="isincoming"></param>
		/// <param name="contact"></param>
		/// <returns></returns>
		public string PrepareMessageForLetter(bool isCreatedOrUpdated, bool createLetter, bool isincoming,
			string contact)
		{
			// Example: a created incoming letter from contact X gives "Добавлено входящее:
			// отправитель - X". A failed update of an outgoing letter to X gives "Исходящее не
			// было обновлено: получатель - X".
			string messageForLog = string.Empty;
			if (isCreatedOrUpdated)
			{
				messageForLog = string.Format("{0} {1}: {2} - {3}",
					createLetter ? "Добавлено" : "Обновлено",
					isincoming ? "входящее" : "исходящее",
					isincoming ? "отправитель" : "получатель",
					contact);
			}
			else
			{
				messageForLog = string.Format("{0} не было {1}: {2} - {3}",
					isincoming ? "Входящее" : "Исходящее",
					createLetter ? "добавлено" : "обновлено",
					isincoming ? "отправитель" : "получатель",
					contact);
			}
			return messageForLog;
		}
		#endregion
		/// <summary>
		/// Получает код типа документа по его буквенному обозначению, принятному в Диадок
		/// </summary>
		/// <param name="serviceDocType"></param>
		/// <returns></returns>
		public DocumentType GetDocumentType(string serviceDocType)
		{
			// Maps the one-letter type code to DocumentType. Any other value, including null,
			// falls back to ProtocolConfirmation, the same result as "n".
			switch (serviceDocType)
			{
				case "c":
					return DocumentType.ProtocolRevocation;
				case "n":
					return DocumentType.ProtocolConfirmation;
				case "r":
					return DocumentType.ProtocolRejection;
				default:
					return DocumentType.ProtocolConfirmation;
			}
		}

		/// <summary>
		/// Вывод сообщения и определение требуется ли остановить операцию
		/// </summary>
		/// <returns></returns>
		public bool ProcessProgressDoStop(IMessageBuilder mess)
		{
			// Central progress hook. Every message goes to WriteToLog first, then the current
			// cancel flag is returned, so callers use the result as their stop decision.
			WriteToLog(mess.MessageText);
			return _DoStopProcess;
		}

		/// <summary>
		/// Вывод сообщения для синхронизации с базой данных
		/// </summary>
		/// <param name="msg"></param>
		protected void WriteToLog(string msg)
		{
			// Without a writer, the line goes to the class logger and the step counters are
			// dropped.
			if (m_Writer == null)
			{
				log.Error(msg);
			}
			else
			{
				m_Writer.WriteLine(CountSteps, CurrentStep, msg);
			}
		}

		#region вспомогательные функции

		/// <summary>
		/// Moves the user's letter date only forward, and only when m_UpdatedDateLastSynch is on.
		/// The caller must already have put em_whoAmI into edit mode in the open transaction, so
		/// that its Commit saves the change.
		/// </summary>
		private void UpdateDateLastEditedLetter(DateTime newDate)
		{
			log.Error("UpdateDateLastEditedLetter {");
			if (m_UpdatedDateLastSynch)
			{
				if (em_whoAmI.DateLastEditedLetter < newDate)
				{
					log.ErrorFormat("set DateLastEditedLetter {0}", newDate);
					em_whoAmI.DateLastEditedLetter = newDate;
				}
			}
			log.Error("UpdateDateLastEditedLetter }");
		}

		/// <summary>
		/// Same rule as UpdateDateLastEditedLetter, applied to DateLastEditedDocument after a
		/// service document is saved.
		/// </summary>
		private void UpdateDateLastEditedDocument(DateTime newDate)
		{
			log.Error("UpdateDateLastEditedDocument {");
			if (m_UpdatedDateLastSynch)
			{
				if (em_whoAmI.DateLastEditedDocument < newDate)
				{
					log.ErrorFormat("set DateLastEditedDocument {0}", newDate);
					em_whoAmI.DateLastEditedDocument = newDate;
				}
			}
			log.Error("UpdateDateLastEditedDocument }");
		}

		/// <summary>
		/// Привязывает существующие служебные документы без сообщений к найденным в локальной базе сообщениям
		/// </summary>
		protected void UpdateExistingDocumentsWithoutLetter()
		{
			// Links service documents stored without a letter to a local letter found by the
			// document's id_Message.
			log.Error("обновляем существующие документы, у которых нет сообщений");
			IList docs = m_Home.GetDocumentsWithoutLetter(em_whoAmI);
			log.ErrorFormat("найдено документов {0}", docs.Count);
			log.Error("ищем для них сообщения в локальной базе");
			ITransaction t = m_Home.StartTransaction();
			try
			{
				foreach (IDocument doc in docs)
				{
					// The type argument 2 is passed as given. Documents with no matching letter
					// are left without a letter.
					ILetter letter = m_Home.FindDuplicateLetter(doc.id_Message, true, 2,
						m_Home.GetUserInSession(em_whoAmI));
					if (letter != null)
					{
						doc.StartEdit(t);
						doc.Letter = letter;
					}
				}
				// One transaction covers all documents, so a failure on any of them rolls back
				// every link made in this pass.
				t.Commit();
			}
			catch (Exception ex)
			{
				t.Rollback();
				// The error text lists every document from the query, not only the one that
				// failed, because the loop does not track which one threw.
				StringBuilder message = new StringBuilder("Ошибка при обновлении подтверждений");
				foreach (IDocument doc in docs)
				{
					message.AppendLine(string.Format("\"{0}\" ({1}) к сообщению {2}",
						doc.Subject, doc.id_ServiceDoc, doc.id_Message));
				}
				log.Error(message.ToString(), ex);
				ProcessProgressDoStop(CreateErrorMessage(message.ToString(), ex));
			}
			log.Error("обновление завершено");
		}

		/// <summary>
		/// Refreshes one stored letter from the server and returns the stop flag. It is reached
		/// after a service document has been signed.
		/// </summary>
		internal bool UpdateStateLetter(ILetter letter)
		{
			bool doStop = false;
			doStop = ProcessProgressDoStop(
				CreateStringMessage(string.Format(
					"обновляем состояние сообщения {0} от {1}",
					letter.id_Message,
					letter.DateOutcoming
					)));
			// Stops before any server call if cancellation was requested.
			if (doStop) return doStop;

			// получаем состояние с сервера
			IMessageList msgs = Client.connection.GetMessageInfoToSynchronize(
				letter.id_Message,
				em_whoAmI.DateLastEditedLetter.Value,
				1, 0);
			// The request asks for one item for this id_Message and passes the user's
			// DateLastEditedLetter; .Value throws if that date is null. A null or empty answer
			// only reports that nothing changed.
			if (msgs == null || msgs.Count == 0)
			{
				doStop = ProcessProgressDoStop(
					CreateStringMessage("обновлений не найдено"));
			}
			else
			{
				// Only the first returned entry is applied.
				IMessageDetails msgDetail = msgs.First() as IMessageDetails;
				if (UpdateLetter(msgDetail, letter))
				{
					// The counters move only when UpdateLetter reports success. The value returned
					// by this method is still the stop flag, not that success.
					update_count++;
					read_count++;
					doStop = ProcessProgressDoStop(
						CreateStringMessage("обновили успешно"));
				}
			}
			return doStop;
		}

		private bool UpdateLetter(IMessageDetails messageDetails, ILetter letter)
		{
			// A normal letter gets a state-only refresh. A letter marked isEmptyLetter is
			// converted in full, with createLetter false, so it is updated in place rather than
			// added again.
			if (!letter.isEmptyLetter)
			{
				return UpdateStateLetter(messageDetails, letter);
			}
			else
			{
				bool isincoming = em_whoAmI.id_User != messageDetails.From.id_User;
				return UpdateLetter(messageDetails, isincoming, false, letter);
			}
		}

		private bool UpdateStateLetter(IMessageDetails messageDetails, ILetter letter)
		{
			string messageForLog = string.Empty;
			// Direction is decided by the sender: any sender other than the current user makes the
			// letter incoming.
			bool isincoming = em_whoAmI.id_User != messageDetails.From.id_User;
			// Signatures are serialized to XML before the transaction opens.
			string signaturesXml = SaveSignatureList(messageDetails.Signatures);
			ITransaction t = m_Home.StartTransaction();
			try
			{
				letter.StartEdit(t);

				// createLetter is false here, so the eight-argument UpdateLetter takes the
				// changing-fields path unless m_UpdateAll is set. Sender and recipients are passed
				// as null.
				UpdateLetter(messageDetails, isincoming, false, letter, null, null, signaturesXml, t);

				t.Commit();//квитируем сообщение 
				// Unpacking to the scanned folders runs after the commit, so a failure there
				// cannot undo the saved state.
				ExtractMessageToFolder(letter, false);

				messageForLog = PrepareMessageForLetter(true, false, isincoming,
					isincoming ? messageDetails.TextFrom : messageDetails.TextTo);
				ProcessProgressDoStop(CreateStringMessage(messageForLog));
				return true;
			}
			catch (Exception ex)
			{
				string mess = string.Format(
					"Ошибка при обновлении данных о сообщении {0} с темой \"{1}\" от {2}",
					letter.id_Message, letter.Subject, letter.DateOutcoming);
				log.Error(mess, ex);
				ProcessProgressDoStop(CreateErrorMessage(mess, ex));
				// NHibernate database errors roll back and return false. Any other exception keeps
				// the partial edit, records the error text in the letter's ErrorSynchronization
				// and commits, so the method still returns true.
				if (letter == null || ex is NHibernate.Exceptions.GenericADOException)
				{
					t.Rollback();
					messageForLog = PrepareMessageForLetter(false, false, isincoming,
						isincoming ? messageDetails.TextFrom : messageDetails.TextTo);
					return false;
				}
				else
				{
					letter.ErrorSynchronization = mess;
					t.Commit();//квитируем сообщение 
					messageForLog = PrepareMessageForLetter(true, false, isincoming, isincoming ? messageDetails.TextFrom : messageDetails.TextTo);
					ProcessProgressDoStop(CreateStringMessage(messageForLog));
					return true;
				}
			}
		}

		private bool UpdateSignatureServiceDoc(
			string id_ServiceDoc, IUser userAmI)
		{
            // Returns false only when the server has no details or saving fails. With no
            // signatures, the local document is left as it is and the result is true.
            IServiceDocDetails docDetail = Client.connection.GetServiceDocDetails(
                                                id_ServiceDoc, userAmI.id_User);
            if (docDetail == null) return false;
			string signaturesXml = SaveSignatureList(docDetail.Signatures);
			if (!String.IsNullOrEmpty(signaturesXml))
			{
				// The local document is looked up by the server's id. On the path through
				// UpdateDataAfterSigning it was saved earlier by UpdateDocumentInfo.
				IDocument sDoc = m_Home.FindDuplicateDocument(
					docDetail.id_ServiceDoc, em_whoAmI);

				log.Error("сохраняем подписи");
				ITransaction t = m_Home.StartTransaction();
				// Both the user and the document join the transaction before any field is set.
				em_whoAmI.StartEdit(t);
				sDoc.StartEdit(t);

				try
				{
					sDoc.SignaturesXml = signaturesXml;
					sDoc.Signed = docDetail.Signed;
					sDoc.ToSign = docDetail.ToSign;
					t.Commit();//квитируем сообщение 
					log.Error("сохранили успешно");
				}
				catch (Exception ex)
				{
					string mess = string.Format("Ошибка при сохранении подписи к документу {0}",
						id_ServiceDoc);
					log.Error(mess, ex);
					t.Rollback();
					ProcessProgressDoStop(CreateErrorMessage(mess, ex));
					return false;
				}
			}
			return true;
		}

		private bool UpdateDocumentInfo(IServiceDocDetails docDetails,
						IDocument doc, ILetter letter, bool createDoc, ref bool DoStop)
		{
			// Saves a service document, links it to its letter and marks the letter for signing
			// when needed, all in one transaction. DoStop receives the stop flag, and the return
			// value says whether the save went through.
			string messageForLog = string.Empty;
			string signaturesXml = SaveSignatureList(docDetails.Signatures);
			log.Error("сохраняем данные документа");
			ITransaction t = m_Home.StartTransaction();
			try
			{
				// The user joins the transaction because UpdateDateLastEditedDocument may change
				// its date below.
				em_whoAmI.StartEdit(t);
				// doc is replaced by the session copy or the new record, so the catch block sees a
				// non-null doc once this line has run.
				doc = UpdateDocumentInfo(docDetails, doc, createDoc, t);

				// A document that still waits for a signature flags its letter as needing one.
				// This method never clears that flag.
				if (letter != null && docDetails.ToSign && !docDetails.Signed)
				{
					letter.StartEdit(t);
					letter.IsLetterToSign = true;
				}

				// letter can be null when an existing document has no local letter; the link is
				// then cleared.
				doc.Letter = letter;
				doc.SignaturesXml = signaturesXml;

				Client.SetDateIncomingLetter(t, doc, docDetails);

				UpdateDateLastEditedDocument(docDetails.DateLastEdit);

				log.Error("сохранили успешно");
				t.Commit();//квитируем сообщение 

				// Runs after the commit and reads doc.Letter. With no letter, IsReport and
				// IsReplyToReport both return false, so nothing is unpacked.
				ExtractServiceDocToFolder(doc);


				messageForLog = PrepareMessageForDocument(doc, createDoc, true, docDetails.id_Message);
				DoStop = ProcessProgressDoStop(CreateStringMessage(messageForLog));
				return true;
			}
			catch (Exception ex)
			{
				string mess = string.Format("Ошибка при обновлении служебного документа \"{0}\" ({1})",
					docDetails.Subject, docDetails.id_Diadoc);
				log.Error(mess, ex);

				ProcessProgressDoStop(CreateErrorMessage(mess, ex));

				// Once the document record exists, the partial work is committed anyway and the
				// message is worded as a success, but the method still returns false.
				if (doc != null)
				{
					t.Commit();//квитируем сообщение 
					messageForLog = PrepareMessageForDocument(doc, createDoc, true, 
						docDetails.id_Message);
				}
				else
				{
					t.Rollback();
					messageForLog = string.Format("Служебный документ не был {0} : {1} - сообщение {2}",
						createDoc ? "добавлен" : "обновлен",
						docDetails.Subject, docDetails.id_Message);
				}
				DoStop = ProcessProgressDoStop(CreateStringMessage(messageForLog));
				return false;
			}
		}

		private ILetter GetLetterForDocument(ILetter letter, IServiceDocDetails docDetails, bool createDoc)
		{
			if (letter == null)
			{
				if (createDoc)
				{
					ProcessProgressDoStop(CreateStringMessage("Сообщение еще не было получено, добавляем образ сообщения"));
					return CreateEmptyLetter(
								docDetails.id_Message, docDetails.Subject,
								docDetails.DateSent.Value);
				}
			}
			if (letter == null && !createDoc)
			{
				ProcessProgressDoStop(CreateErrorMessage("Сообщение в базе не найдено, документ уже существует!", null));
			}
			return letter;
		}

		/// <summary>
		/// Проосто пустое письмо для того, чтобы иметь возможность хранить служебынй документ
		/// </summary>
		/// <param name="id_Message"></param>
		/// <param name="subject"></param>
		/// <param name="dateSent"></param>
		/// <returns></returns>
		private ILetter CreateEmptyLetter(string id_Message, string subject,
			DateTime dateSent)
		{
			// Creates a minimal incoming letter holding only the id, subject and send date,
			// flagged as new, so that the service document has a letter to point to.
			ILetter letter = null;
			ITransaction t = m_Home.StartTransaction();
			try
			{
				letter = m_Home.AddIncoming(t);
				letter.id_Message = id_Message;
				letter.Subject = subject;
				letter.DateOutcoming = dateSent;
				letter.IsNewOrUpdated = true;
				t.Commit();//квитируем 
			}
			catch (Exception ex)
			{
				// On failure the transaction is rolled back and the error reported. The returned
				// reference is whatever AddIncoming produced, or null if AddIncoming itself threw.
				t.Rollback();
				string mess = string.Format("Ошибка при добавлении образа сообщения {0}", id_Message);
				log.Error(mess, ex);
				ProcessProgressDoStop(CreateErrorMessage(mess, ex));
			}
			return letter;
		}
		#endregion
		#region функции работы с входящими и исходящими письмами

		protected ILetter FindDuplicateLetter(IMessageDetails messageDetails, bool isincoming)
		{
			// Searches use the session copy of the current user.
			IUser user = m_Home.GetUserInSession(em_whoAmI);
			log.ErrorFormat("ищем {0} id_Message{1} в локальной базе",
				isincoming ? "входящее" : "исходящее",
				messageDetails.id_Message);
			// Looks up the letter by id_Message, the workflow-owner flag and the direction type.
			ILetter letter = m_Home.FindDuplicateLetter(messageDetails.id_Message,
								messageDetails.IsWorkflowOwner,
                               isincoming ? Letter.letterType_Incoming : Letter.letterType_Outcoming,
                               user);
			// Outgoing messages get a second lookup by id_SenderMessage when the first one fails;
			// incoming ones do not.
			if (letter == null && !isincoming)
			{
				log.ErrorFormat("сообщение id_Message{0} не найдено, ищем сообщение id_SenderMessage={1}",
					messageDetails.id_Message,
					messageDetails.id_SenderMessage);
				letter = m_Home.FindDuplicateLetter(
								 messageDetails.id_SenderMessage, user);
			}
			log.Error(letter == null ? "сообщение не найдено" : "сообщение найдено");
			return letter;
		}

		/// <summary>
		/// Сохраняет получателей сообщения
		/// </summary>
		/// <param name="recipients"></param>
		/// <param name="result"></param>
		protected IList<ILetterRecipient> GetRecipients(IRecipientsInfo recipients, ref bool result)
		{
			// Groups are handled before individual users. Both add to one list and share the
			// result flag, which is set only when a recipient cannot be found and then holds the
			// stop flag returned by that report.
			log.Error("сохраняем получателей сообщения");
			IList<ILetterRecipient> recipientsList = new List<ILetterRecipient>();
			if (recipients.Groups != null && recipients.Groups.Count > 0)
			{
				GetRecipientsGroups(recipients.Groups, recipientsList, ref result);
			}

			if (recipients.Users != null && recipients.Users.Count > 0)
			{
				GetRecipientsUsers(recipients.Users, recipientsList, ref result);
			}
			log.Error("сохранение получателей завершено");
			return recipientsList;
		}
		#endregion

		protected void ProcessPortionOfReactions()
		{
			// Does nothing when no callback is set.
			if (delegateProcessPortionOfReaction != null)
			{
				delegateProcessPortionOfReaction.Invoke();
			}
		}

		protected virtual string SaveSignatureList(NORROTO.Kernel.ISignatureList signatures)
		{
			// The converter gets the user cache, so signers already seen in this run are reused.
			// When it returns null, the method returns a null XML string, and callers store that
			// as is.
			NORROTO.NHiber.SignatureList signList = Converter.ConvertSignatureList(m_Home, signatures, UpdatedListUsers, null);
			if (signList != null)
			{
				return signList.ToXmlString();
			}
			return null;
		}
		#region вложения
		protected virtual string SaveAttachment(IMessageDetails messageDetails, bool isIncoming, bool isSave, ref string saveWithError)
		{
			// Target folder: the files root, the user's folder name, "in" or "out", then
			// id_Message, for example <root>\<user>\in\<id>.
			string pathForAttachments = GetPathForAttachments(isIncoming);
			string pathForMessage = Path.Combine(pathForAttachments, messageDetails.id_Message);
			// Rejects ids that would leave the attachments folder after the path is normalized,
			// such as ".." parts or an absolute path. The check runs even when nothing is saved.
			if (!IsPathInsideFolder(pathForMessage, pathForAttachments))
			{
				throw new InvalidOperationException(string.Format(
					"Недопустимый идентификатор сообщения \"{0}\" для папки вложений", messageDetails.id_Message));
			}
			if (isSave)
			{
				// An existing folder for this message is renamed out of the way first, so a new
				// download starts with an empty folder.
				if (Directory.Exists(pathForMessage))
				{
					MoveOldDirectoryMessage(pathForMessage);
				}
				Directory.CreateDirectory(pathForMessage);
				ProcessProgressDoStop(CreateStringMessage("Сохраняем вложения в \"{0}\"",
					Global.ShowPathInLog ? pathForMessage : pathForMessage.Replace(m_FilesFolderPath, "")));
				SaveAttachmentPortions(
					messageDetails.id_Message,
					messageDetails.Attachments,
					pathForMessage,
					ref saveWithError);
			}
			// The path is returned in both modes. ConvertAttachments uses it to build each stored
			// file name.
			return pathForMessage;
		}

		private static bool IsPathInsideFolder(string path, string folder)
		{
			// Both paths are made absolute, and the folder gets exactly one trailing separator
			// before a case-insensitive prefix test. Example: folder C:\a\in and path
			// C:\a\in\..\out resolve to C:\a\out, which does not start with C:\a\in\, so the test
			// fails. The trailing separator also stops C:\a\in2 from passing.
			string fullFolder = Path.GetFullPath(folder).TrimEnd(
				Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
		}

		private bool MoveOldDirectoryMessage(string dirMessage)
		{
			// Returns false when the rename fails; the error is reported and logged.
			bool result = true;
			ProcessProgressDoStop(CreateStringMessage("Папка с вложениями уже существует: \"{0}\"", dirMessage));
			// The new name is the old path plus ".mv." and a timestamp in the yy.MM.dd.hh.mm.ss
			// format, where hh is the 12-hour clock.
			string dir = string.Format("{0}.mv.{1}", dirMessage, DateTime.Now.ToString("yy.MM.dd.hh.mm.ss"));
			ProcessProgressDoStop(CreateStringMessage("Перемещаем в: \"{0}\"", dir));
			try
			{
				Directory.Move(dirMessage, dir);
			}
			catch (Exception ex)
			{
				result = false;
				ProcessProgressDoStop(CreateErrorMessage("Не удалось переместить", ex));
				log.Error("Ошибка при сохранении вложений", ex);
			}
			return result;
		}

		private void SaveAttachmentPortions(string id_Message, IAttachmentList attachments, string pathForAttachment,
				ref string saveWithError)
		{
            // Attachments are numbered by their position in the server list. The number also
            // advances for skipped ones, so it keeps matching the server's index in
            // SaveAttachmentPart and GetReceivedAttachments.
            int AttachmentNumber = 0;

			foreach (NORROTO.Kernel.IAttachment attachment in attachments)
			{
				long fileSize = attachment.Size;
				long positionFile = 0;
				long readFileBytes = 0;
                int portionSize;
				string attachmentFilePath = Path.Combine(pathForAttachment, attachment.FileName);
				// Copy of the error text so far. Comparing against it tells whether this
				// attachment added an error.
				string errorBefore = saveWithError;
				// A file name that resolves outside the message folder is not requested at all.
				if (!IsPathInsideFolder(attachmentFilePath, pathForAttachment))
				{
					// saveWithError builds up across all attachments. Each file only reacts to
					// text added while that file is handled.
					saveWithError += string.Format("Недопустимое имя файла вложения \"{0}\"", attachment.FileName);
					log.Error(string.Format("Недопустимое имя файла вложения \"{0}\" для сообщения {1}",
							attachment.FileName, id_Message));
					ProcessProgressDoStop(CreateErrorMessage(saveWithError));
					AttachmentNumber++;
					continue;
				}
				ProcessProgressDoStop(CreateStringMessage("сохраняем вложение \"{0}\" размером {1}", attachment.FileName, fileSize));
				// Downloads in portions of at most Client.MaxAttachmentPortionSize bytes. Example:
				// size 250 with a limit of 100 requests 0–100, then 100–200, then 200–250, and
				// stops at 250. A zero-byte file still makes one request of length 0, because the
				// loop tests its condition at the end.
				do
				{
					readFileBytes = positionFile;
					long futureBytes = fileSize - readFileBytes;
					// Math.Min works on longs before the cast, so the int portion never exceeds
					// the limit even for files larger than int.MaxValue.
					portionSize = (int)Math.Min(futureBytes, (long)Client.MaxAttachmentPortionSize);
                    SaveAttachmentPortion(id_Message, attachment.FileName, AttachmentNumber, pathForAttachment,
							readFileBytes, portionSize,
							ref saveWithError);
					// An error in this file ends this file's loop, so a
					// broken stream is never checked against its hash.
					if (saveWithError != errorBefore)
					{
						break;
					}
					positionFile = readFileBytes + portionSize;
				} while (positionFile < fileSize);

				// The hash is checked only when no portion of this file failed.
				if (saveWithError == errorBefore)
				{
                    CheckUploadFile(id_Message, AttachmentNumber, attachmentFilePath, ref saveWithError);
				}

                AttachmentNumber++;
			}
		}

        private void SaveAttachmentPortion(
            string id_Message, string fileName, int attachmentNumber, string pathForAttachment,
			long position, int portionSize, ref string saveWithError)
		{
			try
			{
				// Each portion is written into the folder by the server call itself; this method
				// only reports errors.
				log.ErrorFormat("сохранияем {0} байтов начиная с {1} в \"{2}\" файл \"{3}\"",
						portionSize, position, pathForAttachment, fileName);
				Client.connection.SaveAttachmentPart(id_Message, attachmentNumber, pathForAttachment, position, portionSize);
			}
			catch (Exception ex)
			{
				log.Error(string.Format("Ошибка при сохранении файла \"{0}\" для сообщения {1}",
						fileName, id_Message), ex);
				// Errors are appended, not replaced, and the whole accumulated text is reported,
				// so later messages repeat earlier errors.
				saveWithError += string.Format("Ошибка при сохранении файла \"{0}\" - {1}", fileName, ex.Message);
				if (!string.IsNullOrEmpty(saveWithError))
				{
					ProcessProgressDoStop(CreateErrorMessage(saveWithError));
				}
			}
		}

        private void CheckUploadFile(
            string id_Message, int attachmentNumber, string fullFileName, ref string saveWithError)
        {
            // A hash mismatch is added to the same error text, which becomes the letter's
            // ErrorSynchronization through UpdateAttachments.
            log.ErrorFormat("проверяем контрольную сумму полученого файла \"{0}\"", fullFileName);
            if (!CheckUploadFile(id_Message, attachmentNumber, fullFileName))
            {
                saveWithError += string.Format("Контрольная сумма полученного файла \"{0}\" неверна", fullFileName);
                log.Error(string.Format("Неверна контрольная сумма файла \"{0}\" для сообщения {1}",
                        fullFileName, id_Message));
                if (!string.IsNullOrEmpty(saveWithError))
                {
                    ProcessProgressDoStop(CreateErrorMessage(saveWithError));
                }
            }
        }

        private bool CheckUploadFile(
            string id_Message, int AttachmentNumber, string fullFileName)
        {
            // Opens the downloaded file read-only and compares its MD5 hash with the hash the
            // server lists at the same attachment index. The received-attachments list is fetched
            // again for every file.
            using (FileStream request = new FileStream(
                fullFileName,
                FileMode.Open,
                FileAccess.Read))
            {
                IReceivedAttachmentList attachments = Client.connection.GetReceivedAttachments(em_whoAmI.id_User, id_Message);
                request.Seek(0, SeekOrigin.Begin);
                return Client.GetMd5Hash(request) == attachments[AttachmentNumber].Hash;
            }            
        }

		protected string GetPathForAttachments(bool isIncoming)
		{
			// Same layout as in SaveAttachment, without the message id. Outgoing posts use it too.
			return Path.Combine(m_FilesFolderPath, em_whoAmI.UserFolderName,
					isIncoming ? "in" : "out");
		}
		#endregion
		#region работа с группами писем

        /// <summary>
        /// Сохраняет папку
        /// </summary>
        protected bool GetLetterGroups()
        {
            // Pulls the user's letter folders from the server, updates each one, then deletes
            // local folders that are no longer listed. Returns the stop flag, and skips the
            // deletion pass when a stop was requested.
            bool DoStop = false;

            IList<NORROTO.IGroupBase> letterGroupsIds = new List<NORROTO.IGroupBase>();

            if (ProcessProgressDoStop(CreateStringMessage("Обновляем папки писем")))
            {
                return DoStop;
            }

            // Новый метод работы с папками на сервере
            IMessageGroupList groupList = Client.connection.GetMessageGroups(em_whoAmI.id_User);
            if (DoStop = ProcessProgressDoStop(
                    CreateInfoCountMessage(groupList.Count,
                        "папку", "папки", "папок")))
            {
                return DoStop;
            }
            for (int i = 0; i < groupList.Count; i++)
            {
                IMessageGroup group = groupList[i];
                DoStop = ProcessProgressDoStop(CreateStringMessage(
                    string.Format("обновляем папку {0} \"{1}\"", group.id_Group, group.Name)));
                if (DoStop) break;
                // Folders that fail to convert come back as null and are left out of the list
                // passed to DeleteOldLetterGroups.
                ILetterGroup letterGroup = UpdateLetterGroup(group, ref DoStop);
                if (letterGroup != null)
                {
                    letterGroupsIds.Add(letterGroup);
                }
                if (DoStop) break;
            }
            if (DoStop)
            {
                return DoStop;
            }
            // Runs only after every folder was processed without a stop, so the list of kept
            // folders is complete.
            DeleteOldLetterGroups(m_Home, em_whoAmI, letterGroupsIds, ref DoStop);
            return DoStop;
        }

        /// <summary>
        ///  Обновляет содержимое одной папки
        /// </summary>
        /// <param name="groupDetail"></param>
        /// <param name="DoStop"></param>
        /// <returns></returns>
        private ILetterGroup UpdateLetterGroup(IMessageGroup groupDetail, ref bool DoStop)
        {
            // Saves the folder record first, then syncs its letters.
            ILetterGroup letterGroup = null;
            try
            {
                letterGroup = Converter.ConvertAndSaveLetterGroup(               
                                m_Home, groupDetail, em_whoAmI, null);

                // Если папка не фильтр, то проверить содержимое
                if (!string.IsNullOrEmpty(letterGroup.FilterXml))
                {
                    // Folders with a non-empty FilterXml return here without touching their
                    // letters. Only folders without a filter get their content compared.
                    DoStop = ProcessProgressDoStop(CreateStringMessage("обновили успешно"));
                    return letterGroup;
                }

                // The current letters are copied first because AddLetter and DeleteLetter change
                // group.Letters during the sync.
                List<ILetter> oldLetters = new List<ILetter>();
                foreach (ILetter letter in letterGroup.Letters)
                {
                    oldLetters.Add(letter);
                }
                DoStop = UpdateLetterInLetterGroup(letterGroup, oldLetters);
            }
            catch (Exception ex)
            {
                // The error is reported but stops the loop only if the follow-up progress call
                // returns the stop flag. A folder converted before the failure is still returned.
                string mess = string.Format(
                "Ошибка при обновлении папки сообщений \"{0}\" ({1})",
                groupDetail.Name, groupDetail.id_Group);
                log.Error(mess, ex);
                ProcessProgressDoStop(CreateErrorMessage(mess, ex));
                DoStop = ProcessProgressDoStop(CreateStringMessage("папка не была обновлена"));
            }
            return letterGroup;
        }

        private bool UpdateLetterInLetterGroup(ILetterGroup group,
                                                   IList<ILetter> listOldLetters)
        {
            // Makes a folder's letters match the server's id list in one transaction: local
            // letters that are listed but missing are added, then old letters that are no longer
            // listed are removed.
            string[] listIdMessages = new string[0];

            ITransaction t = m_Home.StartTransaction();
            try
            {
                // The user is reloaded into the current session before the searches.
                em_whoAmI = m_Home.GetUserInSession(em_whoAmI);

                listIdMessages = Client.connection.GetIdMessagesForGroup(
                                    em_whoAmI.id_User, group.id_Group);

                // A null list means there is nothing to apply: the transaction is dropped and
                // success is reported. An empty array instead removes every old letter.
                if (listIdMessages == null)
                {
                    t.Rollback();
                    return ProcessProgressDoStop(CreateStringMessage("обновили успешно"));
                }

                for (int i = 0; i < listIdMessages.Length; i++)
                {
                    ILetter letter = null;

                    // Each id is looked up with type 2 first and type 1 as a fallback. Ids with no
                    // local letter are skipped.
                    if ((letter = m_Home.FindDuplicateLetter(listIdMessages[i], true,
                            2, em_whoAmI)) == null)
                    {
                        letter = m_Home.FindDuplicateLetter(listIdMessages[i], true,
                                                            1, em_whoAmI);
                    }
                    if (letter != null)
                    {
                        // Client.FolderContainsLetter keeps a letter from being added twice.
                        if (!Client.FolderContainsLetter(letter, group.Letters))
                        {
                            group.AddLetter(letter, m_Home);
                        }
                    }
                }

                // Убрать лишние письма
                foreach (ILetter letter in listOldLetters)
                {
                    // Only the copy taken before the sync is checked, so letters added just now
                    // are never removed here.
                    if (!GroupContainsId(letter.id_Message, listIdMessages))
                    {
                        group.DeleteLetter(letter, m_Home);
                    }
                }
                t.Commit();//квитируем сообщение 
                return ProcessProgressDoStop(CreateStringMessage("обновили успешно"));
            }
            catch (Exception ex)
            {
                string mess = string.Format(
                "Ошибка при обновлении содержимого папки сообщений  \"{0}\" ({1})", 
                    group.GroupName, group.id_Group);
                log.Error(mess, ex);
                t.Rollback();
                ProcessProgressDoStop(CreateErrorMessage(mess, ex));
                return ProcessProgressDoStop(CreateStringMessage("папка не была обновлена"));
            }
        }

        private void DeleteOldLetterGroups(
            IHomeBase home, IUser userWhoAmI,
            IList<NORROTO.IGroupBase> listGroup, ref bool DoStop)
        {
            // Deletes the user's local letter folders that are not user or system local groups and
            // that Converter.FolderWasDeleted reports as missing from the server list.
            if (ProcessProgressDoStop(CreateStringMessage("Удаляем старые папки писем")))
            {
                return;
            }

            IList letterGroupsInHome = home.GetLetterGroupsByIdUser(
                ((NORROTO.NHiber.IUserProxy)userWhoAmI).UserId);

            ITransaction t = home.StartTransaction();
            try
            {
                int count = 0;
                // A stop request breaks the loop, but the commit below still runs, so folders
                // deleted up to that point stay deleted.
                foreach (ILetterGroup group in letterGroupsInHome)
                {
                    if (!(group.isUserOrSystemLocalGroup) && Converter.FolderWasDeleted(group, listGroup))
                    {
                        DoStop = ProcessProgressDoStop(CreateStringMessage(
                            string.Format("удаляем папку {0} \"{1}\"", group.id_Group, group.GroupName)));
                        if (DoStop) break;
                        GroupClientOrLetter.DeleteGroups(group, t, home);
                        count++;
                    }
                }
                t.Commit();//квитируем сообщение 
                DoStop = ProcessProgressDoStop(CreateStringMessage(
                    count > 0 ? "папки удалены" : "нет старых папок"));
            }
            catch (Exception ex)
            {
                t.Rollback();
                // The error text lists every local folder of the user, because the failing one is
                // not tracked.
                StringBuilder message = new StringBuilder("Ошибка при удалении папок сообщений:");
                foreach (ILetterGroup group in letterGroupsInHome)
                {
                    message.AppendLine(string.Format(
                        "\"{0}\" ({1})", group.GroupName, group.id_Group));
                }
                log.Error(message.ToString(), ex);
                ProcessProgressDoStop(CreateErrorMessage(message.ToString(), ex));
                DoStop = ProcessProgressDoStop(CreateStringMessage("папки не были удалены"));
            }
        }
		#endregion
		#region работа с группами контрагентов

		/// <summary>
        /// Обновляем все папки абонентов из Диадока в свою базу
		/// </summary>
		protected bool GetClientGroups()
		{
            // Same flow as GetLetterGroups, for client folders: fetch them, update each one, then
            // delete local ones that are not in the list.
            bool DoStop = false;

            IList<NORROTO.IGroupBase> clientGroupsIds = new List<NORROTO.IGroupBase>();

            if (ProcessProgressDoStop(CreateStringMessage("Обновляем папки абонентов")))
            {
                return DoStop;
            }

            IContragentGroupList groupList = Client.connection.GetContragentGroups(em_whoAmI.id_User);
            if (DoStop = ProcessProgressDoStop(CreateInfoCountMessage(groupList.Count,
                                    "папку", "папки", "папок")))
            {
                return DoStop;
            }
            for (int i = 0; i < groupList.Count; i++)
            {
                IContragentGroup group = groupList[i];
                DoStop = ProcessProgressDoStop(CreateStringMessage(
                    string.Format("обновляем папку {0} \"{1}\"", group.id_Group, group.Name)));
                if (DoStop) break;
                IClientGroup clientGroup = UpdateClientGroup(group, ref DoStop);
                // A folder that failed to convert is left out of the list, as for letter folders.
                if (clientGroup != null)
                {
                    clientGroupsIds.Add(clientGroup);
                }
                if (DoStop) break;
            }
            if (DoStop)
            {
                return DoStop;
            }
            DeleteOldClientGroups(m_Home, em_whoAmI, clientGroupsIds, ref DoStop);
            return DoStop;
		}

        /// <summary>
        ///  Обновляет содержимое одной папки
        /// </summary>
        /// <param name="groupDetails"></param>
        /// <param name="DoStop"></param>
        /// <returns></returns>
        private IClientGroup UpdateClientGroup(IContragentGroup groupDetails, ref bool DoStop)
        {
            // Mirrors UpdateLetterGroup. Folders with a filter return early; the others have their
            // clients synced against a copy of the current members.
            IClientGroup clientGroup = null;
            try
            {
                clientGroup = Converter.ConvertAndSaveClientGroup
                                                (m_Home, groupDetails, em_whoAmI, null);

                // Если папка не фильтр, то проверить содержимое
                if (!string.IsNullOrEmpty(clientGroup.FilterXml))
                {
                    DoStop = ProcessProgressDoStop(CreateStringMessage("обновили успешно"));
                    return clientGroup;
                }

                List<IEconomicMember> oldClients = new List<IEconomicMember>();
                foreach (IEconomicMember client in clientGroup.Clients)
                {
                    oldClients.Add(client);
                }
                DoStop = UpdateClientInClientGroup(clientGroup, oldClients);
            }
            catch (Exception ex)
            {
                string mess = string.Format(
                    "Ошибка при обновлении папки абонентов \"{0}\" ({1})",
                    groupDetails.Name, groupDetails.id_Group);
                log.Error(mess, ex);
                ProcessProgressDoStop(CreateErrorMessage(mess, ex));
                DoStop = ProcessProgressDoStop(CreateStringMessage("папка не была обновлена"));
            }
            return clientGroup;
        }

        private bool UpdateClientInClientGroup(IClientGroup group,
                                                 IList<IEconomicMember> listOldClient)
        {
            string[] listIdClients = new string[0];

            // Client ids are looked up with FindDuplicate and no other key, and unknown ids are
            // skipped. The rules for a null list and for removals match UpdateLetterInLetterGroup.
            ITransaction t = m_Home.StartTransaction();
            try
            {
                listIdClients = Client.connection.GetIdClientsForGroup(
                                    em_whoAmI.id_User, group.id_Group);

                if (listIdClients == null)
                {
                    t.Rollback();
                    return ProcessProgressDoStop(CreateStringMessage("обновили успешно"));
                }

                for (int i = 0; i < listIdClients.Length; i++)
                {
                    IEconomicMember client = null;

                    client = m_Home.FindDuplicate(
                                            null, listIdClients[i]) as IEconomicMember;

                    if (client != null && !Client.FolderContainsClient(client, group.Clients))
                    {
                        group.AddClient(client, m_Home);
                    }
                }

                // Убрать лишних абонентов
                foreach (IEconomicMember client in listOldClient)
                {
                    if (!GroupContainsId(client.id_Client, listIdClients))
                    {
                        group.DeleteClient(client, m_Home);
                    }
                }
                t.Commit();//квитируем сообщение 
                return ProcessProgressDoStop(CreateStringMessage("обновили успешно"));
            }
            catch (Exception ex)
            {
                string mess = string.Format(
                "Ошибка при обновлении содержимого папки абонентов \"{0}\" ({1})",
                    group.GroupName, group.id_Group);
                log.Error(mess, ex);
                t.Rollback();
                ProcessProgressDoStop(CreateErrorMessage(mess, ex));
                return ProcessProgressDoStop(CreateStringMessage("папка не была обновлена"));
            }
        }

        /// <summary>
        /// Удаляет в нашей базе те папки абонентов, которые не пришли от Диадок
        /// </summary>
        /// <param name="home"></param>
        /// <param name="userWhoAmI"></param>
        private void DeleteOldClientGroups(
            IHomeBase home, IUser userWhoAmI,
            IList<NORROTO.IGroupBase> listGroup, ref bool DoStop)
        {
            if (ProcessProgressDoStop(CreateStringMessage("удаляем старые папки абонентов")))
            {
                return;
            }

            // Same rules as DeleteOldLetterGroups, applied to the user's client folders.
            IList letterGroupsInHome = home.GetClientGroupsByIdUser(
                ((NORROTO.NHiber.IUserProxy)userWhoAmI).UserId);
            ITransaction t = home.StartTransaction();
            try
            {
                int count = 0;
                foreach (IClientGroup group in letterGroupsInHome)
                {
                    if (!(group.isUserOrSystemLocalGroup) && Converter.FolderWasDeleted(group, listGroup))
                    {
                        DoStop = ProcessProgressDoStop(CreateStringMessage(
                            string.Format("удаляем папку {0} \"{1}\"", group.id_Group, group.GroupName)));
                        if (DoStop) break;
                        GroupClientOrLetter.DeleteGroups(group, t, home);
                        count++;
                    }
                }
                t.Commit();//квитируем сообщение 
                DoStop = ProcessProgressDoStop(CreateStringMessage(
                    count > 0 ? "папки удалены" : "нет старых папок"));
            }
            catch (Exception ex)
            {
                t.Rollback();
                StringBuilder message = new StringBuilder("Ошибка при удалении папок абонентов:");
                foreach (IClientGroup group in letterGroupsInHome)
                {
                    message.AppendLine(string.Format(
                        "\"{0}\" ({1})", group.GroupName, group.id_Group));
                }
                log.Error(message.ToString(), ex);
                ProcessProgressDoStop(CreateErrorMessage(message.ToString(), ex));
                DoStop = ProcessProgressDoStop(CreateStringMessage("папки не были удалены"));
            }
        }

        private bool GroupContainsId(string id, string[] listId)
        {
            // Linear, case-sensitive ordinal search; the list must not be null.
            for (int i = 0; i < listId.Length; i++)
            {
                if (listId[i] == id)
                {
                    return true;
                }
            }
            return false;
        }
		#endregion
		#region получатели

		/// <summary>
		/// Сохраняет групповых получателей сообщения
		/// </summary>
		/// <param name="recipients"></param>
		/// <param name="rlist"></param>
		protected void GetRecipientsGroups(IRecipientGroupList recipients,
				IList<ILetterRecipient> rlist, ref bool result)
		{
			log.Error("сохраняем группы-получатели сообщения");

			Letter_Recipient recip_rec;
			foreach (IRecipientGroup recipient in recipients)
			{
				log.ErrorFormat(
						"группа-получатель id_group_{0}",
						recipient.id_Group);
				recip_rec = new Letter_Recipient();
				// The cache is checked first. On a miss the group is fetched and saved through
				// Client.SaveGroup, and it is cached only if that succeeded.
				recip_rec.Group = UpdatedListUserGroups[recipient.id_Group] as IGroup;
				if (recip_rec.Group == null)
				{
					recip_rec.Group = Client.SaveGroup(m_Home, recipient.id_Group);
					if (recip_rec.Group != null)
					{
						UpdatedListUserGroups.Add(recipient.id_Group, recip_rec.Group);
					}
				}

				// A missing group is left out of the list, and result takes the stop flag returned
				// by the report. The remaining recipients are still processed.
				if (recip_rec.Group == null)
				{
					result = ProcessProgressDoStop(CreateStringMessage(
						string.Format("группа {0} абонента {1} не найдена",
							recipient.id_Group, recipient.id_Client)));
				}
				else
				{
					rlist.Add(recip_rec);
				}

				if (recip_rec.Group != null)
				{
					log.ErrorFormat(
						"найдна группа пользователей id_group_{0} {1}",
						recip_rec.Group.id_Group, recip_rec.Group.GroupName);
				}
			}
			log.Error("сохранение завершено");
		}

		/// <summary>
		/// Сохраняет индивидуальных получателей сообщения
		/// </summary>
		/// <remarks>
		/// Делаем запрос в Диадок на получение пользователя, с указанным id, 
		/// если этого пользователя в Home нет (иначе получим две записи с одинаковым id)
		/// </remarks>
		/// <param name="recipients"></param>
		/// <param name="rlist"></param>
		protected void GetRecipientsUsers(IRecipientUserList recipients,
				IList<ILetterRecipient> rlist, ref bool result)
		{
			// Only recipients marked Individual are handled; the rest are skipped without a
			// message.
			log.Error("сохраняем пользователей-получателей сообщения");

			Letter_Recipient recip_rec;

			foreach (IRecipientUser recipient in recipients)
			{
				if (recipient.Individual)
				{
					log.ErrorFormat("получатель id_user_{0}",
							recipient.id_User);
					recip_rec = new Letter_Recipient();
					// The cache is checked first. On a miss the contact is saved through
					// Client.SaveContact, and it is cached when found.
					recip_rec.Recipient = UpdatedListUsers[recipient.id_User] as IUser;
					if (recip_rec.Recipient == null)
					{
						Client.connection.GetUserDetails(recipient.id_User);
						recip_rec.Recipient = Client.SaveContact(m_Home, recipient.id_User, null);
						if (recip_rec.Recipient != null)
						{
							UpdatedListUsers.Add(recipient.id_User, recip_rec.Recipient);
						}
					}

					if (recip_rec.Recipient == null)
					{
						result = ProcessProgressDoStop(CreateStringMessage(
							string.Format("пользователь {0} абонента {1} не найден",
								recipient.id_User, recipient.id_Client)));
					}
					else
					{
						rlist.Add(recip_rec);
					}

					if (recip_rec.Recipient != null)
					{
						log.ErrorFormat(
							"найден пользователь id_user_{0} {1}",
							recip_rec.Recipient.id_User, recip_rec.Recipient.UserName);
					}
				}
			}
			log.Error("сохранение завершено");
		}

		protected IUser GetFromMessage(IMessageDetails messageDetails, ref bool DoStop)
		{
			// Finds the sender: a cached user, else the current user when the id is the user's
			// own, else a saved contact. A sender that is found is cached under its id. A missing
			// one sets DoStop from the report and returns null.
			IUser from = UpdatedListUsers[messageDetails.From.id_User] as IUser;
			if (from == null)
			{
				if (em_whoAmI.id_User != messageDetails.From.id_User)
				{
					from = Client.SaveContact(m_Home, messageDetails.From.id_User, null);
				}
				else
				{
					from = em_whoAmI;
				}

				if (from == null)
				{
					DoStop = ProcessProgressDoStop(CreateStringMessage(
						string.Format("пользователь {0} не найден", messageDetails.From.id_User)));
				}
				else
				{
					UpdatedListUsers.Add(from.id_User, from);
				}
			}
			return from;
		}

		#endregion

		protected bool UpdateLetter(IMessageDetails messageDetails)
		{
			// Entry point for each server message. It picks the direction, finds the local copy
			// and creates one if none exists. Any exception is reported and turned into the stop
			// flag.
			bool DoStop = false;
			try
			{
				bool isincoming = em_whoAmI.id_User != messageDetails.From.id_User;
				ILetter letter = FindDuplicateLetter(messageDetails, isincoming);
				bool createLetter = letter == null;
				DoStop = UpdateLetter(messageDetails, isincoming, createLetter, letter);
			}
			catch (Exception ex)
			{
				string mess = string.Format("Ошибка при обновлении сообщения {0}",
					messageDetails.id_Message);
				log.Error(mess, ex);
				DoStop = ProcessProgressDoStop(CreateErrorMessage(mess, ex));
			}
			return DoStop;
		}

		protected bool UpdateLetter(IMessageDetails messageDetails, bool isincoming, bool createLetter,
						ILetter letter)
		{
			bool DoStop = false;
			IUser from = null;
			IList<ILetterRecipient> recipients = null;
			// Sender and recipients are resolved only when the letter is new, marked
			// isEmptyLetter, or m_UpdateAll is set. Otherwise they stay null and only the changing
			// fields are applied. letter is read only when createLetter is false.
			if (createLetter || m_UpdateAll || letter.isEmptyLetter)
			{
				from = GetFromMessage(messageDetails, ref DoStop);
				if (DoStop) 
					return DoStop;

				// A stop during the sender or recipient lookup returns before anything is saved.
				recipients = GetRecipients(messageDetails.To, ref DoStop);
				if (DoStop)
					return DoStop;
			}
			string signaturesXml = SaveSignatureList(messageDetails.Signatures);
			DoStop = UpdateLetter(messageDetails, isincoming, createLetter, letter,
					from, recipients, signaturesXml);
			return DoStop;
		}

		protected bool UpdateLetter(
			IMessageDetails messageDetails, bool isincoming, bool createLetter,
			ILetter letter, IUser em_from, IList<ILetterRecipient> recipients,
			string signaturesXml)
		{
			log.Error("сохраняем данные сообщения");
			string messageForLog = string.Empty;

			// The user joins the transaction because UpdateDateLastEditedLetter may move its date.
			ITransaction t = m_Home.StartTransaction();
			em_whoAmI.StartEdit(t);
			try
			{
                // Adds a new letter, or attaches the existing one to the session, and increments
                // add_count or update_count.
                letter = CreateLetter(t, letter, createLetter, isincoming);

                UpdateLetter(messageDetails, isincoming, createLetter, letter, 
                             em_from, recipients, signaturesXml, t);

                // The date moves to the message's DateLastEdit only if that is later than the
                // stored value.
                UpdateDateLastEditedLetter(messageDetails.DateLastEdit);

                t.Commit();//квитируем сообщение 
                log.Error("сохранили успешно");
                // File work happens after the commit: the letter info is saved when auto-save is
                // on, then report-related letters are unpacked.
                SaveLetterInfoToFolder(letter, createLetter);
                ExtractMessageToFolder(letter, createLetter);
                messageForLog = PrepareMessageForLetter(true, createLetter, isincoming,
                    isincoming ? messageDetails.TextFrom : messageDetails.TextTo);
                return ProcessProgressDoStop(CreateStringMessage(messageForLog));
			}
			catch (Exception ex)
			{
				string mess = string.Format("Ошибка при сохранении данных о сообщении {0}",
					messageDetails.id_Message);
				log.Error(mess, ex);
				ProcessProgressDoStop(CreateErrorMessage(mess, ex));
				// Database errors roll back everything, including the date change. Other errors
				// still advance the date, store the error on the letter and commit, and the
				// progress text then reads as saved.
				if (letter == null || ex is NHibernate.Exceptions.GenericADOException)
				{
					t.Rollback();
					messageForLog = PrepareMessageForLetter(false, createLetter, isincoming,
						isincoming ? messageDetails.TextFrom : messageDetails.TextTo);
				}
				else
				{
					UpdateDateLastEditedLetter(messageDetails.DateLastEdit);
					letter.ErrorSynchronization = mess;
					t.Commit();//квитируем сообщение 
					messageForLog = PrepareMessageForLetter(true, createLetter, isincoming,
						isincoming ? messageDetails.TextFrom : messageDetails.TextTo);
				}
				return ProcessProgressDoStop(CreateStringMessage(messageForLog));
			}
		}

        private void UpdateLetter(IMessageDetails messageDetails, bool isincoming, bool createLetter,
                                  ILetter letter, IUser em_from, IList<ILetterRecipient> recipients,
                                  string signaturesXml, ITransaction t)
        {
            // Signatures are stored on every update path.
            letter.SignaturesXml = signaturesXml;
            // Письмо подпадает под признак входящее и редактир-е, если это входящее и
            // входящее письмо не с подтвержденным статусом доставки, статусом получения, 
            // статусом просрочено, статусом доставлено, статусом отказа.
            letter.IsNewOrUpdated = IsNewOrUpdatedLetter(messageDetails, isincoming);

            // New letters, letters marked isEmptyLetter and m_UpdateAll get a full conversion.
            // Otherwise only state, archive, signing, note and plan fields change.
            if (createLetter || m_UpdateAll || letter.isEmptyLetter)
            {
                UpdateLetter(messageDetails, isincoming, createLetter, letter.isEmptyLetter, letter, em_from, recipients, t);
            }    
            else
            {
                SetMessageChangingInfo(messageDetails, letter);
            }
        }

        private void UpdateLetter(IMessageDetails messageDetails, bool isincoming, bool createLetter,
                                bool isEmpty, ILetter letter, IUser em_from, IList<ILetterRecipient> recipients, ITransaction t)
        {
            // The sender is set from its session copy before the conversion.
            letter.From = m_Home.GetUserInSession(em_from);
            ConvertMessageToLetter(messageDetails, em_from, recipients, isincoming, letter, t);
            //Обновляем информацию о вложениях, только при создании письма, 
            //обновлении одного из вложений или обновлении базы, например, после удаления письма
            //т.к. папки с вложениями не сохраняются при обсчетах в базе
            //Загрузка вложений с сервера при обновлении одного из вложений происходит в
            //методе SaveReceivedAttachment
            if (createLetter || !string.IsNullOrEmpty(letter.ErrorSynchronization) || isEmpty || m_UpdateAll)
            {
                // Attachments are synced again for new letters, letters marked isEmptyLetter,
                // m_UpdateAll, or a letter whose earlier sync left an error. isEmptyLetter is
                // passed as createLetter, so those letters get their files downloaded. The result
                // replaces ErrorSynchronization, so a clean pass clears an earlier error.
                letter.ErrorSynchronization =
                    UpdateAttachments(letter, messageDetails, isincoming, isEmpty ? true : createLetter);
            }
        }

        private bool IsNewOrUpdatedLetter(IMessageDetails messageDetails, bool isincoming)
        {
            //входящие, с подтвержденным статусом доставки, статусом получения, статусом отказа
            string[] states = new string[] { "g", "u", "e", "r", "w", "t", "s", "p", "d" };
            
            // True only for incoming letters whose state code is in the fixed list; outgoing
            // letters are never flagged.
            return isincoming && states.Contains(messageDetails.State);
        }

		protected void ConvertMessageToLetter(IMessageDetails messageDetails, IUser em_from,
				IList<ILetterRecipient> recipients, bool isincoming, ILetter letter, ITransaction t)
		{
			//При обновлении письма и получателей нужно создавать
			SetRecipients(letter, recipients);

			// Runs before SetMessageInfo because IsReport and IsReportIncoming are derived from
			// letter.ServiceBox there.
			SetServiceBox(messageDetails, letter, t);

			SetMessageInfo(messageDetails, letter);
		}

        private void SetMessageInfo(IMessageDetails messageDetails, ILetter letter)
        {
            // Constant fields are set first, then the changing ones. The changing part is also
            // used on its own for state-only updates.
            SetMessageConstantInfo(messageDetails, letter);
            SetMessageChangingInfo(messageDetails, letter);
        }

        private void SetMessageConstantInfo(IMessageDetails messageDetails, ILetter letter)
        {
            log.Error("заполняем постоянные поля сообщения");
            letter.id_Message = messageDetails.id_Message;
            letter.id_ReplyTo = messageDetails.id_ReplyTo;
            letter.id_Workflow = messageDetails.id_Workflow;
            letter.id_Diadoc = messageDetails.id_Diadoc;
            letter.id_MethodOfDelivery = messageDetails.id_MethodOfDeliveryMessages;
            letter.DateOutcoming = messageDetails.DateSent;
            letter.Subject = messageDetails.Subject;
            // Encrypted messages keep the package in EncryptedPackage, while plain ones store Body
            // in hEncryptedPackage, so each update writes only one of the two.
            letter.IsEncrypt = messageDetails.EncryptedPackage != null;//это сообщение зашифровали? с 14.11.2013
            if (messageDetails.EncryptedPackage == null)
            {
                letter.hEncryptedPackage = messageDetails.Body;
            }
            else
            {
                letter.EncryptedPackage = messageDetails.EncryptedPackage;
            }
            letter.IsWorkflowOwner = messageDetails.IsWorkflowOwner;
            letter.id_Reaction = messageDetails.id_Reaction;
            letter.ReportFormName = messageDetails.ReportFormName;
            letter.ReportType = messageDetails.ReportType;
            letter.ReportIntervalStartDate = messageDetails.ReportIntervalStartDate;
            letter.ReportIntervalFinishDate = messageDetails.ReportIntervalFinishDate;
            // A letter counts as a report whenever it has a service box.
            letter.IsReport = letter.ServiceBox != null;
            log.Error("заполнили");
        }

        private void SetMessageChangingInfo(IMessageDetails messageDetails, ILetter letter)
        {           
            log.Error("заполняем меняющиеся поля сообщения");
            letter.State = messageDetails.State;
            letter.isArchived = messageDetails.isArchived;
            letter.Signed = messageDetails.Signed;
            letter.ToSign = messageDetails.ToSign;
            // An empty note is stored as null.
            letter.Note = string.IsNullOrEmpty(messageDetails.Note) ? null : messageDetails.Note;
            // Local clock time of this sync, not a value from the server.
            letter.DateLastSynchNote = DateTime.Now;
            letter.WorkflowPlan = GetWorkflowPlan(messageDetails.WorkflowPlan);
            // Incoming report flag: the letter has a service box and its state is not one of the
            // five listed codes.
            letter.IsReportIncoming = (letter.ServiceBox != null) && (letter.State != "c" && letter.State != "j" &&
                              letter.State != "b" && letter.State != "h" && letter.State != "e");
            // Only a letter with a stored LetterId is checked for pending documents and replies to
            // sign. A letter whose LetterId is still Guid.Empty keeps its IsLetterToSign
            // unchanged.
            if (((NORROTO.NHiber.ILetterProxy)letter).LetterId != Guid.Empty)
            {
                IList docsToSign = ((IFilterHome)NORROTO.NHiber.Home.Instance).GetDocumentsToSign(em_whoAmI, letter);
                IList listSubMessagesToSign = ((IFilterHome)NORROTO.NHiber.Home.Instance).GetSubLettersToSign(em_whoAmI, letter.id_ReplyTo);
                // The letter needs signing when it waits for the user's own signature, has
                // documents to sign, or has replies to sign found through id_ReplyTo.
                letter.IsLetterToSign = (letter.ToSign && !letter.Signed) || (docsToSign.Count > 0) || ((listSubMessagesToSign != null) && (listSubMessagesToSign.Count > 0)) ? true : false;
            }
            SetIsPostProtocol(messageDetails, letter);
            log.Error("заполнили");
        }

        private ILetter CreateLetter(ITransaction t, ILetter letter, bool createLetter, bool isincoming)
        {
            // New letters are counted in add_count. Existing ones are loaded into the session, put
            // in edit mode and counted in update_count.
            if (createLetter)
            {
                letter = isincoming ? m_Home.AddIncoming(t) : m_Home.AddOutcoming(t);
                add_count++;
            }
            else
            {
                letter = m_Home.GetLetterInSession(letter);
                letter.StartEdit(t);
                update_count++;
            }
            return letter;
        }        
        
        private void SetRecipients(ILetter letter, IList<ILetterRecipient> recipients)
		{
            log.Error("заполняем получателей");
            // Recipients already on the letter are skipped, so repeated updates only add new
            // recipients and never remove any.
            foreach (var recipient in recipients)//заполняем получателей, могут отличаться от полученных в транспортных сообщениях
            {
                if (!Client.RecipientListContainsEm(recipient, letter.Recipients))
                {
                    // A recipient without a user is treated as a group.
                    IFolderable folderable = recipient.Recipient == null ?
                                                    (IFolderable)m_Home.GetGroupInSession(recipient.Group)
                                                    : (IFolderable)m_Home.GetUserInSession(recipient.Recipient);
                    letter.AddRecipient(folderable, m_Home);
                }
            }
            // Outgoing letters also store the recipients' names.
            if (letter is IOutcoming)
            {
                ((IOutcoming)letter).SaveNameRecipients();
            }
            log.Error("заполнили");
        }

        private void SetIsPostProtocol(IMessageDetails messageDetails, ILetter letter)
        {
            // Applies only to workflow owners. IsPostProtocol turns true when the state is one of
            // the four listed codes, and once true it stays true.
            if (messageDetails.IsWorkflowOwner)
            {
                string[] noEditStates = new string[] { "j", "c", "h", "b" };
                letter.IsPostProtocol = letter.IsPostProtocol || noEditStates.Contains(letter.State);
            }
        }

		private void SetServiceBox(IMessageDetails messageDetails, ILetter letter, ITransaction t)
		{
            // Without id_ServiceBox nothing happens, so an existing ServiceBox link is kept as it
            // is.
            if (!string.IsNullOrEmpty(messageDetails.id_ServiceBox))
            {
                log.Error("заполняем используемый сервис");
                // A cache hit avoids the server call. On a miss the box is fetched, tied to the
                // local client found by the service's id_Client (which may be null), and saved in
                // the letter's transaction.
                letter.ServiceBox = UpdatedListServices[messageDetails.id_ServiceBox] as IServiceBox;
                if (letter.ServiceBox == null)
                {
                    IServiceDetails serviceDetails = Client.connection.GetServiceDetails(messageDetails.id_ServiceBox);
                    IEconomicMember client = m_Home.FindDuplicate(
                                null, serviceDetails.id_Client) as IEconomicMember;
                    letter.ServiceBox = Converter.ConvertAndSaveServiceBox(m_Home, client, t, serviceDetails);
                    if (letter.ServiceBox != null)
                    {
                        UpdatedListServices.Add(messageDetails.id_ServiceBox, letter.ServiceBox);
                    }
                }
                log.Error("заполнили");
            }
		}
		#region конвертация
		private string GetWorkflowPlan(IWorkflowPlan plan)
		{
			// A null plan gives null. Otherwise each item is copied in order and the plan is
			// stored as XML.
			if (plan == null)
			{
				return null;
			}
			NORROTO.Kernel.WorkflowPlan p = new NORROTO.Kernel.WorkflowPlan();
			//т.к. приходят не будущие шаги, а уже текущее состояние дел,
			//ведь каждое новое письмо перезаписывает данные by id_Workflow
			foreach (IWorkflowPlanItem i in plan)
			{
				p.Add(i.Name, i.id_Signer, i.ServiceDocumentType, i.MaxDate);
			}
			return p.ToXMLString();
		}

        private void SaveLetterInfoToFolder(ILetter letter, bool createLetter)
        {
            // Only for new letters, and only when AutoSaveAttachments is on in the settings.
            if (createLetter && ((ISettingHome)m_Home).LastSettings.AutoSaveAttachments)
            {
                ProcessProgressDoStop(CreateStringMessage("Требуется сохранить вложения в папку"));
                LoadDataLetter.SaveInfoLettersToFolder(m_Home, new ArrayList() { letter }, null);
            }
        }
        
		#endregion
		#region служебные документы 

		protected bool UpdateDocument(IServiceDocDetails docDetails)
		{
			ILetter letter;

			try
			{
				//Пока решил проверять, существует ли сообщение к служебному документу, только в 
				//заранее сторонне созданных Диадоком письмах, т.к. в них у нас гарантированно есть 
				//id_Message
				letter = m_Home.FindDuplicateLetter(docDetails.id_Message, true, 0, em_whoAmI);
				// The lookup by id_Message runs first with the workflow-owner flag true, then with
				// it false; type 0 is passed both times.
				if (letter == null)
				{
					letter = m_Home.FindDuplicateLetter(docDetails.id_Message, false, 0, em_whoAmI);
				}

				return UpdateDocument(docDetails, letter);
			}
			catch (Exception ex)
			{
				string mess = string.Format("Ошибка при обновлении служебного документа \"{0}\" ({1})",
					docDetails.Subject, docDetails.id_ServiceDoc);
				log.Error(mess, ex);
				// Errors are reported and the stop flag is returned, as in the other Update entry
				// points.
				return ProcessProgressDoStop(CreateErrorMessage(mess, ex));
			}
		}

		protected bool UpdateDocument(IServiceDocDetails docDetails, ILetter letter)
		{
			bool DoStop = false;
			// Whether a local document with this id exists decides between adding and updating.
			IDocument doc = m_Home.FindDuplicateDocument(docDetails.id_ServiceDoc, em_whoAmI);
			bool createDoc = (doc == null);
			letter = GetLetterForDocument(letter, docDetails, createDoc);
			
			// The save result is kept apart from DoStop: signing below needs a successful save,
			// while DoStop tells the caller to stop.
			bool isUpdateDocumentInfo = UpdateDocumentInfo(docDetails, doc, letter, createDoc, ref DoStop);
			if (isUpdateDocumentInfo)
			{
				DoStop = ProcessProgressDoStop(CreateStringMessage("обновили документ успешно"));
			}
			if (DoStop) return DoStop;

			// Automatic signing needs both the user setting and the signservicedoc.mode config
			// switch.
			bool needToSign = ((ISettingHome)m_Home).LastSettings.AutoSignInServiceDoc && 
				SignServiceDocMode;

			if (isUpdateDocumentInfo && needToSign)
			{
				DoStop = SignIncomingServiceDoc(docDetails, letter);
			}

			return DoStop;
		}

		private bool SignIncomingServiceDoc(IServiceDocDetails docDetails, ILetter letter)
		{
			bool DoStop = false;

			// Only documents that wait for a signature and are not yet signed are signed.
			if (docDetails.ToSign && !docDetails.Signed)
			{
				DoStop = ProcessProgressDoStop(CreateStringMessage("Требуется подпись"));
				if (DoStop) return DoStop;
				DoStop = ProcessProgressDoStop(CreateStringMessage(
								string.Format("подписываем служебный документ {0} {1}",
								docDetails.Subject, docDetails.id_ServiceDoc)));
				// After a successful signature the counter grows, pending reactions are processed,
				// and the stored signatures and the letter state are refreshed from the server. A
				// failed signature is only reported.
				if (Client.SignServiceDoc(m_Home, docDetails, em_whoAmI, null))
				{
					sign_count++;
					ProcessPortionOfReactions();
					DoStop = ProcessProgressDoStop(CreateStringMessage("подписали успешно"));

					DoStop = UpdateDataAfterSigning(docDetails.id_Message, docDetails.id_ServiceDoc, letter);
				}
				else
				{
                    DoStop = ProcessProgressDoStop(CreateStringMessage("подписать не удалось"));
				}
			}

			return DoStop;
		}

		private bool UpdateDataAfterSigning(
			string id_Message, string id_ServiceDoc, ILetter letter)
		{
			bool DoStop = false;

			DoStop = ProcessProgressDoStop(CreateStringMessage("обновляем подписи под документом"));
			// Signatures are refreshed first, then the letter state. A failure in the first skips
			// the second.
			if (!UpdateSignatureServiceDoc(id_ServiceDoc, em_whoAmI))
			{
				DoStop = ProcessProgressDoStop(CreateStringMessage("не удалось обновить"));
				return DoStop;
			}
			DoStop = ProcessProgressDoStop(CreateStringMessage("обновили успешно"));
			if (DoStop) return DoStop;

			// UpdateStateLetter reads the letter's id_Message, so letter must not be null here.
			DoStop = UpdateStateLetter(letter);
			return DoStop;
		}

		private IDocument UpdateDocumentInfo(IServiceDocDetails docDetails, IDocument doc, bool createDoc, ITransaction t)
		{
			log.Error("заполняем данные документа");
			// New documents get their fixed fields once, with To set to the current user. Existing
			// ones are only attached to the session. The signing flags and IsNewOrUpdated are set
			// in both cases.
			if (createDoc)
			{
				doc = m_Home.AddDocument(t);
				doc.id_ServiceDoc = docDetails.id_ServiceDoc;
				doc.Type = docDetails.ServiceDocType;
				doc.To = em_whoAmI;
				doc.DateSent = docDetails.DateSent;
				doc.Subject = docDetails.Subject;
				doc.Body = docDetails.Body;
				doc.id_Message = docDetails.id_Message;
				add_count++;
			}
			else
			{
				doc = m_Home.GetDocumentInSession(doc);
				update_count++;
			}

			doc.ToSign = docDetails.ToSign;
			doc.Signed = docDetails.Signed;
			doc.IsNewOrUpdated = true;
			log.Error("заполнили");
			return doc;
		}
		#endregion
		#region конвертация вложений
		private string UpdateAttachments(ILetter letter, IMessageDetails messageDetails, bool isincoming, bool createLetter)
		{
			// Without an attachment list the error text is empty, which clears any earlier
			// ErrorSynchronization.
			if (messageDetails.Attachments != null)
			{
				string saveWithError = String.Empty;
				// Files are downloaded only when createLetter is true or m_UpdateAll is set;
				// otherwise only the stored records are refreshed.
				string subdirectory = SaveAttachment(messageDetails, isincoming, createLetter || m_UpdateAll, ref saveWithError);
				ConvertAttachments(letter, messageDetails, subdirectory);
				return saveWithError;
            }
            return String.Empty;
		}

		protected void ConvertAttachments(ILetter letter, IMessageDetails messageDetails, string subdirectory)
		{
			log.Error("заполняем данные о вложениях");
			NORROTO.IAttachment saveAttachment = null;

			// Server attachments are matched to local records by file name. A match is updated in
			// place. A miss creates a new record whose FileName is the full subdirectory path.
			foreach (NORROTO.Kernel.IAttachment attachment in messageDetails.Attachments)
			{
				bool contains = false;
				foreach (NORROTO.IAttachment atch in letter.Attachments)
				{
					// A match is by the file name part of the stored path.
					if (Path.GetFileName(atch.FileName) == attachment.FileName)
					{
						contains = true;
						saveAttachment = atch;
						break;
					}
				}

				if (!contains)
				{
					saveAttachment = letter.AddAttachment(m_Home);
					saveAttachment.FileName = Path.Combine(subdirectory, attachment.FileName);
				}

				saveAttachment.Name = attachment.Name;
				saveAttachment.AttachmentType = attachment.AttachmentType;
				saveAttachment.Note = string.IsNullOrEmpty(attachment.Note) ? null : attachment.Note;
				saveAttachment.id_Diadoc = attachment.id_Diadoc;
				//Закриптованнымы вообще бывают только файлы, открываемая  мышкой  и индивидуально.
				//Архив целиком мы "открыть" не можем. Это какое-то архиватор по бОльшему счету на сервере. 
				//Сделал это  12.10.2011
				string[] invoceTypes = new string[] { "i", "r", "c", "v" };
				// Attachments of the four listed types are always stored as not encrypted; other
				// types keep the server's IsEncrypt flag.
				saveAttachment.IsEncrypt = invoceTypes.Contains(attachment.AttachmentType) ? false : attachment.IsEncrypt;
			}
			log.Error("заполнили");
		}
		#endregion

		#region получение списков входящих документов, к которым мы создаем подпись  

        /// <summary>
        /// Определяет, что в письме есть хотя бы одно вложение - инвойс
        /// </summary>
        /// <param name="letter"></param>
        /// <returns></returns>
        protected bool HaveInvoiceAttachment(ILetter letter)
        {
            // True when any stored attachment has one of the four listed types. Null or empty
            // lists give false.
            if (letter.Attachments != null && letter.Attachments.Count > 0)
            {
                string[] invoceTypes = new string[] { "i", "r", "c", "v" };
                NORROTO.IAttachment attachment = letter.Attachments.FirstOrDefault(
                                            a => invoceTypes.Contains(a.AttachmentType));
                return attachment != null;
            }
            return false;
        }

        /// <summary>
        /// Определяет, что в письме есть хотя бы одно вложение - инвойс
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        protected bool HaveInvoiceAttachment(IMessageDetails message)
        {
            // Same test, run on the server-side attachment list.
            if (message.Attachments != null && message.Attachments.Count > 0)
            {
                string[] invoceTypes = new string[] { "i", "r", "c", "v" };
                NORROTO.Kernel.IAttachment attachment = message.Attachments.FirstOrDefault(
                                            a => invoceTypes.Contains(a.AttachmentType));
                return attachment != null;
            }
            return false;
        }
        
		#endregion

		#region синхронизация через папки
		/// <summary>
		/// Отправляет сообщение, подготовленное сторонней программой(графов.о.) которую мы сканируем
		/// </summary>
		/// <param name="outcoming"></param>
		/// <returns></returns>
		protected bool PostLetterToDiadoc(IOutcoming outcoming)
		{
			// The prepared package is read from a subfolder of the temp folder named by
			// id_SenderMessage.
			string messagePath = Path.Combine(this.m_TmpFolderPath, outcoming.id_SenderMessage);

			// Sets a static base path used when attachments are read. The setting is shared by all
			// callers and stays set after this call.
			NORROTO.Kernel.Attachment.BasePathOnClient = this.m_TmpFolderPath;
			MessageDetails message = Client.PostPreparateMessage(messagePath, m_Home, m_DBPath);
			// A package that cannot be read ends here with false, before anything is saved.
			if (message == null)
			{
				return false;
			}
			string pathForAttachments = GetPathForAttachments(false);
			// The outgoing record is saved before posting, so it exists even if the post fails.
			Client.SavePostOutcoming(m_Home, outcoming, message, pathForAttachments);
			bool result = PostLetterToDiadoc(outcoming, message, pathForAttachments);
			return result;
		}

		/// <summary>
		/// Отправляет письмо с вложениями в Диадок
		/// </summary>
		/// <param name="outcoming"></param>
		/// <param name="message"></param>
		/// <param name="filesFolderPath"></param>
		/// <returns></returns>
		protected bool PostLetterToDiadoc(IOutcoming outcoming,
				MessageDetails message, string filesFolderPath)
		{
			try
			{
				// With no certificate returned for the user, nothing is posted.
				IList certList = m_Home.GetCertificateForDiadoc(em_whoAmI);
				if (certList == null || certList.Count == 0)
				{
					ProcessProgressDoStop(CreateStringMessage("не установлен сертификат для взаимодействия с Диадок!"));
					return false;
				}
				// The first certificate in the list is used. Its Body is decoded from Base64 into
				// an X509Certificate2.
				ICertificate thumbprintSign = certList[0] as ICertificate;
				if (Client.PostOutcomingToDiadoc(m_Home, message, outcoming, filesFolderPath,
					new System.Security.Cryptography.X509Certificates.X509Certificate2(Convert.FromBase64String(thumbprintSign.Body)))
				)
				{
					return true;
				}
				else
				{
					// Client.exceptionClient carries the failure text. It is copied into
					// ErrorSynchronization even when it is empty.
					if (!string.IsNullOrEmpty(Client.exceptionClient))
					{
						ProcessProgressDoStop(CreateErrorMessage(Client.exceptionClient));
					}
					outcoming.ErrorSynchronization = Client.exceptionClient;
					return false;
				}
			}
			catch (Exception e)
			{
				log.Error(e);
				// On an exception the server is asked to cancel the post for this message id.
				Client.connection.CancelPostMessage(message.id_Message);
				outcoming.ErrorSynchronization = Client.exceptionClient;
				return false;
			}
		}

		private string PreparePathForLog(string path, string pathBase)
		{
			// Hides the base path in logs unless ShowPathInLog is on. Example: base D:\scan and
			// path D:\scan\Отправка\O_1 become \scan\Отправка\O_1. path must start with pathBase.
			if (!Global.ShowPathInLog)
			{
				return string.Format("\\{0}{1}", (new DirectoryInfo(pathBase)).Name, path.Substring(pathBase.Length));
			}
			return path;
		}

		private void ChangedDateLastSynchronization(
						ILetter letter, string id_MessageExtra,
						DateTime firstSynchronizationDate,
						DateTime lastSynchronizationDate)
		{
			// Stores the extra id and both sync dates in a transaction of their own, after the
			// letter's main save.
			ITransaction t = m_Home.StartTransaction();
			try
			{
				letter.StartEdit(t);
				letter.id_MessageExtra = id_MessageExtra;
				letter.FirstSynchronizationDate = firstSynchronizationDate;
				letter.LastSynchronizationDate = lastSynchronizationDate;
				t.Commit();
			}
			catch (Exception ex)
			{
				string mess = string.Format("Ошибка при сохранении даты синхронизации письма {0}",
						letter.id_Message);
				ProcessProgressDoStop(CreateErrorMessage(mess, ex));
				log.Error(mess, ex);
			}
		}


		#region Папка ПреСтатус

		private string CreateFolder(string path, string folderName, string id_Message, bool createSubFolder)
		{
			// Makes sure the named folder exists under path, then builds a unique subfolder name
			// with that folder's prefix.
			DirectoryInfo di = ScannedFolders.CheckAndCreateFolder(folderName, path);
			return CreateSubFolder(di.FullName, ScannedFolders.GetFolderPrefix(folderName), id_Message, createSubFolder);
		}

		/// <summary>
		/// Создает папку, в которой распаковывается статус
		/// </summary>
		/// <param name="path"></param>
		/// <param name="prefix"></param>
		/// <param name="id_Message"></param>
		/// <param name="createSubFolder"></param>
		/// <returns></returns>
		private string CreateSubFolder(string path, string prefix, string id_Message, bool createSubFolder)
		{
			// Name pattern: prefix_yyMMdd_HHmmss, then _id when id_Message is given, then _n from
			// the second try on. Example: the first candidate ends in _id, and if that name is
			// taken, the next one ends in _id_2. Up to 100 names are tried.
			int index = 0;
			bool isExist = false;
			string newDirName = null;
			// The time comes from Client.connection.TimeProvider unless ShowDateInLog is on, in
			// which case the local clock is used.
			DateTime dateNow = Global.ShowDateInLog ? DateTime.Now : Client.connection.TimeProvider.Now;
			do
			{
				index++;
				string numberDuble = index > 1 ? String.Format("_{0}", index) : String.Empty;
				string id = string.IsNullOrEmpty(id_Message) ? String.Empty : String.Format("_{0}", id_Message);

				String sNewDirName = string.Format("{0}_{1}_{2}{3}{4}",
					prefix,
					dateNow.ToString("yyMMdd"),
					dateNow.ToString("HHmmss"),
					id,
					numberDuble);

				newDirName = Path.Combine(path, sNewDirName);
				isExist = Directory.Exists(newDirName);
			}
			while (index < 100 && isExist != false);
			if (!string.IsNullOrEmpty(newDirName))
			{
				// With createSubFolder false only the name is returned. Callers use it as a
				// Directory.Move target, which needs the folder not to exist yet.
				if (createSubFolder)
				{
					Directory.CreateDirectory(newDirName);
				}
			}
			return newDirName;
		}
		#endregion
		#region Тестовые распечатки				
		private void PrepareDataForTest(MessageDetails msg, List<ServiceDocDetails> sdocs )
		{
			// When ShowDateInLog is off, edit dates become DateTime.MinValue and raw bodies and
			// signature bytes become empty arrays, so the written XML carries none of them. This
			// changes the objects passed in.
			if (msg != null && !Global.ShowDateInLog)
			{
				msg.DateLastEdit = DateTime.MinValue;
				PrepareDataForTest(msg.Signatures);
			}

			if (sdocs != null && !Global.ShowDateInLog)
			{
				foreach (ServiceDocDetails d in sdocs)
				{
					d.DateLastEdit = DateTime.MinValue;
					d.RawBody = new byte[] {};
					PrepareDataForTest(d.Signatures);
				}
			}
		}

		private void PrepareDataForTest(NORROTO.Kernel.SignatureList signatures)
		{
			if (signatures != null)
			{
				foreach (NORROTO.Kernel.Signature s in (List<NORROTO.Kernel.Signature>)signatures)
				{
					s.RawData = new byte[] {};
				}
			}
		}
		#endregion
		private string SaveWorkflowInfo(MessageDetails msg, List<ServiceDocDetails> sdocs, 
			string path, string fileName)
		{
			// Writes the message and the service documents as one WorkflowInfo XML file and
			// returns its path. Callers treat an empty result as a failure.
			string filePath = Path.Combine(path, fileName);

			PrepareDataForTest(msg, sdocs);

			WorkflowInfo info = new WorkflowInfo(msg, sdocs);
			info.WriteToXmlFile(filePath);

			return filePath;
		}
		#region Извлечение дополнительной инофрмации
		/// <summary>
		/// сохраняет в папку с распакованными данными
		/// </summary>
		/// <param name="letter"></param>
		/// <param name="users"></param>
		/// <param name="path"></param>
		private bool ExtractExtraInfo(ILetter letter, IList<IUser> users,
			IList<ILetter> parentLetters, string path)
		{
			try
			{
				// Writes $extrainfo.xml with client details for the sender and signers, plus the
				// message and its parent chain. Returns false on any error, after reporting it.
				ExtraInfo info = new ExtraInfo();
				info.Clients = ExtractExtraClientInfo(letter, users);
				info.Messages = ExtractExtraMessageInfo(letter, parentLetters);
				string filePath = Path.Combine(path, "$extrainfo.xml");
				info.WriteToXmlFile(filePath);
				return true;
			}
			catch (Exception ex)
			{
				ProcessProgressDoStop(CreateErrorMessage("письмо не распаковано", ex));
				string mess = string.Format(
					"Ошибка при распаковке письма {0} от {1}",
					letter.id_Message, letter.DateOutcoming);
				log.Error(mess, ex);
				return false;
			}
		}

		private List<NORROTO.Synchronization.Client> ExtractExtraClientInfo(ILetter letter, IList<IUser> users)
		{
			//clients - дополнительная информация о клиентах
			List<NORROTO.Synchronization.Client> clients = new List<NORROTO.Synchronization.Client>();
			// The sender comes first, then the signers collected while the signatures were
			// prepared. Clients already listed by id_Client are skipped, and users without a
			// client add nothing.
			NORROTO.Synchronization.Client cl = ExtraClientInfo(letter.From);
			if (cl != null)
			{
				clients.Add(cl);
			}
			foreach (IUser u in users)
			{
				NORROTO.Synchronization.Client cl_user = ExtraClientInfo(u);
				if (cl_user != null &&
					 clients.FirstOrDefault(c => c.id_Client == cl_user.id_Client) == null
				   )
				{
					clients.Add(cl_user);
				}
			}
			return clients;
		}

		private NORROTO.Synchronization.Client ExtraClientInfo(IUser user)
		{
			// A null user, or a user without a client, gives null.
			IEconomicMember client = user == null ? null : user.Client;

			return client == null ? null :
					new NORROTO.Synchronization.Client
					{
						id_Client = client.id_Client,
						Name = client.FullName,
						INN = client.INN,
						KPP = client.KPP,
						OGRN = client.OGRN
					};
		}

		private List<NORROTO.Synchronization.Message> ExtractExtraMessageInfo(ILetter letter,
							IList<ILetter> parentLetters)
		{
			//messages- дополнительная информация о сообщении, а также об исходном(для ответов)
			List<NORROTO.Synchronization.Message> messages = new List<NORROTO.Synchronization.Message>();
			// The letter comes first, then its parents in the order IsReplyToReport found them.
			messages.Add(ExtraMessageInfo(letter));

			foreach (ILetter l in parentLetters)
			{
				messages.Add(ExtraMessageInfo(l));
			}
			return messages;
		}

		private NORROTO.Synchronization.Message ExtraMessageInfo(ILetter letter)
		{
			return new NORROTO.Synchronization.Message
				{
					id_Message = letter.id_Message,
					id_MessageExtra = letter.id_MessageExtra
				};
		}

		#endregion		
		private bool IsReport(ILetter letter)
		{
			// Here a report is a letter whose workflow the user owns and whose service box has
			// AutoExtract set. Letters without a box are not reports.
			bool isReport = letter != null && letter.IsWorkflowOwner;
			if (isReport)
				if (letter.ServiceBox != null)
					return letter.ServiceBox.AutoExtract;

			return false;
		}

		/// <summary>
		/// Проверяет является ли письмо ответом на отчет,
		/// в том числе и подготовленное сторонней программой
		/// </summary>
		/// <param name="letter"></param>
		/// <returns></returns>
		private bool IsReplyToReport(ILetter letter, ref IList<ILetter> parentLetters)
		{
			// Walks the id_ReplyTo chain upward and adds each parent found to parentLetters. It
			// stops when a parent is a report, the chain ends, or a parent is missing locally.
			// Example: C replies to B, B replies to A, and A is a report; parentLetters becomes
			// [B, A] and the result is true.
			if (letter == null || string.IsNullOrEmpty(letter.id_ReplyTo))
			{
				return false;
			}
			ILetter parentLetter = m_Home.FindDuplicateLetter(letter.id_ReplyTo, true,
						0, em_whoAmI);
			if (parentLetter == null)
			{
				// A missing parent ends the walk with false; parents already collected stay in the
				// list.
				ProcessProgressDoStop(
					CreateStringMessage("Невозможно определить требуется ли распаковать письмо: не найдено родительское сообщение!"));
				return false;
			}
			else
			{
				parentLetters.Add(parentLetter);
				return IsReport(parentLetter) || IsReplyToReport(parentLetter, ref parentLetters);
			}
		}

		private NORROTO.Kernel.SignatureList PrepSignaturesForSave(string signaturesXml, IList<IUser> users)
		{
			NORROTO.Kernel.SignatureList list = new NORROTO.Kernel.SignatureList();

			// Rebuilds document signatures from the stored XML. Each signer found locally is added
			// to users for $extrainfo.xml, while an unknown signer leaves Signer null.
			NORROTO.ISignatureList decode = NORROTO.Mock.SignatureList.ParseXmlString(signaturesXml);
			if (decode.Signatures.Count > 0)
			{
				foreach (NORROTO.ISignature s in decode.Signatures)
				{
					//для того, чтобы сохранить данные нужно получить id_User
					IUser user = m_Home.GetUserInSession(s.UserId);
					NORROTO.Kernel.Signature signature = NORROTO.Kernel.Signature.CreateForUser();
					signature.RawData = s.RawData;
					signature.Time = s.Time;
					if (user == null)
					{
						signature.Signer = null;
					}
					else
					{
						signature.Signer.id_User = user.id_User;
						signature.Signer.Name = user.UserName;
						users.Add(user);
					}
					list.Add(signature);
				}
			}
			return list;
		}

		private NORROTO.Kernel.SignatureList PrepMessageSignaturesForSave(string signaturesXml, IList<IUser> users)
		{
			NORROTO.Kernel.SignatureList list = new NORROTO.Kernel.SignatureList();

			// Same as PrepSignaturesForSave, but builds MessageSignature entries that also keep
			// the attachment number.
			NORROTO.ISignatureList decode = NORROTO.Mock.SignatureList.ParseXmlString(signaturesXml);
			if (decode.Signatures.Count > 0)
			{
				foreach (NORROTO.ISignature s in decode.Signatures)
				{
					//для того, чтобы сохранить данные нужно получить id_User
					IUser user = m_Home.GetUserInSession(s.UserId);
					MessageSignature signature = MessageSignature.CreateForUser();
					signature.AttachmentNumber = s.NumberAttachment;
					signature.RawData = s.RawData;
					signature.Time = s.Time;
					if (user == null)
					{
						signature.Signer = null;
					}
					else
					{
						signature.Signer.id_User = user.id_User;
						signature.Signer.Name = user.UserName;
						users.Add(user);
					}
					list.Add(signature);
				}
			}
			return list;
		}

		private void ExtractNewMessageToFolder(ILetter letter)
		{
			IList<IUser> users = new List<IUser>();
			IList<ILetter> parentLetters = new List<ILetter>();
			// A letter that is itself a report skips the parent walk, so parentLetters stays empty
			// in that case.
			bool IsReport = this.IsReport(letter);
			// The letter is unpacked only when it is a report or answers one, and only for users
			// whose client type is "a"; otherwise the method returns without a message.
			bool IsReplyReport = IsReport || this.IsReplyToReport(letter, ref parentLetters);
			//Меняем только заключительные независимые сообщения,
			//т к ответы всех не-главных сервисов тоже должны сохраняться в отчет
			if (IsReplyReport && em_whoAmI.Client.ClientType == "a")
			{
				ProcessProgressDoStop(CreateStringMessage("Требуется распаковать письмо в папку"));

				var settings = ((ISettingHome)m_Home).LastSettings;
				string pathForScanning = settings.PathForScanning;
				if (string.IsNullOrEmpty(pathForScanning))
				{
					ProcessProgressDoStop(CreateStringMessage("письмо не распаковано: в настройках не указан путь для синхронизации сообщений!"));
					return;
				}
				// exceptionClient is cleared, so the checks below see only errors from this
				// unpacking.
				Client.exceptionClient = null;
				// Work goes into a temporary ПреОтчеты or ПреОтветы folder, which is renamed to
				// Отчеты or Ответы only after the message files and $extrainfo.xml are all
				// written. On failure the temporary folder is deleted with its content.
				string tempFoldername = CreateFolder(pathForScanning,
						IsReport ? "ПреОтчеты" : "ПреОтветы", 
						letter.id_Message, true);
				if (string.IsNullOrEmpty(tempFoldername))
				{
					ProcessProgressDoStop(CreateStringMessage("письмо не распаковано: не удалось создать папку для распаковки сообщения!"));
					return;
				}

				if (ExtractNewMessageToFolder(letter, tempFoldername, users) &&
						ExtractExtraInfo(letter, users, parentLetters, tempFoldername))
				{
					string foldername = CreateFolder(pathForScanning,
							IsReport ? "Отчеты" : "Ответы", 
							letter.id_Message, false);
					Directory.Move(tempFoldername, foldername);
					string mess = string.Format("письмо распаковано в папку {0}",
						PreparePathForLog(foldername, pathForScanning));
					ProcessProgressDoStop(CreateStringMessage(mess));

					// Both sync dates are set to the letter's DateLastEdit, and the extra id is
					// set to null.
					ChangedDateLastSynchronization(letter, null,
						letter.DateLastEdit, letter.DateLastEdit);
				}
				else
				{
					Directory.Delete(tempFoldername, true);
				}
			}
		}

		/// <summary>
		/// Распаковывает письмо в папку
		/// </summary>
		/// <param name="letter"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		private bool ExtractNewMessageToFolder(ILetter letter, string path, IList<IUser> users)
		{
			try
			{
				ProcessProgressDoStop(CreateStringMessage(
					string.Format(
						"распаковываем письмо {0} от {1}",
						letter.id_Message, letter.DateOutcoming)));

				// The returned file path also serves as the success signal: an empty path or any
				// exceptionClient text counts as a failure.
				string err = DecryptAndSaveWorkflowInfo(letter, path, Client.connection.Certificate, users);
				
                string errExcept = !string.IsNullOrEmpty(Client.exceptionClient) ? Client.exceptionClient : null;

				if (string.IsNullOrEmpty(err) || errExcept != null)
				{
					ProcessProgressDoStop(CreateStringMessage(
						string.Format("письмо не распаковано: {0}!",
							errExcept)));
					return false;
				}
				else
				{
					// Attachments are unpacked only after $workflow.xml has been written.
					if (!DecryptAndSaveAttachments(letter.Attachments, path, ref errExcept))
					{
						ProcessProgressDoStop(CreateStringMessage(
						string.Format("письмо не распаковано: {0}!",
							errExcept)));
						return false;
					}
				}

				return true;
			}
			catch (Exception ex)
			{
				ProcessProgressDoStop(CreateErrorMessage("письмо не распаковано", ex));
				string mess = string.Format(
				"Ошибка при распаковке письма {0} от {1}",
				letter.id_Message, letter.DateOutcoming);
				log.Error(mess, ex);
				return false;
			}
		}

        private string DecryptAndSaveWorkflowInfo(ILetter lett, string path, X509Certificate2 certificate, IList<IUser> users)
        {
            // Builds the message from the stored letter. For encrypted letters the fields are
            // decrypted with the given certificate, and the plain body is stored back on the
            // letter as Content.
            MessageDetails msg = Client.PrepMessage(lett);
            msg.id_Message = lett.id_Message;
            msg.EncryptedPackage = lett.EncryptedPackage;
            if (lett.EncryptedPackage != null)
            {
                msg.EncryptedPackage = lett.EncryptedPackage;
                MessageDetails.DecryptMessageFields(msg, certificate);
                lett.Content = msg.Body;
                if ((msg.Body != null) && ReplaceCarriageReturn)
                {
                    msg.Body = msg.Body.Replace("\n", "\r\n");
                }
                msg.EncryptedPackage = null;
            }
            // Notes are copied by index, so msg.Attachments must have at least as many entries as
            // the letter.
            for (int i = 0; i < lett.Attachments.Count; i++)
            {
                lett.Attachments[i].Note = msg.Attachments[i].Note;
            }
            msg.Signatures = PrepMessageSignaturesForSave(lett.SignaturesXml, users);
            // Each attachment's FullFileName is set to its FileName before the file is written.
            foreach (AbsAttachment att in (List<NORROTO.Kernel.Attachment>)msg.Attachments)
            {
               att.FullFileName = att.FileName;
            }
            //С 21.01.2011 заменяем на полный путь к исходному файлу вложения Att.FileName
            return SaveWorkflowInfo(msg, null, path,
                "$workflow.xml");
        }

		private bool DecryptAndSaveAttachments(IList<NORROTO.IAttachment> attachments, 
                            string path, ref string error)
		{
			bool result;

			// Stops at the first attachment that fails, and error then holds its text.
			foreach (NORROTO.IAttachment att in attachments)
			{
				if (!DecryptAndSaveAttachment(att, path, ref error))
				{
					result = false;
					return result;
				}
			}
			return true;
		}

		private bool DecryptAndSaveAttachment(NORROTO.IAttachment attachment, 
                string path, ref string error)
		{
			try
			{
				// Only the file name part of the stored path is used for the output file.
				FileInfo finfo = new FileInfo(attachment.FileName);
				string fileName = finfo.Name;

				// Encrypted and signed files are decrypted and verified into a name without both
				// extensions; for example, report.xml.p7s.p7m becomes report.xml. Other files are
				// copied unless a file with that name is already there.
				if (attachment.FileName.EndsWith(".p7s.p7m"))//Зашифрованное письмо с подписью
				{
					string outFile =
							Path.Combine(path, fileName.Substring(0, fileName.Length - ".p7s.p7m".Length));
					Cryptography.Instance.DecryptAndVerify(attachment.FileName, outFile);
				}
				else
				{
					string destFile = Path.Combine(path, fileName);
					if (!File.Exists(destFile))
						finfo.CopyTo(Path.Combine(path, fileName));
				}

				return true;
			}
			catch (Exception ex)
			{
				error = string.Format("не удалось расшифровать вложение {0}: {1}",
						attachment.Name, ex.Message);
				log.ErrorFormat(
					"Ошибка при расшифровке вложения {0} к письму {1}",
					attachment.FileName,
					attachment.Letter != null ? attachment.Letter.id_Message : string.Empty
					);
				return false;
			}
		}

		/// <summary>
		/// Распаковывает письмо в папку
		/// </summary>
		/// <param name="letter"></param>
		private void ExtractMessageToFolder(ILetter letter, bool createLetter)
		{
			log.Error("проверяем нужно ли распаковывать сообщения и распаковываем");
			// New letters get the full unpack into report or reply folders; updated letters only
			// get status data.
			if (createLetter)
			{
				ExtractNewMessageToFolder(letter);
				return;
			}

			ExtractMessageToFolder(letter);
		}

		private void ExtractMessageToFolder(ILetter letter)
		{
			IList<ILetter> parentLetters = new List<ILetter>();
			IList<IUser> users = new List<IUser>();
			// Same conditions as ExtractNewMessageToFolder, but it writes only $message_sdocs.xml
			// into a temporary ПреСтатус folder, renamed to Статус on success.
			bool IsReport = this.IsReport(letter) || this.IsReplyToReport(letter, ref parentLetters);
			//Меняем только заключительные независимые сообщения,
			//т к ответы всех не-главных сервисов тоже должны сохраняться в отчет
			if (IsReport && em_whoAmI.Client.ClientType == "a")
			{
				ProcessProgressDoStop(CreateStringMessage("Требуется распаковать обновления в папку"));

				var settings = ((ISettingHome)m_Home).LastSettings;
				string pathForScanning = settings.PathForScanning;
				if (string.IsNullOrEmpty(pathForScanning))
				{
					ProcessProgressDoStop(CreateStringMessage("письмо не распаковано: в настройках не указан путь для синхронизации сообщений!"));
					return;
				}

				Client.exceptionClient = null;
				string tempFoldername = CreateFolder(pathForScanning,
						"ПреСтатус", letter.id_Message, true);
				if (string.IsNullOrEmpty(tempFoldername))
				{
					ProcessProgressDoStop(CreateStringMessage("письмо не распаковано: не удалось создать папку для распаковки сообщения!"));
					return;
				}

				if (ExtractMessageToFolder(letter, tempFoldername, users) &&
						ExtractExtraInfo(letter, users, parentLetters, tempFoldername))
				{
					string foldername = CreateFolder(pathForScanning,
							"Статус", letter.id_Message, false);
					Directory.Move(tempFoldername, foldername);
					string mess = string.Format("письмо распаковано в папку {0}", 
							PreparePathForLog(foldername, pathForScanning));
					ProcessProgressDoStop(
						CreateStringMessage(mess));

					// The existing id_MessageExtra is kept, unlike the new-letter path, which sets
					// it to null.
					ChangedDateLastSynchronization(letter, letter.id_MessageExtra,
						letter.DateLastEdit, letter.DateLastEdit);
				}
				else
				{
					Directory.Delete(tempFoldername, true);
				}
			}
		}

		/// <summary>
		/// Распаковывает письмо в папку
		/// </summary>
		/// <param name="letter"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		private bool ExtractMessageToFolder(ILetter letter, string path, IList<IUser> users)
		{
			try
			{
				ProcessProgressDoStop(CreateStringMessage(
					string.Format(
						"распаковываем письмо {0} от {1}",
						letter.id_Message, letter.DateOutcoming)));

				// An empty path, or any text in exceptionClient, counts as a failure.
				string err = SaveWorkflowInfo(letter, path, users);
				string errExcept = !string.IsNullOrEmpty(Client.exceptionClient) ? Client.exceptionClient : null;

				if (string.IsNullOrEmpty(err) || errExcept != null)
				{
					ProcessProgressDoStop(CreateStringMessage(
						string.Format("письмо не распаковано: {0}!",
							errExcept)));
					return false;
				}
		
				return true;
			}
			catch (Exception ex)
			{
				ProcessProgressDoStop(CreateErrorMessage("письмо не распаковано", ex));
				string mess = string.Format(
				"Ошибка при распаковке письма {0} от {1}",
				letter.id_Message, letter.DateOutcoming);
				log.Error(mess, ex);
				return false;
			}
		}

		private string SaveWorkflowInfo(ILetter lett, string path, IList<IUser> users)
		{
            // Builds a header-only message from the letter with an empty attachment list. The
            // signatures are rebuilt, and their signers are added to users.
            MessageDetails msg = new MessageDetails(
                                    lett.Subject,
                                    null,//не пустая обарасывает эксепшен в конструкторе
                                    new NORROTO.Kernel.AttachmentList(),
                                    lett.id_Reaction, lett.id_MethodOfDelivery);
			msg.id_Message = lett.id_Message;
			msg.id_Workflow = lett.id_Workflow;
			msg.id_ReplyTo = lett.id_ReplyTo;
			msg.id_ServiceBox = lett.ServiceBox != null ? lett.ServiceBox.id_ServiceBox : null;
			msg.IsWorkflowOwner = lett.IsWorkflowOwner;
            msg.ReportFormName = lett.ReportFormName;
            msg.ReportType = lett.ReportType;
            msg.ReportIntervalStartDate = lett.ReportIntervalStartDate;
            msg.ReportIntervalFinishDate = lett.ReportIntervalFinishDate;
			msg.ToSign = lett.ToSign;
			msg.Signed = lett.Signed;
			msg.State = lett.State;
			msg.Signatures = PrepMessageSignaturesForSave(lett.SignaturesXml, users);
			return SaveWorkflowInfo(msg, null, path, 
				"$message_sdocs.xml");
		}
		#endregion

		#region Синхронизация через файлы

		#region распаковка сообщения
		/// <summary>
		/// Распаковывает служебный документ в папку
		/// </summary>
		/// <param name="sdoc"></param>
		private void ExtractServiceDocToFolder(IDocument sdoc)
		{
			log.Error("проверяем нужно ли распаковать документ и распаковываем");
			// Unpacks a saved service document to Статус through a temporary ПреСтатус folder when
			// its letter is a report or answers one. A document without a letter is skipped,
			// because both checks return false for null.
			IList<ILetter> parentLetters = new List<ILetter>();
			IList<IUser> users = new List<IUser>();
			//Меняем только заключительные независимые сообщения,
			//т к ответы всех не-главных сервисов тоже должны сохраняться в отчет
			bool IsReplyReport =
				this.IsReport(sdoc.Letter) || this.IsReplyToReport(sdoc.Letter, ref parentLetters);
			if (IsReplyReport && em_whoAmI.Client.ClientType == "a")
			{
				ProcessProgressDoStop(CreateStringMessage("Требуется распаковать документ в папку"));

				var settings = ((ISettingHome)m_Home).LastSettings;
				string pathForScanning = settings.PathForScanning;
				if (string.IsNullOrEmpty(pathForScanning))
				{
					ProcessProgressDoStop(CreateStringMessage("документ не распакован: в настройках не указан путь для синхронизации сообщений!"));
					return;
				}

				Client.exceptionClient = null;
				string tempFoldername = CreateFolder(pathForScanning,
						"ПреСтатус", sdoc.Letter.id_Message, true);
				if (string.IsNullOrEmpty(tempFoldername))
				{
					ProcessProgressDoStop(CreateStringMessage("документ не распакован: не удалось создать папку для распаковки!"));
					return;
				}

				if (ExtractServiceDocToFolder(sdoc, tempFoldername, users) && 
						ExtractExtraInfo(sdoc.Letter, users, parentLetters, tempFoldername))
				{
					string foldername = CreateFolder(pathForScanning,
							"Статус", sdoc.Letter.id_Message, false);
					Directory.Move(tempFoldername, foldername);
					string mess = string.Format("документ распакован в папку {0}",
						PreparePathForLog(foldername, pathForScanning));
					ProcessProgressDoStop(CreateStringMessage(mess));

					// The first sync date comes from the letter's DateLastEdit, the last one from
					// the document's.
					ChangedDateLastSynchronization(sdoc.Letter, sdoc.Letter.id_MessageExtra,
						sdoc.Letter.DateLastEdit, sdoc.DateLastEdit);
				}
				else
				{
					Directory.Delete(tempFoldername, true);
				}
			}
		}

		/// <summary>
		/// Распаковывает служебный документ и сохраняет его в папку
		/// </summary>
		/// <param name="sdoc"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		private bool ExtractServiceDocToFolder(IDocument sdoc, string path, IList<IUser> users)
		{
			try
			{
				ProcessProgressDoStop(CreateStringMessage( 
					string.Format("распаковываем документ {0} к письму {1} от {2}",
						sdoc.id_ServiceDoc, 
						sdoc.id_Message, 
						sdoc.Letter.DateOutcoming)));

				string err = SaveServiceDocInfo(sdoc, path, users);
				string errExcept = !string.IsNullOrEmpty(Client.exceptionClient) ? Client.exceptionClient : null;

				if (string.IsNullOrEmpty(err) || errExcept != null)
				{
					ProcessProgressDoStop(CreateStringMessage(
						string.Format("документ не распакован: {0}!",
						errExcept)));
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				ProcessProgressDoStop(CreateErrorMessage("документ не распакован", ex));
				string mess = string.Format(
				"Ошибка при распаковке документа {0} к письму {1} от {2}",
				sdoc.id_ServiceDoc, sdoc.id_Message, sdoc.Letter.DateOutcoming);
				log.Error(mess, ex);
				return false;
			}
		}

		private string SaveServiceDocInfo(IDocument sdoc, string path, IList<IUser> users)
		{
			// Body is set through the IServiceDocContent view of the same object.
			ServiceDocDetails sdocDetails = new ServiceDocDetails();
			IServiceDocContent sdocdet = sdocDetails;
			sdocdet.Body = sdoc.Body;
			sdocDetails.id_Workflow = sdoc.Letter.id_Workflow;
			sdocDetails.id_Message = sdoc.id_Message;
			sdocDetails.id_ServiceDoc = sdoc.id_ServiceDoc;
			sdocDetails.DateSent = sdoc.DateSent;
			sdocDetails.Subject = sdoc.Subject;
			sdocDetails.DateLastEdit = sdoc.DateLastEdit;
			sdocDetails.ServiceDocType = sdoc.Type;
			sdocDetails.Signed = sdoc.Signed;
			sdocDetails.ToSign = sdoc.ToSign;
			sdocDetails.Signatures = PrepSignaturesForSave(sdoc.SignaturesXml, users);

			List<ServiceDocDetails> sdocsDetails = new List<ServiceDocDetails>();
			sdocsDetails.Add(sdocDetails);

			// Written with a null message, so the file holds only this document.
			return SaveWorkflowInfo(null, sdocsDetails, path, 
					"$message_sdocs.xml");
		}
		#endregion
		#region отправка сообщения

		/// <summary>
		/// Выясняет, необходимо ли сканировать синхронизацию через папки
		/// </summary>
		/// <returns></returns>
		private bool NeedToScanFolder(ref StringBuilder servicesName)
		{
			try
			{
				// Only client type "a" can need folder sync. Any service box with AutoExtract set
				// turns it on, and each such box's name is appended followed by ", ".
				if (em_whoAmI.Client.ClientType != "a")
				{
					return false;
				}

				//информация о сервисах, которые отчитываются через папки
				IList services = NORROTO.FO.ServiceBoxFO.GetServiceBoxForUser();

				bool NeedToScanFolder = false;
				foreach (IServiceBox par in services)
				{
					NeedToScanFolder |= par.AutoExtract;
					if (par.AutoExtract)
					{
						servicesName.Append(par.Name);
						servicesName.Append(", ");
					}
				}

				return NeedToScanFolder;
			}
			catch (Exception ex)
			{
				// Errors are reported as plain progress text, not as error messages, so they do
				// not mark the run as failed.
				string mess = "Не удалось установить необходима ли синхронизация через папки";
				log.Error(mess, ex);
				ProcessProgressDoStop(CreateStringMessage(mess));
				return false;
			}
		}

		/// <summary>
		/// Сканирует папку указанную в настройках синхронизации и отправляет письма из неё в Диадок 
		/// </summary>
		protected bool ScanFolderAndPostLetters()
		{
			// Posts packages from <PathForScanning>\Отправка. Every return gives the stop flag,
			// and a missing setting or folder ends the step without an error.
			bool DoStop = false;
			StringBuilder servicesName = new StringBuilder();
			if (DoStop = ProcessProgressDoStop(
					CreateStringMessage("Проверяем требуется ли синхронизация сообщений через папки")))
			{
				return DoStop;
			}

			var needToScanFolder = NeedToScanFolder(ref servicesName);
			if (!needToScanFolder)
			{
				DoStop = ProcessProgressDoStop(CreateStringMessage("синхронизация не требуется"));
				return DoStop;
			}

			string mess = string.Format(
				"Синхронизация сообщений через папки для следующих сервисов: {0}",
				servicesName.ToString());
			DoStop = ProcessProgressDoStop(CreateStringMessage(mess));
			if (DoStop) return DoStop;

			string basePath = ((ISettingHome)m_Home).LastSettings.PathForScanning;

			if (string.IsNullOrEmpty(basePath))
			{
				DoStop = ProcessProgressDoStop(
						CreateStringMessage("В настройках не указан путь для синхронизации сообщений!"));
				return DoStop;
			}

			// exceptionClient is cleared before scanning, so later checks see only this run's
			// errors.
			Client.exceptionClient = null;
			string pathForScanning = Path.Combine(basePath, "Отправка");
			mess = string.Format(
				"Папка для сканирования {0}", PreparePathForLog(pathForScanning, basePath));
			DoStop = ProcessProgressDoStop(CreateStringMessage(mess));

			if (!Directory.Exists(pathForScanning))
			{
				DoStop = ProcessProgressDoStop(CreateStringMessage("данных для отправки нет"));
				return DoStop;
			}

			DoStop = ProcessProgressDoStop(CreateStringMessage("Сканируем папку на наличие данных, ожидающих отправки"));
			if (DoStop) return DoStop;
			DoStop = ScanFolderSend(pathForScanning);
			if (DoStop = ProcessProgressDoStop(CreateStringMessage("Сканирование закончено"))) return DoStop;
			return DoStop;
		}

        /// <summary>
        /// Функция обнаруживает в каталоге path новую структуру вложенных каталогов и файлов
        /// для отправки данных своим потребителям в Диадоке.
        /// Запускает обход.
        /// </summary>
        /// <param name="path"> каталог,
        /// в котором сканируется наличие готовых к отправке данных</param>
        /// <returns></returns>
        private bool ScanFolderSend(string path)
        {
            bool DoStop = false;
            // Only subfolders whose names start with "O_" are processed; the others are ignored.
            // Processing stops at the first package that returns the stop flag.
            string[] dirs = Directory.GetDirectories(path);
            if ((dirs == null) || (dirs.Count() == 0))
            {
                DoStop = ProcessProgressDoStop(CreateStringMessage("Нет данных для отправки"));
                return DoStop;
            }

            //Обрабатываем только отправляемые исходящие

            IEnumerable<string> dirsForAnalize = dirs.Where(f => new DirectoryInfo(f).Name.StartsWith("O_"));

            if ((dirsForAnalize == null) || (dirsForAnalize.Count() == 0))
            {
                DoStop = ProcessProgressDoStop(CreateStringMessage("Нет данных для отправки"));
                return DoStop;
            }

            foreach (string f in dirsForAnalize)
            {
                if (DoStop = ScanFolderAndPostData(f)) break;
            }
            return DoStop;
        }

		/// <summary>
		/// Получает и проводит подготовительные действия с файлом, который содержит информацию о сообщении
		/// </summary>
		/// <param name="path"></param>
		/// <param name="DoStop"></param>
		/// <returns></returns>
		private MessageDetails GetPreparedMessageData(string path, ref bool DoStop)
		{
			// Reads $message.xml from the package. A read failure is reported and gives null
			// without changing DoStop.
			string filePath = Path.Combine(path, "$message.xml");
			try
			{
				NORROTO.Kernel.Attachment.BasePathOnClient = this.m_TmpFolderPath;

				MessageDetails message = MessageDetails.ReadFromXmlFile(filePath);
				//если мы изменили в базе полный путь (по настроечной папке), то исходный путь к файлам вложений,
				//сохраненный в базе, не будет совпадать с местом физического размещения файитов вложений
				//поэтому модифицируем его путь, чтобы он совпадал с папкой, где находится файл
				Client.PrepAttachments(message, path);
				return message;
			}
			catch (Exception e)
			{
				ProcessProgressDoStop(CreateErrorMessage("не удалось прочитать подготовленные данные $message.xml", e));
				string mess = string.Format("Ошибка при чтении данных из {0}", filePath);
				log.Error(mess, e);
				return null;
			}
		}

		private ExtraInfo GetExtraInfoOut(string path, ref bool DoStop)
		{
			// The file must exist and list at least one message. Otherwise DoStop takes the
			// progress flag and null is returned.
			string filePath = Path.Combine(path, "$extrainfo.xml");
			try
			{
				if (!File.Exists(filePath))
				{
					DoStop = ProcessProgressDoStop(CreateStringMessage(string.Format("не найден файл {0} с дополнительной информацией к ответу", filePath)));
					return null;
				}
				ExtraInfo extraInfo = ExtraInfo.ReadFromXmlFile(filePath);
				bool isEmpty = extraInfo == null || extraInfo.Messages == null || extraInfo.Messages.Count == 0;
				if (isEmpty)
				{
					DoStop = ProcessProgressDoStop(CreateStringMessage(string.Format("в файле {0} не задана информация", filePath)));
					return null;
				}
				return extraInfo;
			}
			catch (Exception e)
			{
				ProcessProgressDoStop(CreateErrorMessage("не удалось прочитать подготовленные данные $extrainfo.xml", e));
				string mess = string.Format("Ошибка при чтении данных из {0}", filePath);
				log.Error(mess, e);
				return null;
			}
		}

		private bool FirstSynchronizationDateIsNull(string path,
						string id_MessageExtra, ref bool DoStop)
		{
			try
			{
				// Prevents posting twice: a local letter with this extra id and a set
				// FirstSynchronizationDate means the message was already sent.
				ILetter letter = m_Home.GetLetterByIdMessageExtra(id_MessageExtra, em_whoAmI);
				if (letter != null && letter.FirstSynchronizationDate != null)
				{
					DoStop = ProcessProgressDoStop(CreateStringMessage(
								string.Format("сообщение id_MessageExtra {0} уже отправлено!", id_MessageExtra)));
					return false;
				}
				return true;
			}
			catch (Exception e)
			{
				ProcessProgressDoStop(CreateErrorMessage("не удалось проверить данные об отправке сообщения: {0}", e));
				string mess = string.Format("Ошибка при проверке данных об отправке сообщения из папки {0}", path);
				log.Error(mess, e);
				return false;
			}
		}

		/// <summary>
		/// Проверяет правильность получателей
		/// </summary>
		/// <param name="message"></param>
		/// <returns></returns>
		private bool CheckClients(MessageDetails message,
				string path, ref string recipientsName, ref bool DoStop)
		{
			// Checks that the sender, if given, is the current user and that each recipient user
			// and group exists locally, building a comma-separated list of their GlobalName
			// values. Example: users A and B give "A, B".
			try
			{
				//проверяем правильность поля отправителя
				if (message.From != null && message.From.id_User !=
						(em_whoAmI.id_User))
				{
					// A foreign sender fails without moving the package; the caller then moves it
					// to Ошибки.
					DoStop = ProcessProgressDoStop(CreateStringMessage("нет прав на отправку данного сообщения"));
					DoStop = ProcessProgressDoStop(CreateStringMessage("сообщение не отправлено"));
					return false;
				}
				//проверяем были ли прописаны получатели
				if (message.To == null || (message.To.Users == null && message.To.Groups == null))
				{
					// These failures move the package to Ошибки themselves, so the caller finds
					// the folder gone and skips its own move.
					DoStop = ProcessProgressDoStop(CreateStringMessage("не указан получатель сообщения"));
					MoveToErrors(path);
					DoStop = ProcessProgressDoStop(CreateStringMessage("сообщение не отправлено"));
					return false;
				}
				//проверяем что пользователи, прописанные в сообщении на диске, существуют
				if (message.To.Users != null)
				foreach (RecipientUser user in message.To.Users)
				{
					IUser userInSynch = m_Home.FindDuplicateUser(user.id_User);
					if (userInSynch == null)
					{
						string mess = string.Format("не найден пользователь с идентификатором {0}",
								user.id_User);
						DoStop = ProcessProgressDoStop(CreateStringMessage(mess));
						MoveToErrors(path);
						DoStop = ProcessProgressDoStop(CreateStringMessage("сообщение не отправлено"));
						return false;
					}
					recipientsName = string.IsNullOrEmpty(recipientsName) ?
							userInSynch.GlobalName :
							string.Format("{0}, {1}", recipientsName, userInSynch.GlobalName);
				}
				//проверяем что группы-получатели, прописанные в сообщении, существуют				
				if (message.To.Groups != null)
				foreach (RecipientGroup group in message.To.Groups)
				{
					IGroup groupInSynch = m_Home.FindDuplicateGroup(group.id_Group, null);
					if (groupInSynch == null)
					{
						string mess = string.Format("не найдена группа с идентификатором {0}",
								group.id_Group);
						DoStop = ProcessProgressDoStop(CreateStringMessage(mess));
						MoveToErrors(path);
						DoStop = ProcessProgressDoStop(CreateStringMessage("сообщение не отправлено"));
						return false;
					}
					recipientsName = string.IsNullOrEmpty(recipientsName) ?
							groupInSynch.GlobalName :
							string.Format("{0}, {1}", recipientsName, groupInSynch.GlobalName);
				}
				return true;
			}
			catch (Exception e)
			{
				ProcessProgressDoStop(CreateErrorMessage("не удалось проверить данные о пользователях, указанных в сообщении", e));
				string mess = string.Format("Ошибка при проверке пользователей, указанных в сообщении {0}", path);
				log.Error(mess, e);
				return false;
			}
		}

		/// <summary>
		/// Проверка, является ли статус сообщения допустимым для подписания
		/// </summary>
		/// <param name="message"></param>
		/// <param name="extraInfo"></param>
		/// <param name="DoStop"></param>
		/// <returns></returns>
		private bool CheckStatusReply(MessageDetails message, ExtraInfo extraInfo, ref bool DoStop)
		{
			// Signing the replied-to message is refused when the outgoing message is not a
			// workflow owner and its state is empty or "m". Any other combination passes, as does
			// a reply whose target is not marked for signing.
			bool status = !message.IsWorkflowOwner && (string.IsNullOrEmpty(message.State) || message.State == "m");
			NORROTO.Synchronization.Message messageDoSign = extraInfo.Messages.FirstOrDefault(
				m => m.id_Message == message.id_ReplyTo && m.DoSignThisMessage);
			if (messageDoSign != null)
			{
				if (status)
				{
					string mess = string.Format(
						"сообщение {0} не может быть подписано, т.к. отправляемый протокол является отрицательным",
						message.id_ReplyTo);
					DoStop = ProcessProgressDoStop(CreateStringMessage(mess));
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Отправляет сообщение при нужном статусе сервера
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private bool ScanFolderAndPostData(string path)
		{
			// On success the package folder is deleted with its content; on failure the package
			// ends up in Ошибки.
			bool DoStop = false;
			if (ScanFolderAndPostData(path, ref DoStop))
			{
				Directory.Delete(path, true);
			}
			else
			{
				// The checks may have moved the package to "Ошибки" already.
				if (Directory.Exists(path))
					MoveToErrors(path);
				DoStop = ProcessProgressDoStop(CreateStringMessage("данные не отправлены"));
			}
			return DoStop;
		}

		/// <summary>
		/// Отправляет сообщение при нужном статусе сервера
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private bool ScanFolderAndPostData(string path, ref bool DoStop)
		{
			DoStop = ProcessProgressDoStop(
				CreateStringMessage(string.Format("отправляем подготовленные данные из папки {0}",
						PreparePathForLog(path, ((ISettingHome)m_Home).LastSettings.PathForScanning))));

			// Extra info is required even for packages that only carry signatures.
			ExtraInfo extraInfo = GetExtraInfoOut(path, ref DoStop);

			if (extraInfo == null || DoStop)
			{
				return false;
			}

			// The message is posted only when $message.xml is present; signatures are tried either
			// way.
			string[] files = Directory.GetFiles(path, "$message.xml");

			bool allOk = true;
			if (files != null && files.Count() > 0)//сообщение отправляются только если есть файл с описанием
			{
				// &= does not short-circuit, so a failed post still lets the signatures run, and
				// any single failure fails the whole package.
				allOk &= ScanFileAndPostMessage(path, extraInfo, ref DoStop);
			}

			allOk &= ScanFolderAndPostSignatures(path, extraInfo, ref DoStop);

			return allOk;
		}

		private bool ScanFolderAndPostSignatures(string path, ExtraInfo extraInfo, ref bool DoStop)
		{
			bool allOk = true;

			// Every listed message is tried, and one failure makes the result false.
			foreach (NORROTO.Synchronization.Message msg in extraInfo.Messages)
			{
				allOk &= ScanFolderAndPostSignatures(msg, path, ref DoStop);
			}
			return allOk;
		}

		private bool ScanFolderAndPostSignatures(NORROTO.Synchronization.Message msg, string path, ref bool DoStop)
		{
			try
			{
				// Messages not marked for signing count as a success.
				if (!msg.DoSignThisMessage)
				{
					return true;
				}

				if (string.IsNullOrEmpty(msg.id_Message) && string.IsNullOrEmpty(msg.id_MessageExtra))
				{
					string mess = string.Format(
						"не задан идентификатор сообщения в {0}",
						 Path.Combine(path, "$extrainfo.xml"));
					DoStop = ProcessProgressDoStop(CreateStringMessage(mess));
					return false;
				}

				DoStop = ProcessProgressDoStop(
					CreateStringMessage(string.Format("подписываем сообщение {0}",
						msg.id_Message)));

				// The letter is searched as incoming, by id_Message or id_MessageExtra.
				ILetter letter = m_Home.FindDuplicateLetter(msg.id_Message, msg.id_MessageExtra,
						Letter.letterType_Incoming, em_whoAmI);
				if (letter == null)
				{
					string mess = string.Format("не найдено сообщение с идентификатором {0}",
							msg.id_Message);
					DoStop = ProcessProgressDoStop(CreateStringMessage(mess));
					return false;
				}
				// Letters that do not need the user's signature, or are already signed, fail the
				// package.
				if (!letter.ToSign)
				{
					DoStop = ProcessProgressDoStop(CreateStringMessage("под сообщением не требуется ваша подпись"));
					return false;
				}
				if (letter.ToSign && letter.Signed)
				{
					DoStop = ProcessProgressDoStop(CreateStringMessage("под сообщением уже стоит ваша подпись"));
					return false;
				}

				// Signatures are posted with the user's folder name, the files root and the
				// connection's certificate. A false result falls through to return false without a
				// message.
				if (Client.PostSignaturesForMessage(letter, em_whoAmI.UserFolderName, m_FilesFolderPath, Client.connection.WhoAmICertificate()))
				{
					ProcessPortionOfReactions();
					DoStop = ProcessProgressDoStop(
						CreateStringMessage(string.Format("сообщение {0} подписано",
						msg.id_Message)));
					return true;
				}
			}
			catch (Exception e)
			{
				ProcessProgressDoStop(CreateErrorMessage(
					string.Format("не удалось подписать сообщение {0}",
						msg.id_Message), e));
				string mess = string.Format("Ошибка при подписании сообщения {0}", msg.id_Message);
				log.Error(mess, e);
			}
			return false;
		}

		private bool ScanFileAndPostMessage(string path, ExtraInfo extraInfo, ref bool DoStop)
		{
			try
			{
				// Check order: message file, recipients, parent message, extra id entry, not
				// already sent, reply status. The first failure returns false before anything is
				// posted.
				MessageDetails message = GetPreparedMessageData(path, ref DoStop);
				if (message == null || DoStop)
				{
					return false;
				}

				string recipientsName = string.Empty;
				if (!CheckClients(message, path, ref recipientsName, ref DoStop) || DoStop)
				{
					return false;
				}

				if (!IsFindRootMessage(message, ref DoStop) || DoStop)
				{
					return false;
				}

				// The entry with an extra id but no id_Message identifies the outgoing message
				// itself, and its extra id is stored on the new outgoing record.
				NORROTO.Synchronization.Message messageWithoutId = extraInfo.Messages.FirstOrDefault(
					m => string.IsNullOrEmpty(m.id_Message) &&
									!string.IsNullOrEmpty(m.id_MessageExtra));
				if (messageWithoutId == null)
				{
					DoStop = ProcessProgressDoStop(
						CreateStringMessage("в $extrainfo.xml не найден идентификатор id_MessageExtra к отправляемому письму!"));
					return false;
				}

				if (!FirstSynchronizationDateIsNull(path, messageWithoutId.id_MessageExtra, ref DoStop) || DoStop)
				{
					return false;
				}

				if (!CheckStatusReply(message, extraInfo, ref DoStop))
				{
					return false;
				}

				if (!PostAndSaveMessage(message, messageWithoutId.id_MessageExtra, recipientsName, path, ref DoStop))
				{
					return false;
				}

				// Error text left in exceptionClient after a successful post is reported but does
				// not fail the package.
				if (!string.IsNullOrEmpty(Client.exceptionClient))
				{
					ProcessProgressDoStop(CreateErrorMessage(Client.exceptionClient));
				}

				return true;
			}
			catch (Exception e)
			{
				ProcessProgressDoStop(CreateErrorMessage("не удалось отправить сообщение", e));
				string mess = string.Format("Ошибка при отправке сообщения {0}", path);
				log.Error(mess, e);
				return false;
			}
		}

		private bool PostAndSaveMessage(MessageDetails message, string id_MessageExtra,
			string recipientsName, string path, ref bool DoStop)
		{
			try
			{
				DoStop = ProcessProgressDoStop(
					CreateStringMessage(string.Format("тема - {0}, получатель - {1}",
						message.Subject, recipientsName)));

				// The XML is prepared with a flag that is true when the message has no
				// invoice-type attachment, then posted. A null result means the post failed.
				string xml = Client.connection.PrepMessage(message, !HaveInvoiceAttachment(message));
				message = Client.PostPreparateMessage(xml, m_Home, m_DBPath);

				if (message != null)
				{
					ProcessPortionOfReactions();
					// Recipients come from the message returned by the post, not from the package.
					IList<ILetterRecipient> recipients = GetRecipients(message.To, ref DoStop);
					if (SaveMessage(message, id_MessageExtra, em_whoAmI, recipients))
					{
						DoStop = ProcessProgressDoStop(CreateStringMessage("отправили успешно"));
						return true;
					}
				}
				DoStop = ProcessProgressDoStop(CreateStringMessage("не удалось отправить сообщение"));
				return false;
			}
			catch (Exception e)
			{
				ProcessProgressDoStop(CreateErrorMessage("не удалось отправить сообщение", e));
				string mess = string.Format("не удалось отправить сообщение {0}", path);
				log.Error(mess, e);
				return false;
			}
		}

		private bool SaveMessage(MessageDetails message, string id_MessageExtra,
			IUser em_from, IList<ILetterRecipient> recipients)
		{
			// Creates the outgoing record with its extra id and the sync dates of the posted
			// message, converts its fields and attachments, and stores the files.
			ITransaction t = m_Home.StartTransaction();
			em_whoAmI.StartEdit(t);
			try
			{
				IOutcoming outcoming = m_Home.AddOutcoming(t);
				outcoming.From = m_Home.GetUserInSession(em_from);
				outcoming.id_MessageExtra = id_MessageExtra;
				outcoming.FirstSynchronizationDate = message.DateSent;
				outcoming.LastSynchronizationDate = message.DateLastEdit;

				ConvertMessageToLetter(
						message, em_from, recipients, false,
						outcoming, t);

				string pathForAttachments = GetPathForAttachments(false);
				ConvertAttachments(
					outcoming,
					message,
					LoadDataLetter.GetFilePath(pathForAttachments, outcoming));
				Client.SavePostOutcoming(m_Home, outcoming, message, pathForAttachments);

				// Messages with an invoice-type attachment are also sent through
				// PostLetterToDiadoc inside this transaction, and a failure there rolls back the
				// record. Other messages commit at once.
				bool haveInvoce = HaveInvoiceAttachment(outcoming);
				if (!haveInvoce || PostLetterToDiadoc(outcoming, message, pathForAttachments))
				{
					t.Commit(); 
					return true;
				}
				else
				{
					t.Rollback();
				}
			}
			catch (Exception ex)
			{
				t.Rollback();
				string mess = !string.IsNullOrEmpty(Client.exceptionClient) ? Client.exceptionClient
					: string.Format("Ошибка при сохранении сообщения: {0}", ex.Message);
				log.Error(mess, ex);
				ProcessProgressDoStop(CreateErrorMessage(mess));
			}
			return false;
		}

		private bool IsFindRootMessage(MessageDetails message, ref bool DoStop)
		{
			// A message without id_ReplyTo passes. A reply needs its parent stored locally as
			// incoming.
			bool result = true;
			if (!string.IsNullOrEmpty(message.id_ReplyTo))
			{
				ILetter parentLetter = m_Home.FindDuplicateLetter(message.id_ReplyTo, true,
					Letter.letterType_Incoming, em_whoAmI);
				result = parentLetter != null;
				if (!result)
				{
					DoStop = ProcessProgressDoStop(CreateStringMessage("Не найдено исходное сообщение {0}!",
							message.id_ReplyTo));
				}
			}
			return result;
		}
		#endregion

		private void MoveToErrors(string path)
		{
			// The error folder reuses the package folder's name: the first 16 characters are
			// dropped and the rest is cut at the first underscore. A name with an underscore right
			// after those characters gives an empty id, so the error folder has no id part.
			string id_Message = new DirectoryInfo(path).Name;
			id_Message = id_Message.Substring(16);
			int index = id_Message.IndexOf('_');
			id_Message = index < 0 ? id_Message : index == 0 ? "" : id_Message.Substring(0, index);
			string pathForScanning = ((ISettingHome)m_Home).LastSettings.PathForScanning;
			// The package moves to a new subfolder of Ошибки with a name built by CreateFolder,
			// and that move is reported.
			string errorFolder = CreateFolder(pathForScanning, "Ошибки", id_Message, false);
			Directory.Move(path, errorFolder);
			ProcessProgressDoStop(CreateStringMessage(string.Format("подготовленное письмо перемещено в папку {0}", PreparePathForLog(errorFolder, pathForScanning))));
		}
		#endregion
	}
}
