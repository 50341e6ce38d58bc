/*
 * Writes the program's failure log. Each call appends one line, the time then the message, to
 * log/yyyy-MM-dd.log under the application's base directory. HttpClient logs every failed request
 * here, so a failure to write is swallowed and never breaks the request that logs.
 */
using System;
using System.IO;

namespace JALNEREL.Lib
{
    public static class LogTool
    {
        /// <summary>
        /// Serialises writes from several threads to the same day's file.
        /// </summary>
        private static readonly object locker = new object();

        #region - 写日志 -
        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="message">日志内容</param>
        public static void Write(string message)
        {
            try
            {
                DateTime now = DateTime.Now;
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
                lock (locker)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, now.ToString("yyyy-MM-dd") + ".log"),
                        now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
                }
            }
            catch { }
        }

        /// <summary>
        /// 写入异常日志
        /// </summary>
        /// <param name="ex">异常</param>
        public static void Write(Exception ex)
        {
            Write(ex.ToString());
        }
        #endregion
    }
}
