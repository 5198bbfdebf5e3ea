/*
 * Binds MethodTracerBase to a log4net ILog, forwarding its debug-enabled check and debug writes to
 * that logger.
 */
using System;
using log4net;
using log4net.Config;

namespace NORROTO
{
    public class MethodTracer : MethodTracerBase
    {
        ILog log;
       
        protected override bool log_IsDebugEnabled { get { return log.IsDebugEnabled; } }
        protected override void log_Debug(string msg) { log.Debug(msg); }
        protected override void log_DebugFormat(string msg, params object[] p) { log.DebugFormat(msg, p); }
        
        public MethodTracer(ILog alog, String methodName)
            : this(alog,methodName,false,false)
        {            
        }
        

        public MethodTracer(ILog alog, String methodName, bool traceMemoryState, bool UseIndent)
            :base(methodName,traceMemoryState,UseIndent)
        {
            // The logger must be assigned before SafeTraceOnInit, because the opening trace reads
            // it through the overridden members.
            log = alog;                       
            SafeTraceOnInit();
        }
        
        
    }
}
