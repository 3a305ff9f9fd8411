/*
 * Adapts the WebSocket library's logging interface to one log4net logger shared by the whole
 * class. The caller's type argument is accepted but ignored. Errors are also written to the .NET
 * Trace listeners.
 */
using log4net;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using WebSockets.Common;

namespace WebSocketSigner.Server
{
    class WebSocketLogger : IWebSocketLogger
    {
        /// <summary>
        /// One static logger named after this class, also handed out through GetLogger, so every
        /// instance and outside caller write to the same log4net category.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Information(Type type, string format, params object[] args)
        {
            log.InfoFormat(format,args);
        }

        public void Warning(Type type, string format, params object[] args)
        {
            log.WarnFormat(format, args);
        }

        public void Error(Type type, string format, params object[] args)
        {            
            // Errors go to Trace as well as log4net, so they appear in any attached trace
            // listeners even if log4net is not configured.
            Trace.TraceError(format, args);
            log.ErrorFormat(format, args);
        }

        public void Error(Type type, Exception exception)
        {
            // Formats the exception through "{0}", which writes its ToString output, including the
            // stack trace, into both sinks.
            Error(type, "{0}", exception);
        }

        public static ILog GetLogger()
        {
            return log;
        }
    }
}
