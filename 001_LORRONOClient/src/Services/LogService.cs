/*
 * Appends log entries to one text file per local day, named yyyyMMdd. When writing fails, the
 * exception text is posted as a notification instead of being thrown.
 */
using System;
using System.IO;

namespace LORRONO.Client.Services
{
    class LogService
    {
        /// <summary>
        /// Appends to Logs\yyyyMMdd.txt beside the executable. isLogServer marks an error line,
        /// written with its title and date.
        /// </summary>
        public static void Log(string titulo, string mensagem, bool isLogServer = false)
        {
            try
            {
                string strLogFile = @"Logs\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                // Joining with StartupPath keeps the log beside the executable whatever the
                // working directory is.
                string strLogFilePath = Path.Combine(System.Windows.Forms.Application.StartupPath, strLogFile);

                FileInfo fileInfo = new FileInfo(strLogFilePath);
                fileInfo.Directory.Create(); // If the directory already exists, this method does nothing.

                // AppendText creates a missing file. The using closes it after each entry, so no
                // handle stays open between calls.
                using (StreamWriter streamWriterExceptionMessage = File.AppendText(strLogFilePath))
                {
                    AppendLog(titulo, mensagem, streamWriterExceptionMessage, isLogServer);
                }
            }
            catch (Exception e)
            {
                // The returned task is discarded, so Log does not wait for the post.
                _ = new NotificationService().Send("", "Log Save", e.ToString());
            }
        }

        private static void AppendLog(string titulo, string mensagem, TextWriter txtWriter, bool isLogServer)
        {
            txtWriter.WriteLine("-----------------------------------------------------------------");

            // Without isLogServer, only the separator line and the message are written, with no
            // title or time.
            if (isLogServer)
            {
                txtWriter.Write("\r\nLog " + titulo + " : ");
                txtWriter.WriteLine("\r\nData: " + DateTime.Now.ToLongTimeString() + " " + DateTime.Now.ToLongDateString());
            }

            txtWriter.WriteLine("Menssagem: " + mensagem);
        }
    }
}
