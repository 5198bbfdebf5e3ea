/*
 * Runs client synchronization as a singleton that works in the background.
 * StartProcessSynchronization opens a Jet OLE DB database through HomeShort and starts a
 * low-priority background thread. That thread opens the UTF-8 log writer and starts a
 * System.Threading.Timer, then idles until Dispose clears the instance. Each timer tick calls
 * ProcessSynchronization, which syncs either one requested letter or everything through a
 * Client.SynchronizationBase object. Start/EndSynchronization wrap that call: they share the
 * writer with LoadDataLetter and Converter, flag the running state, save the run time to settings
 * and call the registered handlers. Calls that use the writer or the timer only take effect after
 * the thread has created them.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

using log4net;

using GALRIRIX.BLL;
using NORROTO.NHiber;

namespace NORROTO
{
    public class SynchronizationHelper
    {
        private ILog log = LogManager.GetLogger(typeof(SynchronizationHelper));

		#region Поля
		private Client.SynchronizationBase process;
		private Thread ThreadSynchronization;
		/// <summary>
		/// Interval in minutes; every timer period is Timeout * 60000 ms, so 5 gives 300000 ms.
		/// </summary>
		private	int Timeout;

		public string		DBPath				= String.Empty;
		public string		AppDataPath			= String.Empty;
		public string		FilesFolderPath		= String.Empty;
		public string		TmpFolderPath		= String.Empty;
		
		private NORROTOProcessWriter writer;
		private HomeShort home;
		private ILetter letter;
		private bool updateAll;
		/// <summary>
		/// Passed to the next sync run; requests with updateAll set both to null, and a full run
		/// replaces them with the dates the process returns.
		/// </summary>
		private DateTime? DateLastSynchronizationDoc = null;
		private DateTime? DateLastSynchronizationLetter = null;

		public delegate void AfterSynchronization();
		/// <summary>
		/// Called after every run, on the timer's thread; AddHandlerAfterSynchronization skips a
		/// delegate that is already present.
		/// </summary>
		internal IList<AfterSynchronization> handlersAfterSynchronization = new List<AfterSynchronization>();

		public delegate void ToInformAboutSynchronization();
		/// <summary>
		/// Single slot: SetHandlerToInformAboutSynchronization keeps the first delegate until
		/// RemoveHandlerToInformAboutSynchronization clears it.
		/// </summary>
		internal ToInformAboutSynchronization handlerToInformAboutSynchronization = null;
		/// <summary>
		/// Replaced after each full run with the process's ObjectsWaitingUpdates.
		/// </summary>
		private IList objectsWaitingUpdates = new ArrayList();

		private bool _DoAutoSynchronization = false;
		private bool _ProcessRunning = false;
		private bool _StopProcess = false;
		private bool _LastProcessWithError = false;
		private IUser _WhoAmI = null;
		protected bool _ReplaceCarriageReturn = false;
		protected global::Client.SynchronizationBase.ProcessPortionOfReaction _ProcessPortionOfReaction = null;

		#endregion Поля

		#region Свойства

		public bool DoAutoSynchronization
		{ 
			get { return _DoAutoSynchronization; }
			// Changing the flag resets the timer with due time 0, so a tick fires at once. When
			// auto sync is off, that tick returns early unless a request is pending.
			set
			{
				_DoAutoSynchronization = value;
				string s = String.Format("{0} автоматическую синхронизацию", value ? "Включаем" : "Отключаем");
				this.WriteToLogFile(s);
				log.Error(s);
				log.Error("_DoAutoSynchronization= " + _DoAutoSynchronization);
				if (timerNextSynchronization != null)
					timerNextSynchronization.Change(0, Timeout * 60000);
			}
		}
		public bool ProcessRunning
		{
			get { return _ProcessRunning; }
		}
		public bool StopProcess
		{
			get { return _StopProcess; }
		}
		public bool LastProcessWithError
		{
			get { return _LastProcessWithError; }
		}
		public IUser WhoAmI
		{
			// Reads the dates from the value straight away, so a null user throws. The user name
			// is logged only once the writer exists.
			set
			{
				_WhoAmI = value;
				if (writer != null)
					WriteWhoAmI();
				SetDateSynchronization(_WhoAmI.DateLastEditedLetter, 
										_WhoAmI.DateLastEditedDocument);
			}
		}
		public DateTime? DateCurrentSynchronization
		{
			get { return _DateCurrentSynchronization; }
		}
		public bool ReplaceCarriageReturn
		{
			set { _ReplaceCarriageReturn = value; }
		}
		public global::Client.SynchronizationBase.ProcessPortionOfReaction ProcessPortionOfReaction
		{
			set { _ProcessPortionOfReaction = value; }
		}

		#endregion Свойства

        #region 

        private static SynchronizationHelper _instance;
        
        /// <summary>
        /// Created on first access; after Dispose, the next access builds a fresh instance.
        /// </summary>
        public static SynchronizationHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SynchronizationHelper();
                }
                return _instance;
            }
        }

        private SynchronizationHelper()
        {
        }

        /// <summary>
        /// Clearing the instance makes the DoProcess loop exit, which disposes the writer, and
        /// turns later timer ticks into no-ops.
        /// </summary>
        public static void Dispose()
        {
            SynchronizationHelper._instance = null;
        }

        #endregion

		#region Методы

		#region Public

		public void StartProcessSynchronization(string DBFileName)
		{
			string conStr = @"Provider=Microsoft.Jet.OLEDB.4.0;" +
							@"Data Source=" + DBFileName;
			home = new HomeShort("JetDB", conStr);

			// As a background thread it does not keep the application alive at exit.
			ThreadSynchronization = new Thread(new ThreadStart(this.DoProcess));			
			ThreadSynchronization.Name = "Synchronization";
			ThreadSynchronization.IsBackground = true;
			ThreadSynchronization.Priority = ThreadPriority.Lowest;
			ThreadSynchronization.Start();
		}
		public void ThreadSynchronizationAbort()
		{
			ThreadSynchronization.Abort();
		}
		public void ThreadSynchronizationInterrupt()
		{
			ThreadSynchronization.Interrupt();
		}

		private void StartTimerNextSynchronization()
		{
			// Created only once; due time 0 makes the first tick run immediately.
			if (timerNextSynchronization == null)
				timerNextSynchronization = new System.Threading.Timer(new TimerCallback(this.StartNextSynchronization), null, 0, Timeout * 60000);
		}

		/// <summary>
		/// Runs on a thread-pool thread, not on ThreadSynchronization.
		/// </summary>
		private void StartNextSynchronization(object sender)
		{
			if (_instance != null)
				ProcessSynchronization();
		}

		private void WriteWhoAmI()
		{
			WriteToLogFile(String.Format("Пользователь - {0}", _WhoAmI.UserName));
		}

		public void ChangedTimeout(int new_timeout)
		{
			// Blocks until any current run ends. Afterwards the first tick waits a full new
			// period, so 10 minutes gives 600000 ms.
			this.CheckSynchronizationProcessRuning();

			this.Timeout = new_timeout;
			if (timerNextSynchronization != null)
				timerNextSynchronization.Change(this.Timeout * 60000, this.Timeout * 60000);
		}

		private void SetDateSynchronization(DateTime? dateLett, DateTime? dateDoc)
		{
			log.Error("SetDateSynchronization {");
			DateLastSynchronizationLetter = dateLett;
			DateLastSynchronizationDoc = dateDoc;
			log.ErrorFormat("DateLastSynchronizationLetter= {0}", DateLastSynchronizationLetter);
			log.ErrorFormat("DateLastSynchronizationDoc= {0}", DateLastSynchronizationDoc);
			log.Error("SetDateSynchronization }");
		}

		public void AddHandlerAfterSynchronization(AfterSynchronization d)
		{
			log.Error("AddHandlerAfterSynchronization {");
			if (!handlersAfterSynchronization.Contains(d))
				handlersAfterSynchronization.Add(d);
			log.Error("AddHandlerAfterSynchronization }");
		}

		public void RemoveHandlerAfterSynchronization(AfterSynchronization d)
		{
			handlersAfterSynchronization.Remove(d);
		}

		public void SetHandlerToInformAboutSynchronization(ToInformAboutSynchronization d)
		{
			if (handlerToInformAboutSynchronization == null)
				handlerToInformAboutSynchronization = d;
		}

		public void RemoveHandlerToInformAboutSynchronization()
		{
			handlerToInformAboutSynchronization = null;
		}

		public void SetProcessProgressHandler(NORROTOProcessWriter.ProcessProgressHandler handler)
		{
			writer.SetProcessProgressHandler(handler);
		}

		public void RemoveProcessProgressHandler(NORROTOProcessWriter.ProcessProgressHandler handler)
		{
			writer.RemoveProcessProgressHandler(handler);
		}

		public void DoSynchronization(bool updateAll)
		{
			log.Error("DoSynchronization {");
			// The request flag lets a tick run even when auto sync is off. ProcessSynchronization
			// picks it up on the tick forced below.
			_DoSynchronization = true;
			this.updateAll = updateAll;
			if (updateAll)
			{
				// With both dates null, the next full run is not limited by earlier sync dates.
				SetDateSynchronization(null, null);
			}
			if (timerNextSynchronization != null)
				timerNextSynchronization.Change(0, Timeout * 60000);
			log.Error("DoSynchronization }");
		}

		public void DoSynchronizationLetter(ILetter letter, DateTime dateLastSynchronization, bool updateAll)
		{
			log.Error("DoSynchronizationLetter {");
			_DoSynchronization = true;
			this.updateAll = updateAll;
			this.letter = letter;
			// Only the document date is kept; the letter date is cleared.
			SetDateSynchronization(null, dateLastSynchronization);
			if (timerNextSynchronization != null)
				timerNextSynchronization.Change(0, 2000);
			log.Error("DoSynchronizationLetter }");
		}

		#endregion Public

		private void ProcessSynchronization()
		{
			// Returns early when an earlier tick's run is still in progress.
			if (ProcessRunning)
				return;

			if (!_DoAutoSynchronization && !_DoSynchronization)
				return;

			StartSynchronization();

			// A pending letter request takes priority over a full sync for this tick.
			if (letter != null)
				SynchronizationLetter();
			else
				SynchronizationAll();
			// Read after Do returns, so it reflects the run that just finished.
			_LastProcessWithError = process.ProcessFinishWithError;

			EndSynchronization();
		}

		private void StartSynchronization()
		{
			_ProcessRunning = true;
			_DateCurrentSynchronization = DateTime.Now;

			NORROTOProcessWriter aw = writer;	//сохраняем переменную writer
			NORROTO.LoadDataLetter.Writer = aw;
			global::Client.Converter.Writer = aw;
			// Buffering stays on until EndSynchronization calls StopWriteToBuffer.
			writer.StartWriteToBuffer();

			if (handlerToInformAboutSynchronization != null)
				handlerToInformAboutSynchronization();
		}

		/// <summary>
		/// The running flag is cleared only after the settings save, so the inform handler and
		/// after-sync handlers see ProcessRunning as false.
		/// </summary>
		private void EndSynchronization()
		{
			WriteToLogFile("-------- Конец синхронизации --------");
			writer.StopWriteToBuffer();
			NORROTO.LoadDataLetter.Writer = null;
			global::Client.Converter.Writer = null;

			UpdateSettings();

			_ProcessRunning = false;

			if (handlerToInformAboutSynchronization != null)
				handlerToInformAboutSynchronization();

			// These run on the timer's thread-pool thread, so Windows Forms handlers must marshal
			// to the UI thread themselves. A handler may remove itself, so a copy is walked.
			foreach (AfterSynchronization ats in new List<AfterSynchronization>(handlersAfterSynchronization))
				ats();
		}

		private void UpdateSettings()
		{
			// Saves the start time of the run as the last sync date. On failure it logs the
			// message and rolls back, and the exception is not rethrown.
			ITransaction tx = home.StartTransaction();
			try
			{
				ISettings st = home.LastSettings;
				st.StartEdit(tx);
				st.DateLastSynchronization = DateCurrentSynchronization;
				tx.Commit();
			}
			catch (Exception ex)
			{
				WriteToLogFile(String.Format("exception при синхронизации: \r\n{0}", ex.Message));
				tx.Rollback();
			}
		}

		/// <summary>
		/// Passes both stored dates and updateAll into a new Client.Synchronization and carries the
		/// returned dates to the next run.
		/// </summary>
		private void SynchronizationAll()
		{
			WriteToLogFile("-------- Глобальная синхронизация --------");

            process = new Client.Synchronization(home, updateAll, 
                DBPath, DateLastSynchronizationLetter, DateLastSynchronizationDoc);
			process.em_whoAmI = home.GetUserInSession(_WhoAmI);
			process.m_FilesFolderPath = FilesFolderPath;
			process.m_TmpFolderPath = TmpFolderPath;
			process.m_Writer = writer;
			process.ReplaceCarriageReturn = _ReplaceCarriageReturn;
			process.delegateProcessPortionOfReaction = _ProcessPortionOfReaction;

			process.Do();
			DateLastSynchronizationLetter = process.m_DateLastSynchLett;
			DateLastSynchronizationDoc = process.m_DateLastSynchDoc;
			
			objectsWaitingUpdates.Clear();
			((ArrayList)objectsWaitingUpdates).AddRange((ICollection)process.ObjectsWaitingUpdates);
			
			// Clears the one-off request, so later ticks run only while auto sync is on.
			_DoSynchronization = false;
		}

		/// <summary>
		/// Syncs one letter, then reloads the sync dates from the user the process returns.
		/// </summary>
		private void SynchronizationLetter()
		{
			WriteToLogFile(String.Format("-------- Синхронизация письма {0} --------", letter.id_Message));

            process = new Client.SynchronizationLetter(home, letter,
                DateLastSynchronizationDoc, updateAll);
			process.em_whoAmI = home.GetUserInSession(_WhoAmI);
			process.m_FilesFolderPath = FilesFolderPath;
			process.m_TmpFolderPath = TmpFolderPath;
			process.m_Writer = writer;
			process.ReplaceCarriageReturn = _ReplaceCarriageReturn;

			process.Do();

			_DoSynchronization = false;

			// Clearing the letter makes the next tick do a full sync.
			letter = null;
			_WhoAmI = process.em_whoAmI;
			SetDateSynchronization(_WhoAmI.DateLastEditedLetter, 
									_WhoAmI.DateLastEditedDocument);
			// Ends the 2000 ms repetition set by DoSynchronizationLetter.
			if (timerNextSynchronization != null)
				timerNextSynchronization.Change(Timeout * 60000, Timeout * 60000);
		}

		/// <summary>
		/// Thread body. The writer lives only inside this using block, and the loop checks once per
		/// second whether the instance still exists.
		/// </summary>
		private void DoProcess()
		{
			string mainLogFileName = Path.Combine(this.AppDataPath, "Synchronization.log");
			using (writer = new NORROTOProcessWriter(mainLogFileName, true, Encoding.UTF8))
			{
				WriteWhoAmI();

				StartTimerNextSynchronization();

				while (_instance != null)
				{
					DoWaitUpdatingObjects();
				}
			}
		}

		public void DoStopProcess(bool WaitStoped)
		{
			WriteToLogFile("-------- Останавливаем процесс синхронизации --------");
			// Only signals the current process object through its stop flag. A run that has not
			// started yet is not affected.
			if (process != null)
				process.DoStopProcess = true;

			// With WaitStoped set, the call blocks until EndSynchronization clears the running
			// flag.
			if (WaitStoped)
				CheckSynchronizationProcessRuning();
		}

		public void CheckSynchronizationProcessRuning()
		{
			// Polls every 100 ms and has no time limit.
			while (_ProcessRunning)
				Thread.Sleep(100);
		}

		private void WriteToLogFile(string mess)
		{
			// Writes nothing before DoProcess creates the writer or after it is disposed; each
			// line is flushed at once.
			if (writer != null)
			{
				writer.WriteLine(mess);
				writer.Flush();
			}
		}

		private void DoWaitUpdatingObjects()
		{
			Thread.Sleep(1000);
		}

		#endregion Методы

		private System.Threading.Timer timerNextSynchronization;
		/// <summary>
		/// Set by DoSynchronization and DoSynchronizationLetter, and cleared after the requested
		/// run finishes.
		/// </summary>
		private bool _DoSynchronization = false;
		/// <summary>
		/// Set when a run starts and saved to settings when it ends.
		/// </summary>
		private DateTime? _DateCurrentSynchronization = null;
	}
}
