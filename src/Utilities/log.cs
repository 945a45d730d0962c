using System;
using System.IO;

namespace WELRIVAN.Utilities
{
    /// <summary>
    /// The program's own log. Each call appends one line with the time, the level and the message
    /// to a file in PARs.LOG_PATH. Callers use it from catch blocks and from the serial port's
    /// thread, so a failed write is dropped.
    /// </summary>
    static class log
    {
        private const String LOG_FILE = PARs.LOG_PATH + "\\" + PARs.TOOL_NAME + ".log";

        private static readonly Object fileLock = new Object();

        public static void debug(String msg)
        {
            write("DEBUG", msg);
        }

        public static void info(String msg)
        {
            write("INFO", msg);
        }

        public static void error(String msg)
        {
            write("ERROR", msg);
        }

        private static void write(String level, String msg)
        {
            try
            {
                lock (fileLock)
                {
                    File.AppendAllText(LOG_FILE, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + msg + Environment.NewLine);
                }
            }
            catch { }
        }
    }
}
