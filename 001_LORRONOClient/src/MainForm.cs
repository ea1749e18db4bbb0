/*
 * Runs a window that moves files between local folders and a remote store on timers.
 * ValidateConfig loads the saved settings and checks the key through ConfigService; depending on
 * the result it opens the key or settings dialog, schedules the updater, or calls Process, which
 * points the folder watcher at the upload folder and turns on the upload and download timers. Each
 * timer tick starts a worker thread (UploadFiles or DownloadFiles) only if the previous one has
 * finished. The upload queue UploadService.Files is shared by the UI-thread watcher handler and
 * the upload worker under a lock on the list, and workers touch the list boxes only through
 * Invoke.
 */
using LORRONO.Client.Entities;
using LORRONO.Client.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Config = LORRONO.Client.Entities.Config;
using Thread = System.Threading.Thread;
using Timer = System.Windows.Forms.Timer;

namespace LORRONO.Client
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Last upload worker; TimerUpload_Tick replaces it only when it is null or no longer
        /// alive, so two upload loops never run over the same queue.
        /// </summary>
        private Thread threadUpload;
        private Thread threadDownload;
        private ConfigSettings _configSettings = new ConfigSettings();
        public MainForm()
        {           
            // Any other process with the same name counts as a running copy, whatever its path.
            var processo = System.Diagnostics.Process.GetCurrentProcess();
            if (System.Diagnostics.Process.GetProcessesByName(processo.ProcessName).Any(p => p.Id != processo.Id))
            {
                MessageBox.Show("LORRONO.Client já está sendo executado!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Returning before InitializeComponent leaves no controls created; Program.Main
                // runs the form only if it is not disposed.
                Close();
                return;
            }
            InitializeComponent();
            this.ValidateConfig();
        }

        private void ValidateConfig()
        {
            // Reloaded on every call, so recursive calls after a dialog see the values it saved.
            _configSettings = _configSettings.GetSettings();

            ConfigService service = new ConfigService();
            Config.StartEnum start = service.Start(_configSettings.Key);
            if (start == Config.StartEnum.Ok || start == Config.StartEnum.UpdateVersion)
            {
                if (start == Config.StartEnum.UpdateVersion)
                {
                    // The updater is started from a System.Timers.Timer thread about 10 ms later
                    // and the app then exits; meanwhile this call carries on into the folder check
                    // below.
                    string dirUpdate = Path.Combine(Application.StartupPath, "Updater");
                    ProcessStartInfo startInfo = new ProcessStartInfo($"{dirUpdate}\\LORRONO.Client.Updater.exe");
                    startInfo.WindowStyle = ProcessWindowStyle.Maximized;
                    System.Timers.Timer timer = new System.Timers.Timer(10);
                    timer.Elapsed += (sender, e) =>
                    {
                        // Disabled before doing anything else so the one-shot timer cannot fire a
                        // second time.
                        timer.Enabled = false;
                        System.Diagnostics.Process.Start(startInfo);
                        Application.Exit();
                    };
                    timer.Enabled = true;
                }
                // If any of the three folders is empty, the settings dialog opens, and validation
                // is repeated only if that dialog left Config.StatusConfig true.
                if (String.IsNullOrEmpty(_configSettings.UploadFolder) || String.IsNullOrEmpty(_configSettings.BackupFolder) ||
                String.IsNullOrEmpty(_configSettings.DownloadFolder))
                {
                    new ConfigForm().ShowDialog();
                    if (Config.StatusConfig)
                    {
                        // The nested call ends with the status block below, and this outer call
                        // then runs the same block again with the same static flags.
                        this.ValidateConfig();
                    }
                }
                else
                {
                    this.Process();
                }
            }
            else if (start == Config.StartEnum.ErroChaveBranca)
            {
                new KeyForm().ShowDialog();
                if (Config.Status)
                {
                    this.ValidateConfig();
                }
            }
            else
            {
                // Stays empty for any result not matched below, which gives a blank warning box.
                var msg = "";
                if (start == Config.StartEnum.ErroConexao)
                {
                    msg = "Verifique sua conexão com a Internet não foi possível conectar com os servidores da LORRONO!";
                }
                else if (start == Config.StartEnum.ErroStart)
                {
                    msg = "Não foi possível iniciar o sistema verifique sua conexão com a Internet!";
                }
                else if (start == Config.StartEnum.ErroChaveInvalida)
                {
                    msg = "Chave de acesso inválida entre em contato com a LORRONO!";
                }
                else if (start == Config.StartEnum.ErroApiURLInvalida)
                {
                    msg = "URL de acesso inválida entre em contato com a LORRONO!";
                }
                MessageBox.Show(msg, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Both flags must be true for the running state; the key is then pinged every 600000
            // ms, which is ten minutes.
            if (Config.Status && Config.StatusConfig)
            {
                timerPing.Enabled = true;
                timerPing.Interval = 600000;
                imageIniciado.Visible = true;
                imageParado.Visible = false;
                labelError.Visible = false;
                btnClear.Enabled = true;
            }
            else
            {
                // Both-false is tested first, so the key-only text appears only when the settings
                // are valid, for example Status false with StatusConfig true.
                if (!Config.StatusConfig && !Config.Status)
                {
                    labelError.Text = "Atenção! Verifique a configuração e a chave de acesso.";
                }
                else if (!Config.Status)
                {
                    labelError.Text = "Atenção! Verifique a chave de acesso.";
                }
                else if (!Config.StatusConfig)
                {
                    labelError.Text = "Atenção! Verifique as configurações.";
                }                
                imageIniciado.Visible = false;
                imageParado.Visible = true;
                labelError.Visible = true;
                btnClear.Enabled = false;
            }
        }

        private void Process()
        {
            // The watcher already has EnableRaisingEvents set in InitializeComponent; setting Path
            // here decides which folder tree feeds FileUpload_Created.
            fileUpload.Path = Config.UploadFolder;

            UploadService.GetAllUploadFiles();

            timerUpload.Enabled = true;
            // Config.Timer is in seconds, so 30 gives 30000 ms; 0 falls back to 60000 ms.
            timerUpload.Interval = Config.Timer != 0 ? Config.Timer * 1000 : 60000;
            listBoxUpload.Items.Clear();
            listBoxUpload.Items.Add("Processo de Upload em Execução!");

            timerDownload.Enabled = true;
            timerDownload.Interval = Config.Timer != 0 ? Config.Timer * 1000 : 60000;
            listBoxDownload.Items.Clear();
            listBoxDownload.Items.Add("Processo de Download em Execução!");
        }

        private void UploadFiles()
        {
            Invoke((MethodInvoker)(() =>
            {
                // The log is cleared only when there is work, so an empty run appends a separator
                // and a "0 files" line to the existing text.
                if (UploadService.Files.Count > 0)
                {
                    listBoxUpload.Items.Clear();
                }
                listBoxUpload.Items.Add("-------------------------------------------------------------------------------------");
                listBoxUpload.Items.Add($"{DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")} - Será realizado o upload de '{UploadService.Files.Count}' arquivos!");
                listBoxUpload.TopIndex = listBoxUpload.Items.Count - 1;
            }));
            try
            {
                // The head item is read under the lock but uploaded outside it, so the watcher can
                // keep adding while a transfer runs; the item is removed only after it has been
                // handled.
                while (true)
                {
                    UploadItem file;
                    lock (UploadService.Files)
                    {
                        if (!UploadService.Files.Any())
                        {
                            break;
                        }
                        file = UploadService.Files[0];
                    }
                    if (File.Exists(file.Path))
                    {
                        // Starting at -1 forces at least one sample; the size is read once a
                        // second until two reads match, for example 100, 250, 250 stops at 250.
                        long lenPrevious = -1;

                        while (lenPrevious != (new FileInfo(file.Path).Length))
                        {
                            lenPrevious = (new FileInfo(file.Path).Length);
                            Thread.Sleep(TimeSpan.FromSeconds(1));
                        }

                        // An empty file, or one that no longer exists, is not sent or moved, but
                        // it is still dropped from the queue and logged as sent.
                        if (lenPrevious > 0)
                        {
                            TransferService ts = new TransferService();
                            // For watcher items Name is relative to the watched folder, so
                            // "sub\a.txt" becomes "sub/a.txt" as the remote name.
                            ts.UploadFile(file.Path, file.Name.Replace("\\", "/"));

                            string backupfile = file.Path.Replace(Config.UploadFolder, Config.BackupFolder);
                            if (File.Exists(backupfile))
                            {
                                // An older backup with the same name is removed first, because
                                // File.Move fails when the target exists.
                                File.Delete(backupfile);
                            }
                            // Creates the matching subfolders under the backup folder before the
                            // move.
                            new FileInfo(backupfile).Directory.Create();
                            File.Move(file.Path, backupfile);
                        }
                    }

                    lock (UploadService.Files)
                    {
                        UploadService.Files.Remove(file);
                    }
                    Invoke((MethodInvoker)(() =>
                    {
                        string msg = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " - Enviado: " + file.Name;
                        listBoxUpload.Items.Add(msg);
                        listBoxUpload.TopIndex = listBoxUpload.Items.Count - 1;
                        LogService.Log("Upload Files", msg);
                    }));
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop before Remove, so the failing item stays at the head
                // and is tried again on the next tick that starts a worker.
                LogService.Log("[Error Upload Files]", ex.ToString(), isLogServer: true);
                new NotificationService().Send("", "Upload Files", ex.ToString());
                Invoke((MethodInvoker)(() =>
                {
                    listBoxUpload.Items.Add("Atenção");
                    listBoxUpload.Items.Add("Erro ao enviar os arquivos, se o problema persistir entre em contato com a LORRONO!");
                    listBoxUpload.TopIndex = listBoxUpload.Items.Count - 1;
                }));
            }
        }

        /// <summary>
        /// SynchronizingObject is set to this form, so the handler runs on the UI thread while
        /// UploadFiles reads the same list from its worker thread, both under a lock on the list.
        /// </summary>
        private void FileUpload_Created(object sender, FileSystemEventArgs e)
        {
            lock (UploadService.Files)
            {
                UploadService.Files.Add(new UploadItem()
                {
                    Name = e.Name,
                    Path = e.FullPath
                });
            }
        }

        private void BtnClear_Click(object sender, EventArgs e)
        {
            // Stopping the timer only prevents new workers; a running UploadFiles loop keeps going
            // while the queue is cleared and rescanned.
            timerUpload.Stop();
            lock (UploadService.Files)
            {
                UploadService.Files.Clear();
            }
            UploadService.GetAllUploadFiles();
            timerUpload.Start();

            // This may call Process again, which resets the timers and lists, so the lists are
            // rewritten afterwards with the restart text.
            this.ValidateConfig();
            listBoxUpload.Items.Clear();
            listBoxUpload.Items.Add("Processo Upload Reiniciado!");

            listBoxDownload.Items.Clear();
            listBoxDownload.Items.Add("Processo Download Reiniciado!");
        }

        private void MenuGeral_Click(object sender, EventArgs e)
        {
            new ConfigForm().ShowDialog();
            // Validation reruns only when the dialog leaves the settings flag true.
            if (Config.StatusConfig)
            {
                this.ValidateConfig();
            }
        }

        private void MenuChave_Click(object sender, EventArgs e)
        {
            new KeyForm().ShowDialog();
            // Validation reruns only when the dialog leaves the key flag true.
            if (Config.Status)
            {
                this.ValidateConfig();
            }
        }

        private void TimerUpload_Tick(object sender, EventArgs e)
        {
            if (threadUpload == null || !threadUpload.IsAlive)
            {
                threadUpload = new Thread(UploadFiles);
                threadUpload.Start();
            }           
        }

        private void TimerUploadAllFiles_Tick(object sender, EventArgs e)
        {
            UploadService.GetAllUploadFiles();
        }

        private void DownloadFiles()
        {
            TransferService transferService = new TransferService();
            try
            {
                var listFiles = transferService.ListFromGoogleStorage();

                // With more objects than Config.MaxResult, for example 120 against 50, the log
                // announces 50 and only the first 50 are handled this tick.
                if (listFiles.Count > Config.MaxResult)
                {
                    Invoke((MethodInvoker)(() =>
                    {                       
                        listBoxDownload.Items.Clear();
                        listBoxDownload.Items.Add("-------------------------------------------------------------------------------------");                        
                        listBoxDownload.Items.Add($"{DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")} - Será realizado o download de '{Config.MaxResult}' arquivos!");
                        listBoxDownload.TopIndex = listBoxDownload.Items.Count - 1;
                    }));
                }
                else
                {
                    Invoke((MethodInvoker)(() =>
                    {
                        // As in UploadFiles, an empty listing keeps the old log and appends to it.
                        if (listFiles.Count > 0)
                        {
                            listBoxDownload.Items.Clear();
                        }
                        listBoxDownload.Items.Add("-------------------------------------------------------------------------------------");
                        listBoxDownload.Items.Add($"{DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")} - Será realizado o download de '{listFiles.Count}' arquivos!");
                        listBoxDownload.TopIndex = listBoxDownload.Items.Count - 1;
                    }));
                }

                var take = listFiles.Count > Config.MaxResult ? Config.MaxResult : listFiles.Count;
                foreach (StorageObjects file in listFiles.Take(take))
                {
                    // Every "download/" is replaced by a backslash, so with folder C:\in the
                    // object "download/sub/a.xml" maps to C:\in\sub/a.xml, which Path.GetFullPath
                    // later normalises.
                    string downloadFile = Config.DownloadFolder + file.FileName.Replace("download/", "\\");
                    // A name that resolves outside the download folder, for example through "..",
                    // is logged and skipped without being renamed, so it shows up again in later
                    // listings.
                    if (!IsInsideFolder(Config.DownloadFolder, downloadFile))
                    {
                        LogService.Log("[Error Download Files]", "Arquivo ignorado, caminho fora da pasta de download: " + file.FileName);
                        continue;
                    }
                    transferService.FromStorageToFile(file.FileName, downloadFile);
                    // Renamed only after the local write returns, replacing the first eight
                    // characters, so "download/sub/a.xml" becomes "backup/sub/a.xml".
                    transferService.RenameInStorage(file.FileName, "backup" + file.FileName.Substring("download".Length));
                    Invoke((MethodInvoker)(() =>
                    {
                        string msg = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " - Recebido: " + file.FileName.Replace("download/", "");
                        listBoxDownload.Items.Add(msg);
                        listBoxDownload.TopIndex = listBoxDownload.Items.Count - 1;
                        LogService.Log("Download Files", msg);
                    }));
                }
            }
            catch (Exception ex)
            {
                // An exception stops the rest of this batch; objects already renamed stay done and
                // the others are listed again on a later tick.
                LogService.Log("[Error Download Files]", ex.ToString(), isLogServer: true);
                new NotificationService().Send("", "[Error Download Files]", ex.ToString());
                Invoke((MethodInvoker)(() =>
                {
                    listBoxDownload.Items.Add("-------------------------------------------------------------------------------------");
                    listBoxDownload.Items.Add("Atenção");
                    listBoxDownload.Items.Add("Erro ao receber os arquivos, se o problema persistir entre em contato com a LORRONO!");
                    listBoxDownload.TopIndex = listBoxDownload.Items.Count - 1;
                }));
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // An empty folder is treated as the current directory, and both paths are made
            // absolute before comparing.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // The trailing separator stops C:\in from matching C:\inbox\a.xml.
                baseFull += Path.DirectorySeparatorChar;
            }
            // Compared without regard to case, so C:\IN\a.xml counts as inside C:\in.
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private void TimerDownload_Tick(object sender, EventArgs e)
        {
            // A new download worker starts only when the previous one has finished, so one slow
            // batch makes later ticks do nothing.
            if (threadDownload == null || !threadDownload.IsAlive)
            {
                threadDownload = new Thread(DownloadFiles);
                threadDownload.Start();
            }            
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Restores the window that MainForm_Resize hid on minimise; the tray icon stays
            // visible throughout.
            if (WindowState == FormWindowState.Minimized)
            {
                Show();
                WindowState = FormWindowState.Normal;
            }
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Minimising hides the form from the taskbar, leaving only the tray icon to bring it
            // back.
            if (WindowState == FormWindowState.Minimized)
            {
                Hide();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void timerPing_Tick(object sender, EventArgs e)
        {
            ConfigService service = new ConfigService();
            // Settings are read again on each ping, so a key changed through the dialogs is used
            // from the next tick, and no ping is sent while the key is null.
            _configSettings = _configSettings.GetSettings();
            if (_configSettings.Key != null)
            {
                service.Ping(_configSettings.Key);
            }
        }
    }
}
