/*
 * A deterministic clock for tests that also records who asked for the time. Each read of Now
 * returns the start date plus as many seconds as there were earlier reads, then adds one, and
 * appends a separator with the count and a trimmed stack trace to an internal log. QuietNow reads
 * the same time without advancing or logging. Tests fetch and empty the log through GrabLog, and
 * Reset clears both the log and the counter.
 */
using System;
using NORROTO.Kernel;
using System.Text;
using System.Diagnostics;
using log4net;
using System.Reflection;

namespace NORROTO
{
    /// <summary>
    /// источник времени для тестов
    /// </summary>
    public class TestTimeProvider : ITimeProvider
    {
        /// <summary>
        /// счетчик
        /// </summary>
        public int count = 0;
        private StringBuilder logBuilder = new StringBuilder();

        // Начальная отметка времени для инициализации
        private DateTime startDate = new DateTime(1976, 2, 3);

        /// <summary>
        /// конструктор по умолчанию
        /// </summary>
        public TestTimeProvider()
        {
        }

        /// <summary>
        /// конструктор с начальной отметкой времени
        /// </summary>
        /// <param name="timetsart">начальная отметка времени</param>
        public TestTimeProvider(DateTime timetsart)
        {
            startDate = timetsart;
        }

        /// <summary>
        /// сброс отметки, очистка журнала
        /// </summary>
        /// <param name="dt"></param>
        public void Reset(DateTime? dt)
        {
            logBuilder.Length = 0;
            count = 0;
            // Passing null keeps the current start date and only clears the log and counter.
            if (dt.HasValue)
            {
                startDate = dt.Value;
            }
        }

        /// <summary>
        /// сброс отметки, очистка журнала
        /// </summary>
        public void Reset()
        {
            logBuilder.Length = 0;
            count = 0;
        }

        /// <summary>
        /// Забирает очищенный журнал
        /// </summary>
        /// <returns>Содержимое журнала либо null</returns>
        public string GrabLog()
        {
            // An empty log yields null rather than an empty string, so a null check tells that
            // nothing was logged since the last grab.
            string res = (logBuilder.Length == 0) ? null : logBuilder.ToString();
            logBuilder.Length = 0;
            return res;
        }

        /// <summary>
        /// занести в журнал вызов метода тестового провайдера времени
        /// </summary>
        /// <param name="tp">обыект провайдер времени</param>
        /// <param name="mname">Имя метода</param>
        public static void LogMethod(ITimeProvider tp, string mname)
        {
            // Any other provider, such as the real one, is ignored, so callers can log without
            // checking which clock is active.
            TestTimeProvider tp2 = tp as TestTimeProvider;
            if (tp2 != null)
            {
                tp2.logBuilder.AppendLine(mname);
            }
        }

        private static ILog log = LogManager.GetLogger(typeof(TestTimeProvider));

        private static MethodTracer Tracer(string mname)
        {
            return new MethodTracer(log, mname);
        }

        /// <summary>
        /// Stop frames mark the entry points of a request; the trace is cut after the first of
        /// them, as TraceStackTrace shows.
        /// </summary>
        private bool IsStopFrame(string cName, string mName)
        {
                       return ("NORROTO.BLL.AuthorizedAPI" == cName)
                ||    ("NORROTO.BLL.LocalKernel+Session" == cName && "Post" == mName)
                ||    ("NORROTO.BLL.Kernel+Session" == cName && "Post" == mName)
                ||    ("NORROTO.Workflow.Processor" == cName)
                ||    ("NORROTO.BLL.AccessPoint" == cName && "Authenticate" == mName)
                ||   ("NORROTO.BLL.AKernel" == cName && "Authorize" == mName)
                ;
        }

        /// <summary>
        /// Hidden frames are never printed: names containing '&lt;', this class's own frames (so
        /// Now and the trace methods drop out), the two session classes, and the two reaction loop
        /// methods of the workflow processor.
        /// </summary>
        private bool IsHiddenFrame(string cName, string mName)
        {
            return cName.Contains("<") || mName.Contains("<")
                  || ("NORROTO.TestTimeProvider" == cName)
                  || ("NORROTO.BLL.LocalKernel+Session" == cName)
                  || ("NORROTO.BLL.Kernel+Session" == cName)
                  || ("NORROTO.Workflow.Processor" == cName && 
                                (  "ProcessReactionsInfiniteLoop" == mName
                                 || "ProcessReactionsInfiniteLoopExceptionSafe" ==  mName
                                 )
                         )
                  ;
        }

        private void TraceStackTrace(StackFrame[] frames)
        {
            var printframes = new System.Collections.Generic.List<StackFrame>();
            // Frames run from the innermost call outward. While printthis is true every visible
            // frame is kept; once a stop frame is met it becomes false, and later frames are kept
            // only if they are visible stop frames. Example: frames A, B(stop), C, D(stop) print
            // A, B, D.
            bool printthis = true;
            // Longest kept method and class names, used to pad both columns to equal width.
            int maxmname = 0;
            int maxctime = 0;
            foreach (var frame in frames)
            {
                var m = frame.GetMethod();
                var cName = m.DeclaringType.FullName;
                var mName = m.Name;
                bool stop = IsStopFrame(cName, mName);
                
                bool print = !IsHiddenFrame(cName, mName);

                if (print && (printthis || stop))
                {
                    if(mName.Length > maxmname)
                    {
                        maxmname = mName.Length;
                    }
                    if(cName.Length > maxctime)
                    {
                        maxctime = cName.Length;
                    }
                    printframes.Add(frame);
                }

                
                if (stop) printthis = false;
            }

            foreach (var frame in printframes)
            {
                var m = frame.GetMethod();
                var cName = m.DeclaringType.FullName;
                var mName = m.Name;
                
                logBuilder.Append(cName.PadRight(maxctime,' '));
                logBuilder.Append(" .");
                logBuilder.Append(mName.PadRight(maxmname, ' '));
                var mnstr = m.ToString();
                // MethodBase.ToString gives return type, name and parameters, such as "Void
                // Post(Int32)"; only the part from '(' onward is appended, since the name is
                // already printed.
                var brp = mnstr.IndexOf("(");
                logBuilder.Append(mnstr.Substring(brp, mnstr.Length - brp));
                logBuilder.AppendLine();
            }
        }

        
        private void TraceStackTrace()
        {
            // The count printed is the value before this read increments it, so it equals the
            // seconds offset that the read returns.
            logBuilder.AppendFormat("------------------- count={0}", count);
            logBuilder.AppendLine();
            StackTrace trace = new StackTrace();
            TraceStackTrace(trace.GetFrames());
        }


        /// <inheritdoc />
        public DateTime Now
        {
            get
            {
                lock (this)
                {
                    TraceStackTrace();
                    // Post-increment: with count 0 this returns the start date and leaves count at
                    // 1; the next read returns one second later.
                    return startDate.AddSeconds(count++);
                }
            }
        }

        /// <summary>
        /// текущее время без сдвига счетчика и без записи в журнал
        /// </summary>
        public DateTime QuietNow
        {
            get
            {
                lock (this)
                {
                    // Gives the same value the next Now call will return, since count is not
                    // advanced.
                    return startDate.AddSeconds(count);
                }
            }
        }
    }

}
