// Stand-in for the workstation host: the host log. Lines go to System.Diagnostics.Trace
// (add a trace listener to see or collect them).
using System;
using System.Diagnostics;
using System.Globalization;

namespace NovelLogManagement
{
    public enum Log4NetLevel
    {
        Debug,
        Error
    }

    public static class NovelLog
    {
        /// <summary>
        /// Writes "time [LEVEL] node/module: message"; a format that does not fit its arguments is
        /// written as it is, so logging never throws.
        /// </summary>
        public static void WriteLog(Log4NetLevel level, string nodeName, string moduleName, string format, params object[] args)
        {
            string message;
            try
            {
                message = args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            }
            catch (FormatException)
            {
                message = format;
            }
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}/{3}: {4}",
                DateTime.Now, level.ToString().ToUpperInvariant(), nodeName, moduleName, message));
        }
    }
}
