/*
 * Reports the progress of a long-running job through events. A LongProcess subclass implements Do
 * and calls the ProcessProgress and ProcessWarning methods. Each of these fills one reused
 * event-args object and raises ProgressEvent, whose handlers may set m_Pause or m_Stop on that
 * object. The DoStop methods then act on those flags and tell the job whether to stop, and each
 * 1000th such step by default also forces a garbage collection. Progress_log4net is one such
 * handler and writes the messages to a log.
 */
namespace GALRIRIX.Common
{
	using System;
	using System.Threading;
	using log4net;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// These are the flags a ProgressEvent handler sets to ask the job to pause or stop; only
	/// ProcessPauseStop_DoStop reads them.
	/// </summary>
	public class ProgressStopPauseEventArgs : EventArgs
	{
		public bool m_Pause;
		public bool m_Stop;
	}

	/// <summary>
	/// сообщения, полученные таким образом можно отображать на UI
	/// </summary>
	public class StringMessageBuilder : IMessageBuilder
	{
		string m_MessageText;
		public StringMessageBuilder(string msg)
		{ m_MessageText = msg; }

		public string MessageText
		{ get { return m_MessageText; } }
	}

	public class Progress_log4net
	{
		public log4net.ILog m_Log;
		/// <summary>
		/// This is OnProgress wrapped as a ProgressHandler, ready to be added to a LongProcess's
		/// ProgressEvent.
		/// </summary>
		public ProgressHandler m_ProgressHandler;
		public Progress_log4net(ILog log)
		{
			m_Log = log;
			m_ProgressHandler = new ProgressHandler(this.OnProgress);
		}
		public Progress_log4net()
		{
			m_Log = log4net.LogManager.GetLogger(this.GetType());
			m_ProgressHandler = new ProgressHandler(this.OnProgress);
		}

		/// <summary>
		/// Bare pause/stop notices carry no text and are skipped. InfoProgressEventArgs go to Info,
		/// and every other kind (start, finish, warning, error and garbage-collection notices) goes
		/// to Error.
		/// </summary>
		public void OnProgress(ProgressStopPauseEventArgs e)
		{
			ProgressEventArgs pe = e as ProgressEventArgs;
			if (pe == null)
				return;
			if (pe is InfoProgressEventArgs)
			{
				m_Log.Info(pe.MessageText);
				return;
			}
			m_Log.Error(pe.MessageText);

		}
	}

	public class ProgressEventArgs : ProgressStopPauseEventArgs
	{
		public long m_CountItems;
		public long m_CurrentItem;
		public IMessageBuilder m_MessageBuilder;

		public int Percent
		{
			get
			{
				// With no items the percentage is 0 instead of a division by zero.
				if (m_CountItems == 0)
					return 0;
				// Multiplying before dividing keeps integer precision: 250 of 1000 gives 25000 /
				// 1000 = 25.
				return (int)(m_CurrentItem * 100 / m_CountItems);
			}
		}

		public string MessageText
		{
			get
			{
				if (m_MessageBuilder == null)
					return "";
				return m_MessageBuilder.MessageText;
			}
		}
	};

	/// <summary>
	/// начало процесса
	/// </summary>
	public class StartProgressEventArgs : ProgressEventArgs
	{
	};

	/// <summary>
	/// конец процесса
	/// </summary>
	public class FinishProgressEventArgs : ProgressEventArgs
	{
	};

	public class ErrorProgressEventArgs : ProgressEventArgs
	{
	};

	public class WarningProgressEventArgs : ProgressEventArgs
	{
	};

	public class InfoProgressEventArgs : ProgressEventArgs
	{
	};

	public abstract class LongProcess : ILongProcess
	{
		/// <summary>
		/// число текущего шага, когда надо выполнять сборку мусора
		/// </summary>
		public long m_CollectGarbageOnEachStepNumber = 1000;

		/// <summary>
		/// One args object per kind is reused on every call, so handlers get the same instance each
		/// time, with its fields overwritten by the next report.
		/// </summary>
		InfoProgressEventArgs progress_args = new InfoProgressEventArgs();
		FinishProgressEventArgs finish_args = new FinishProgressEventArgs();
		ErrorProgressEventArgs error_args = new ErrorProgressEventArgs();
		WarningProgressEventArgs warning_args = new WarningProgressEventArgs();
		StartProgressEventArgs start_args = new StartProgressEventArgs();

		/// <summary>
		/// gc_args carries gc_msg as a warning; gc_msg.m_Start picks the start or end text.
		/// </summary>
		StartStopGC gc_msg = new StartStopGC();
		WarningProgressEventArgs gc_args = new WarningProgressEventArgs();
		/// <summary>
		/// This is a plain ProgressStopPauseEventArgs with no text, so Progress_log4net ignores it
		/// during a pause.
		/// </summary>
		ProgressStopPauseEventArgs pause_stop_args = new ProgressStopPauseEventArgs();

		public abstract void Do();

		public event ProgressHandler ProgressEvent;

		/// <summary>
		/// передать сообщение об обработках
		/// </summary>
		public void OnProgress(ProgressStopPauseEventArgs e)
		{
			if (ProgressEvent != null)
				ProgressEvent(e);
		}

		/// <summary>
		/// обработка в цикле
		/// </summary>
		public bool ProcessProgress_DoStop(long count, long current, IMessageBuilder msgb)
		{
			progress_args.m_CountItems = count;
			// Current is clamped to count, so 1200 of 1000 is reported as 1000, that is 100
			// percent.
			progress_args.m_CurrentItem = current > count ? count : current;
			progress_args.m_MessageBuilder = msgb;

			OnProgress(progress_args);

			// Handlers run synchronously inside OnProgress, so any m_Pause or m_Stop they set on
			// progress_args is seen here.
			return ProcessPauseStop_DoStop(progress_args);
		}

		/// <summary>
		/// конечное сообщение
		/// </summary>
		public void ProcessProgress_Finish(long count, long current, IMessageBuilder msgb)
		{
			finish_args.m_CountItems = count;
			finish_args.m_CurrentItem = current > count ? count : current;
			finish_args.m_MessageBuilder = msgb;

			OnProgress(finish_args);
		}

		/// <summary>
		/// обработка в цикле, но аварийное завершение
		/// </summary>
		public void ProcessProgress_Error(long count, long current, IMessageBuilder msgb)
		{
			error_args.m_CountItems = count;
			error_args.m_CurrentItem = current > count ? count : current;
			error_args.m_MessageBuilder = msgb;

			OnProgress(error_args);
		}

		/// <summary>
		/// обработка в цикле, сообщение
		/// </summary>
		public bool ProcessWarning_DoStop(long count, long current, IMessageBuilder msgb)
		{
			warning_args.m_CountItems = count;
			warning_args.m_CurrentItem = current > count ? count : current;
			warning_args.m_MessageBuilder = msgb;

			OnProgress(warning_args);

			return ProcessPauseStop_DoStop(warning_args);
		}

		/// <summary>
		/// начальное сообщение
		/// </summary>
		public void ProcessProgress_Start(long count, IMessageBuilder msgb)
		{
			start_args.m_CountItems = count;
			start_args.m_CurrentItem = 0;
			start_args.m_MessageBuilder = msgb;

			OnProgress(start_args);
		}

		/// <summary>
		/// This counter rises only in ProcessPauseStop_DoStop, that is, once per
		/// ProcessProgress_DoStop or ProcessWarning_DoStop call.
		/// </summary>
		public long m_CurrentStepNumber = 0; //номер текущего шага

		void CollectGargabe(ProgressEventArgs pea)
		{
			//tell, what we do this :)
			gc_args.m_CountItems = pea.m_CountItems;
			gc_args.m_CurrentItem = pea.m_CurrentItem;
			gc_args.m_MessageBuilder = gc_msg;
			// A report is raised before and after GC.Collect, so a display can show the collection
			// running and then finished.
			gc_msg.m_Start = true;
			OnProgress(gc_args);

			GC.Collect();

			gc_msg.m_Start = false;
			OnProgress(gc_args);
		}

		bool ProcessPauseStop_DoStop(ProgressStopPauseEventArgs ea)
		{
			//check collect garbage
			ProgressEventArgs pea = ea as ProgressEventArgs;
			if (pea != null)
			{
				m_CurrentStepNumber++;
				// m_CollectGarbageOnEachStepNumber divides the counter, so it must not be zero;
				// with 1000, the 1000th, 2000th and later steps collect.
				if (m_CurrentStepNumber % m_CollectGarbageOnEachStepNumber == 0)
					CollectGargabe(pea);
			}

			// A stop request wins over a pause.
			if (ea.m_Stop)
				return true;

			if (ea.m_Pause)
			{
				// Pausing blocks the calling thread. Each second it clears the pause flag and
				// raises pause_stop_args, and the wait goes on only while a handler sets m_Pause
				// again; an m_Stop already set on that object ends it with true.
				do
				{
					System.Threading.Thread.Sleep(1000);
					pause_stop_args.m_Pause = false;

					if (pause_stop_args.m_Stop)
						return true;

					OnProgress(pause_stop_args);
				}
				while (pause_stop_args.m_Pause);
			}

			// False tells the job to keep going.
			return false;
		}

		/// <summary>
		/// StartStop для сборки мусора
		/// </summary>
		public class StartStopGC : IMessageBuilder
		{
			/// <summary>
			/// m_Start is set true just before GC.Collect and false after it.
			/// </summary>
			public bool m_Start;

			public string MessageText
			{
				get
				{
					if (m_Start)
						return " @ Сборка мусора ...";
					else
						return " @ Сборка мусора завершена.";
				}
			}
		}
	}
}
