/*
 * Traces a method's entry and exit at debug level: the derived constructor logs an opening brace,
 * and Dispose logs the closing one, so a using block brackets the output. Nesting is tracked per
 * thread in the log4net ThreadContext keys TracerIndent and TracerIndentCount. The constructor
 * saves and advances these keys, and Dispose puts them back, so tracers must be disposed in
 * reverse order of creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NORROTO
{
    public abstract class MethodTracerBase : IDisposable
    {
        String methodName;
                
        bool TraceMemoryState;

        bool CurrentIndent;
        bool PreviousIndent;

        protected abstract bool log_IsDebugEnabled{ get; }
        protected abstract void log_Debug(string msg);
        protected abstract void log_DebugFormat(string msg, params object[] p);
        
        public MethodTracerBase(String methodName)            
            : this(methodName, false, false)
        {            
        }
        
        public MethodTracerBase(String methodName, bool traceMemoryState)
            :this(methodName, traceMemoryState, false)
        {
            
        }

        /// <summary>
        /// Starts at -1 so that the first indenting tracer on a thread with no stored count ends at
        /// 0. A nested one reads 0 and becomes 1, which gives one space of indent.
        /// </summary>
        int IndentCount = -1;
        Dictionary<int, bool> IndentForThreadId = new Dictionary<int, bool>();   
                
        public MethodTracerBase(String methodName, bool traceMemoryState, bool UseIndent)
        {
            
            TraceMemoryState = traceMemoryState;
            this.methodName = methodName;
            StoreIndent(UseIndent);                     
        }

        void StoreIndent(bool UseIndent)
        {
            CurrentIndent = UseIndent;                        

            // Keeps the enclosing tracer's flag so Dispose can restore it. It stays false when no
            // tracer came before on this thread.
            object o = log4net.ThreadContext.Properties["TracerIndent"];
            if (o!=null)
            {
                PreviousIndent = (bool)o;                
            }                                    

            log4net.ThreadContext.Properties["TracerIndent"] = UseIndent;

            if (CurrentIndent)
            {
                object o1 = log4net.ThreadContext.Properties["TracerIndentCount"];
                
                if (o1 != null)
                {
                    IndentCount = (int)o1;
                }

                IndentCount++;

                log4net.ThreadContext.Properties["TracerIndentCount"] = IndentCount;
            }

        }

        void ReStoreIndent()
        {
            log4net.ThreadContext.Properties["TracerIndent"] = PreviousIndent;

            if (CurrentIndent)
            {                
                // Writes back one less than this tracer's own level instead of decrementing the
                // shared value. This depends on inner tracers having already restored it.
                log4net.ThreadContext.Properties["TracerIndentCount"] = IndentCount-1;
            }
            
        }

        /// <summary>
        /// The derived constructor calls this after assigning its logger, since log_IsDebugEnabled
        /// reads derived state that is not yet set while the base constructor runs.
        /// </summary>
        protected void SafeTraceOnInit()
        {
            if (log_IsDebugEnabled)
            {
                TraceMethod("{ ");
            }
        }
        
        public void Dispose()
        {
            // Thread-context restoration is also inside this check, so it runs only while debug
            // logging is enabled.
            if (log_IsDebugEnabled)
            {                
                if (CurrentIndent)
                {
                    Trace("} ");
                }
                else
                {
                    TraceMethod("} ");
                }
                ReStoreIndent();
            }
        }

        static Dictionary<string, string> m_LoggedAssemblies = new Dictionary<string, string>();

        String IndentString()
        {
            return new String(' ',IndentCount);
        }
       
        public void Trace(String txt)
        {
            if (CurrentIndent)
            {
                log_Debug(IndentString() + txt);
            }
            else
            {
                log_Debug(txt);
            }
        }
        
        /// <summary>
        /// With memory tracing, the line is methodName then postfix, plus GC heap size and the
        /// loaded assembly count. Otherwise postfix comes first, as in "{ Encrypt".
        /// </summary>
        void TraceMethod(String postfix)
        {
            if (TraceMemoryState)
            {
                UInt64 tmem = (UInt64)GC.GetTotalMemory(false);

                var ends = AppDomain.CurrentDomain.GetAssemblies();

                log_DebugFormat("{0}{1} GC.GetTotalMemory(false)={2} AppDomain.CurrentDomain.GetAssemblies().Length={3}",methodName,postfix,smartNumber(GC.GetTotalMemory(false)), ends.Length);

            }
            else
            {
                Trace(postfix + methodName);
            }
            
        }

        public static String smartNumber(Int64 n)
        {            
            return smartNumber(n.ToString());
        }
        
        public static String smartNumber(UInt64 n)
        {
            return smartNumber(n.ToString());            
        }

        /// <summary>
        /// Groups digits in threes from the right. For "1234567" the leading remainder "1" is
        /// written, then " 234" and " 567", giving "1 234 567".
        /// </summary>
        public static String smartNumber(string tmem)
        {
            int l = tmem.Length;

            int m = l % 3;

            StringBuilder sb = new StringBuilder();

            if (m != 0)
            {
                sb.Append(tmem.Substring(0, m));
            }         

            for (int i = m; i < l; i += 3)
            {
                if (i != 0) sb.Append(' ');
                sb.Append(tmem.Substring(i, 3));
            }

            return sb.ToString();
        }
    }
}
