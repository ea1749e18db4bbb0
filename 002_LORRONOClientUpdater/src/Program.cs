/*
 * Runs the update as a fixed sequence: key check, listing, download of each file, relaunch. A
 * failure at any step logs, shows a warning and ends Main there. A notification is sent only for
 * listing and download failures, and it is not waited for.
 */
using LORRONO.Client.Updater.Entities;
using LORRONO.Client.Updater.Services;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace LORRONO.Client.Updater
{
    static class Program
    {
        /// <summary>
        /// Downloads every object under client/ of the update bucket into the client's folder,
        /// then starts the client again. Nothing is downloaded when the check fails, and the
        /// client is not started again when the download fails (it would start the update again).
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // With no settings file, the key is null and is passed to Start as it is.
            Config.StartEnum start = new ConfigService().Start(new ConfigSettings().GetSettings()?.Key);
            if (start != Config.StartEnum.Ok)
            {
                // Results without their own text fall to the general message.
                var msg = start switch
                {
                    Config.StartEnum.ErroChaveBranca => "Chave de acesso não informada!",
                    Config.StartEnum.ErroChaveInvalida => "Chave de acesso inválida entre em contato com a LORRONO!",
                    Config.StartEnum.ErroConexao => "Verifique sua conexão com a Internet não foi possível conectar com os servidores da LORRONO!",
                    _ => "Não foi possível iniciar a atualização verifique sua conexão com a Internet!",
                };
                LogService.Log("Updater Start", msg);
                MessageBox.Show(msg, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                var transferService = new TransferService();
                foreach (var file in transferService.ListFromGoogleStorage())
                {
                    // The client/ prefix is cut so each object keeps its relative path:
                    // client/lib/a.dll is written to lib/a.dll under Config.UpdateFolder. Files
                    // are written one by one, so a failure partway leaves the earlier ones already
                    // replaced.
                    transferService.FromStorageToFile(file.FileName, Path.Combine(Config.UpdateFolder, file.FileName.Substring("client/".Length)));
                    LogService.Log("Updater", "Atualizado: " + file.FileName, false);
                }
            }
            catch (Exception ex)
            {
                LogService.Log("[Error Updater]", ex.ToString());
                new NotificationService().Send("", "[Error Updater]", ex.ToString());
                MessageBox.Show("Erro ao atualizar o LORRONO.Client, se o problema persistir entre em contato com a LORRONO!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Reached only after every listed file was written. The executable started is the one
            // inside Config.UpdateFolder.
            Process.Start(Path.Combine(Config.UpdateFolder, "LORRONO.Client.exe"));
        }
    }
}
