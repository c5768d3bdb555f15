using System;
using System.IO;

namespace Downloader
{
    /// <summary>
    /// Writes the event and error logs under Logs/&lt;FolderName&gt;/&lt;yyyy-MM-dd&gt;/ in the folder the
    /// library runs from, and the GLog punch lines. Writes go one at a time through one lock, and a
    /// failed write never throws into its caller.
    /// </summary>
    public static class LogWrite
    {
        private static readonly object objLock = new object();

        public enum FolderName
        {
            StatusPacket,
            POSTAPI
        }

        /// <summary>
        /// Appends the text, stamped with the time, to &lt;fileName&gt;.log while Glbl_EnabledLogWrite is "Y".
        /// </summary>
        public static void AddLogsInqueue(string strLog, FolderName folderName, string fileName)
        {
            if (ClsGlobal.Glbl_EnabledLogWrite != "Y") return;

            string strFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", folderName.ToString(), DateTime.Now.ToString("yyyy-MM-dd"));
            AddLogsInqueue_Glog(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + strLog, strFolder, fileName + ".log");
        }

        /// <summary>
        /// Logs the exception's message and stack trace.
        /// </summary>
        public static void AddLogs_Error(Exception ex, FolderName folderName, string fileName)
        {
            AddLogsInqueue(ex.Message + Environment.NewLine + ex.StackTrace, folderName, fileName);
        }

        /// <summary>
        /// Appends data as one line of folderPath/fileName; an empty folderPath is the current folder.
        /// </summary>
        /// <returns>1 when the line was written, 0 when the write failed</returns>
        public static int AddLogsInqueue_Glog(string data, string folderPath, string fileName)
        {
            try
            {
                lock (objLock)
                {
                    if (folderPath != "") Directory.CreateDirectory(folderPath);
                    File.AppendAllText(Path.Combine(folderPath, fileName), data + Environment.NewLine);
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
