/*
 * Appends entries to a daily text file in a Logs folder under the parent of the executable's
 * folder. When the file cannot be written, it sends a notification with the exception text
 * instead.
 */
using System;
using System.IO;

namespace LORRONO.Client.Updater.Services
{
    class LogService
    {
        public static void Log(string titulo, string mensagem, bool error = true)
        {
            try
            {
                string strPath = Directory.GetParent(System.Windows.Forms.Application.StartupPath).FullName;
                // One file per day, named by the date as "Logs\<yyyyMMdd>.txt" and resolved
                // against the parent of the startup folder.
                string strLogFile = @"Logs\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                string strLogFilePath = Path.Combine(strPath, strLogFile);

                FileInfo fileInfo = new FileInfo(strLogFilePath);
                fileInfo.Directory.Create(); // If the directory already exists, this method does nothing.
                if (!File.Exists(strLogFilePath))
                {
                    File.Create(strLogFilePath).Close();
                }

                using (StreamWriter streamWriterExceptionMessage = File.AppendText(strLogFilePath))
                {
                    AppendLog(titulo, mensagem, streamWriterExceptionMessage, error);
                }
            }
            catch (Exception e)
            {
                // NotificationService.Send swallows its own errors, so a logging failure never
                // reaches the caller.
                new NotificationService().Send("", "Log Save", e.ToString());
            }
        }

        private static void AppendLog(string titulo, string mensagem, TextWriter txtWriter, bool error)
        {
            txtWriter.WriteLine("-----------------------------------------------------------------");

            // Non-error entries get only the separator and message line, without title or
            // timestamp.
            if (error)
            {
                txtWriter.Write("\r\nLog " + titulo + " : ");
                txtWriter.WriteLine("\r\nData: " + DateTime.Now.ToLongTimeString() + " " + DateTime.Now.ToLongDateString());
            }

            txtWriter.WriteLine("Menssagem: " + mensagem);
        }

    }
}
