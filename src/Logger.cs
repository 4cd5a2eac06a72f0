using System;
using System.IO;
using System.Windows.Forms;

namespace AtherisCustomerFWU
{
    public enum LogType
    {
        Info,
    }

    /// <summary>
    /// Writes the log file, FWUpdate.log beside the program, when Common.LogEnabled is set (the
    /// /log switch). One instance serves every page and thread.
    /// </summary>
    public class Logger
    {
        private static readonly Logger instance = new Logger();
        private readonly string logfile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "FWUpdate.log");

        public static Logger getInstance()
        {
            return instance;
        }

        public void writeLog(string message, LogType type)
        {
            if (!Common.LogEnabled)
                return;
            lock (this)
            {
                File.AppendAllText(logfile, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}\r\n", DateTime.Now, type, message));
            }
        }
    }
}
