/*
 * Runs queued Action delegates one at a time on a single background thread. EnqueueTask adds to
 * the queue under a lock and signals an AutoResetEvent, and WorkingLoop drains the queue, sleeping
 * on the event when it is empty. A null entry is the stop marker: Stop enqueues it, joins the
 * thread and clears it so that Start can be called again.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace NORROTO.ToJavascript
{
	internal class AsyncTaskProcessor
	{
        private Thread m_Thread;
        /// <summary>
        /// Auto-reset, so a Set made while the worker is busy is kept and the next WaitOne returns
        /// at once, making the loop recheck the queue.
        /// </summary>
        private AutoResetEvent m_EventWakeUpThread = new AutoResetEvent(false);
        private Queue<Action> m_TaskQueue = new Queue<Action>();

        protected static log4net.ILog log
            = log4net.LogManager.GetLogger(typeof(AsyncTaskProcessor));

        public AsyncTaskProcessor() 
        {
        }

        public void SafeStart()
        {
            // Locking here means two concurrent callers create only one thread; Start itself takes
            // no lock and throws if a thread already exists.
            lock(m_TaskQueue)
            { // решаем проблему одновременного запуска процессора заданий
                if (null == this.m_Thread)
                    this.Start();
            }
        }

        public void Start()
        {
            if (null != m_Thread)
                throw new NORROTOException("can not start async task processor again");
            m_Thread = new Thread(WorkingLoop);
            m_Thread.Start();
        }

        public void Stop()
        {
            if (null == m_Thread)
                throw new NORROTOException("can not stop async task processor for null thread");
            // A null task is the stop signal; the queue is FIFO, so tasks enqueued earlier still
            // run before the loop exits.
            EnqueueTask(null);
            m_Thread.Join();
            m_Thread = null;
        }

        public void EnqueueTask(Action task)
        {
            lock (m_TaskQueue)
            {
                m_TaskQueue.Enqueue(task);
            }
            // Signalled after the lock is released, so the woken worker can take the lock right
            // away.
            m_EventWakeUpThread.Set();
        }

        public void Dispose()
        {
            this.Stop();
        }

        #region WorkingLoop
        private void WorkingLoop()
        {
            while (true)
            {
                Action task = null;

                lock (m_TaskQueue)
                {
                    // An empty queue leaves task null, and the worker waits on the event below
                    // instead of spinning.
                    if (m_TaskQueue.Count > 0)
                    {
                        task = m_TaskQueue.Dequeue();
                        if (null == task)
                        {
                            log.Error("return from WorkingLoop");
                            return; // выходим из базового цикла обработки заданий
                        }
                    }
                }

                if (null == task)
                    m_EventWakeUpThread.WaitOne();
                else
                    this.SafeDoTask(task);
            }
        }
        
        private void SafeDoTask(Action task)
		{
            // The opening brace is passed as an argument because a literal brace in a format
            // string would need escaping.
            log.DebugFormat("SafeDoTask {0} {1}.{2}", "{", task.Method.DeclaringType.Name, task.Method.Name);
            try
            {
                task.Invoke();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so one failing task does not end the worker
                // loop.
                log.Error("can not execute async task", ex);
            }
            finally
            {
                log.Debug("SafeDoTask }");
            }
        }
        #endregion WorkingLoop
    }
}
