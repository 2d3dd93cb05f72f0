/*
 * Appends timestamped lines to log.txt in the folder of the executing assembly's first module,
 * through one shared instance. The two overloads that open the file do so in append mode, hand the
 * text to the TextWriter overload, then flush. The static Disable flag is checked only in that
 * overload, so while it is set the file is still opened, and created if missing, but nothing is
 * written. Exceptions are caught and dropped, so a logging failure never reaches the caller.
 */
using System;
using System.IO;

namespace SCAN.lib
{
    /// <summary>
    /// #FOLDER: lib
    /// #CAPTION: Logger 
    /// #DATE: 2014/03/08
    /// #REVISION:  No.0
    /// </summary>
    public class LogWriter
    {
        // #SINGLETON
        private static LogWriter logWriter = null;

        public static LogWriter getInstance()
        {
            // The instance is created on the first call, and every later call returns that same
            // object.
            if (logWriter == null) logWriter = new LogWriter();
            return logWriter;
        }

        // #MEMBERS
        private string m_exePath = string.Empty; // 프로그램 폴더

        // #CONSTRUCTOR
        /// <summary>
        /// # 1 Set exe root path
        /// </summary>
        private LogWriter()
        {
            // Get the path of the executing assembly.
            m_exePath = System.IO.Path.GetDirectoryName(this.GetType().Assembly.GetModules()[0].FullyQualifiedName);
        }

        // #METHODS
        public static bool Disable = false;

        /// <summary>
        /// # 1 Open the log file for appending (created if missing)
        /// # 2 Write to the file.
        /// </summary>
        /// <param name="logMessage"></param>
        public void Log(string logMessage)
        {

            try
            {
                using (StreamWriter txtWriter = System.IO.File.AppendText(m_exePath + "\\log.txt"))
                {

                    Log(logMessage, txtWriter);

                    txtWriter.Flush();
                    txtWriter.Close();
                }

            }
            catch (Exception)
            {
            }
        }

        public void Log(string[] values)
        {
            try
            {
                using (StreamWriter txtWriter = System.IO.File.AppendText(m_exePath + "\\log.txt"))
                {
                    string msg = "[";
                    Boolean isFirst = true;

                    foreach (string s in values)
                    {
                        // Each value is quoted and ends with a newline, and every value after the
                        // first is prefixed by a comma. For example, {"a","b"} gives
                        // ["a"\n,"b"\n], and an empty array gives [].
                        msg = msg + string.Format("{0}\"{1}\"\n", (isFirst) ? "" : ",", s);
                        isFirst = false;
                    }

                    msg += "]";
                    Log(msg, txtWriter);

                    txtWriter.Flush();
                    txtWriter.Close();
                }

            }
            catch (Exception)
            {
            }
        }

        public void Log(string logMessage, TextWriter txtWriter)
        {
            if (Disable)
            {
                return;
            }

            try
            {
                // Uses local time, so a line reads like "2014-03-08 09:05:00| message".
                txtWriter.WriteLine("{0}| {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), logMessage);
            }
            catch (Exception)
            {
            }
        }
    }
}
