// Stands in for iText 5's iTextSharp.text.log (ILogger, LoggerFactory), which the port lacks.
using System;
using System.Diagnostics;

namespace iTextSharp.text.log
{
    public interface ILogger
    {
        void Info(string message);
    }

    public static class LoggerFactory
    {
        /// <summary>A logger writing to System.Diagnostics.Trace under the type's name.</summary>
        public static ILogger GetLogger(Type klass)
        {
            return new TraceLogger(klass.FullName);
        }

        private class TraceLogger : ILogger
        {
            private readonly string mName;

            internal TraceLogger(string aName)
            {
                mName = aName;
            }

            public void Info(string message)
            {
                Trace.TraceInformation(mName + ": " + message);
            }
        }
    }
}
