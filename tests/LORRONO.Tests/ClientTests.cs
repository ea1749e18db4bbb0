/*
 * Drives the client's main window inside the test process. Each test writes Config/config.ini
 * beside the runner through Stub.WriteSettings, then opens MainForm under Ui.WithDialogs, so every
 * dialog it raises is recorded in Ui.Shown and then answered or closed. Private timer handlers and
 * worker methods are invoked by reflection, and the tests check list boxes, files, bucket folders,
 * today's log and the record files. The constructor resets the static state, the demo bucket and
 * the Logs folder, so each test starts the same way. Dispose stops the timers and waits for the
 * worker threads before disposing the form.
 */
using LORRONO.Client;
using LORRONO.Client.Common;
using LORRONO.Client.Repository;
using LORRONO.Client.Services;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Config = LORRONO.Client.Entities.Config;

namespace LORRONO.Tests
{
    /// <summary>
    /// The client's jobs, run in this process: its Config/config.ini and Logs/ are those beside
    /// the runner, and the stand-in serves the API and the buckets.
    /// </summary>
    public class ClientTests : IDisposable
    {
        /// <summary>
        /// Fresh folders under one new temporary folder, used as the upload, backup and download
        /// folders that WriteConfig puts in the settings.
        /// </summary>
        private readonly string _up, _bk, _dl;
        /// <summary>
        /// Set by Open. It stays null when a test never opens the window, and Dispose then has
        /// nothing to stop.
        /// </summary>
        private MainForm _form;

        public ClientTests()
        {
            // Config's members are static and outlive each test in this process, so the flags are
            // reset before every test.
            Config.Status = false;
            Config.StatusConfig = false;
            // The upload queue and the record of shown dialogs are static too. Clearing them keeps
            // one test's entries out of the next test's assertions.
            UploadService.Files.Clear();
            Ui.Shown.Clear();
            var tmp = Stub.NewFolder();
            _up = Directory.CreateDirectory(Path.Combine(tmp, "up")).FullName;
            _bk = Directory.CreateDirectory(Path.Combine(tmp, "bk")).FullName;
            _dl = Directory.CreateDirectory(Path.Combine(tmp, "dl")).FullName;
            // Empties the demo bucket folder, so objects left by an earlier test are gone.
            Stub.Bucket("demo");
            // Logs beside the runner are removed, so Stub.Log reads only what this test writes to
            // today's file.
            if (Directory.Exists(Path.Combine(Application.StartupPath, "Logs")))
            {
                Directory.Delete(Path.Combine(Application.StartupPath, "Logs"), true);
            }
        }

        public void Dispose()
        {
            if (_form != null)
            {
                // The timers are stopped first so that no new run starts. The loop then pumps, for
                // up to the default 30 seconds, until neither worker thread is alive; `?.` with
                // `!= true` counts a thread that was never created as finished.
                Ui.Get<System.Windows.Forms.Timer>(_form, "timerUpload").Stop();
                Ui.Get<System.Windows.Forms.Timer>(_form, "timerDownload").Stop();
                Ui.Pump(() => Ui.Get<Thread>(_form, "threadUpload")?.IsAlive != true && Ui.Get<Thread>(_form, "threadDownload")?.IsAlive != true);
                _form.Dispose();
            }
        }

        /// <summary>
        /// With folders false, the three folders are written as null; the fourth C2 case expects
        /// that to raise ConfigForm. The timer defaults to 600 and maxResult to 10.
        /// </summary>
        private void WriteConfig(string key, bool folders = true, int timer = 600, int maxResult = 10)
        {
            Stub.WriteSettings(Application.StartupPath, new
            {
                Key = key,
                UploadFolder = folders ? _up : null,
                BackupFolder = folders ? _bk : null,
                DownloadFolder = folders ? _dl : null,
                MaxResult = maxResult,
                Timer = timer,
            });
        }

        /// <summary>
        /// The form is built inside WithDialogs, so dialogs raised while it is constructed go to
        /// handler. A form is closed when handler is null or returns false. The form is then shown
        /// and pending messages are processed once.
        /// </summary>
        private MainForm Open(Func<Form, bool> handler = null)
        {
            Ui.WithDialogs(() => _form = new MainForm(), handler);
            _form.Show();
            Application.DoEvents();
            return _form;
        }

        /// <summary>
        /// Joins the items of a private list box with newlines, so an assertion can search every
        /// line as one string.
        /// </summary>
        private string List(string name) => Ui.Items(Ui.Get<ListBox>(_form, name));

        /// <summary>One download run, on its own thread as the timer starts it.</summary>
        private void DownloadTick()
        {
            // Calls the handler as the timer would; the handler starts threadDownload. Pump then
            // waits up to 30 seconds for that thread to end, and the test fails if it is still
            // alive.
            Ui.Call(_form, "TimerDownload_Tick", null, EventArgs.Empty);
            Assert.True(Ui.Pump(() => !Ui.Get<Thread>(_form, "threadDownload").IsAlive));
        }

        /// <summary>
        /// Each case pairs a key and whether folders are set with the expected dialog and
        /// labelError text. A null dialog means the start check passes, both processes start and no
        /// dialog opens.
        /// </summary>
        [Theory]
        [InlineData("chave-demo", true, null, null)]
        [InlineData("", true, "KeyForm", "Atenção! Verifique a configuração e a chave de acesso.")]
        [InlineData("desconhecida", true, "Chave de acesso inválida entre em contato com a LORRONO!", "Atenção! Verifique a configuração e a chave de acesso.")]
        [InlineData("chave-demo", false, "ConfigForm", "Atenção! Verifique as configurações.")]
        public void C2_StartCheck_RunsOrAsksOrWarns(string key, bool folders, string dialog, string error)
        {
            WriteConfig(key, folders);
            Open();

            var labelError = Ui.Get<Label>(_form, "labelError");
            if (dialog == null)
            {
                Assert.Empty(Ui.Shown);
                Assert.True(Ui.Get<PictureBox>(_form, "imageIniciado").Visible);
                Assert.True(Ui.Get<Button>(_form, "btnClear").Enabled);
                Assert.False(labelError.Visible);
                Assert.Contains("Processo de Upload em Execução!", List("listBoxUpload"));
                Assert.Contains("Processo de Download em Execução!", List("listBoxDownload"));
            }
            else
            {
                // Each Ui.Shown entry begins with the form's type name and then holds its texts.
                // So dialog can be a form name such as KeyForm, or the text of a message box.
                Assert.Contains(Ui.Shown, s => s.Contains(dialog));
                Assert.True(labelError.Visible);
                Assert.Equal(error, labelError.Text);
                Assert.False(Ui.Get<Button>(_form, "btnClear").Enabled);
            }
        }

        [Fact]
        public void C11_AddUpdateAppSettings_AddsAndUpdatesTheExeConfig()
        {
            // A unique key, so the first call must add it and the second must update it, whatever
            // earlier runs left in the exe config.
            var key = "Teste" + Guid.NewGuid().ToString("N");
            Settings.AddUpdateAppSettings(key, "um");
            Settings.AddUpdateAppSettings(key, "dois");
            var settings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
            Assert.Equal("dois", settings[key].Value);
            // Saving must keep the existing API setting that the running configuration reads.
            Assert.Equal(ConfigurationManager.AppSettings["API"], settings["API"].Value);
        }

        [Fact]
        public void C3_C4_KeyThenSettings_FromNoConfig_ToRunning_AndSettingsReopenSaved()
        {
            // With no config.ini, the client asks for the key first and then for the settings; the
            // handler below answers both dialogs.
            File.Delete(Path.Combine(Application.StartupPath, "Config", "config.ini"));
            bool keyFormStayedOpen = false;
            Open(form =>
            {
                if (form is KeyForm)
                {
                    var txtKey = Ui.Get<TextBox>(form, "txtKey");
                    var save = Ui.Get<Button>(form, "btnSalvar");
                    // An empty key and then an unknown key are saved first. Each must raise a
                    // message box and leave KeyForm open, which keyFormStayedOpen records after
                    // the second attempt.
                    txtKey.Text = "";
                    save.PerformClick();
                    txtKey.Text = "desconhecida";
                    save.PerformClick();
                    keyFormStayedOpen = form.Visible;
                    txtKey.Text = "chave-demo";
                    save.PerformClick();
                    // Returning true leaves closing to the form's own save.
                    return true;
                }
                if (form is ConfigForm)
                {
                    Ui.Get<TextBox>(form, "txtUpload").Text = _up;
                    Ui.Get<TextBox>(form, "txtBackup").Text = _bk;
                    Ui.Get<TextBox>(form, "txtDownload").Text = _dl;
                    Ui.Get<NumericUpDown>(form, "numMaxResult").Value = 5;
                    Ui.Get<NumericUpDown>(form, "numTimer").Value = 700;
                    Ui.Get<CheckBox>(form, "chkInitialWindows").Checked = true;
                    Ui.Get<Button>(form, "btnSalvar").PerformClick();
                    return true;
                }
                // Any other form, such as a message box, is closed by WithDialogs.
                return false;
            });

            Assert.True(keyFormStayedOpen);
            Assert.Contains(Ui.Shown, s => s.StartsWith("MessageBoxForm") && s.Contains("Informe a chave de acesso!"));
            Assert.Contains(Ui.Shown, s => s.StartsWith("MessageBoxForm") && s.Contains("Chave de acesso inválida"));
            Assert.True(Ui.Get<PictureBox>(_form, "imageIniciado").Visible);
            // Config.Timer is static, so a value of 700 shows that the saved settings were loaded
            // back.
            Assert.Equal(700, Config.Timer);
            var saved = File.ReadAllText(Path.Combine(Application.StartupPath, "Config", "config.ini"));
            Assert.Contains("\"Key\":\"chave-demo\"", saved);
            Assert.Contains("\"InitialWindows\":true", saved);

            string reopened = null;
            // Opens the settings dialog again from the menu. The handler reads its fields before
            // WithDialogs closes it, which shows the saved values are loaded into the dialog.
            Ui.WithDialogs(() => Ui.Call(_form, "MenuGeral_Click", null, EventArgs.Empty), form =>
            {
                reopened = string.Join(";", Ui.Get<TextBox>(form, "txtUpload").Text, Ui.Get<TextBox>(form, "txtBackup").Text, Ui.Get<TextBox>(form, "txtDownload").Text,
                    (int)Ui.Get<NumericUpDown>(form, "numMaxResult").Value, (int)Ui.Get<NumericUpDown>(form, "numTimer").Value, Ui.Get<CheckBox>(form, "chkInitialWindows").Checked);
                return false;
            });
            // The expected string is the three folders, 5, 700 and True joined by semicolons;
            // bool's ToString gives True.
            Assert.Equal($"{_up};{_bk};{_dl};5;700;True", reopened);
        }

        [Fact]
        public void C5_Upload_SendsEachFileOnce_MovesItToBackup_LeavesEmptyFiles()
        {
            // Bucket returns the demo bucket's folder, where uploaded objects appear under
            // upload/.
            var bucket = Stub.Bucket("demo");
            Directory.CreateDirectory(Path.Combine(_up, "sub"));
            File.WriteAllText(Path.Combine(_up, "sub", "a.txt"), "a");
            File.WriteAllText(Path.Combine(_up, "vazio.txt"), "");
            // A timer of 1 keeps the runs frequent, so b.txt, which is written after the manual
            // tick, is sent while Pump waits.
            WriteConfig("chave-demo", timer: 1);
            Open();
            // A manual tick queues both files, including the empty one, with names relative to the
            // upload folder and '/' as the separator.
            Ui.Call(_form, "TimerUploadAllFiles_Tick", null, EventArgs.Empty);
            Assert.Equal(new[] { "sub/a.txt", "vazio.txt" }, UploadService.Files.Select(f => f.Name).OrderBy(n => n));

            File.WriteAllText(Path.Combine(_up, "b.txt"), "b");
            Assert.True(Ui.Pump(() => List("listBoxUpload").Contains("Enviado: b.txt") && List("listBoxUpload").Contains("Enviado: sub/a.txt")), List("listBoxUpload"));

            Assert.Equal("a", File.ReadAllText(Path.Combine(bucket, "upload", "sub", "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(bucket, "upload", "b.txt")));
            Assert.True(File.Exists(Path.Combine(_bk, "sub", "a.txt")));
            Assert.False(File.Exists(Path.Combine(_up, "sub", "a.txt")));
            // The empty file is queued but is neither sent nor moved to backup.
            Assert.True(File.Exists(Path.Combine(_up, "vazio.txt")));
            Assert.False(File.Exists(Path.Combine(bucket, "upload", "vazio.txt")));
            Assert.Contains("Enviado: sub/a.txt", Stub.Log(Application.StartupPath));
        }

        [Fact]
        public void C6_Download_TakesMaxResult_MovesToBackup_SkipsNamesOutsideTheFolder()
        {
            // There are two objects under download/, and a third is added below. With maxResult 2,
            // one run handles two of the three. The assertions show these are sub/dois.txt and the
            // escaping name, while um.txt stays in the bucket.
            var bucket = Stub.Bucket("demo", "download/um.txt", "download/sub/dois.txt");
            WriteConfig("chave-demo", maxResult: 2);
            Open();
            var outside = Path.Combine(Stub.NewFolder(), "f.txt");
            File.WriteAllText(outside, "fora");
            // The client's own storage class uploads an object whose name climbs out of download/
            // with `..\`. The client must log that object and skip it.
            var storage = new GoogleStorage();
            storage.Connection("demo", Config.ServiceAccount);
            storage.ToStorage(outside, "download/..\\fora.txt");

            DownloadTick();

            Assert.Equal("conteúdo de download/sub/dois.txt", File.ReadAllText(Path.Combine(_dl, "sub", "dois.txt")));
            Assert.True(File.Exists(Path.Combine(bucket, "backup", "sub", "dois.txt")));
            Assert.False(File.Exists(Path.Combine(bucket, "download", "sub", "dois.txt")));
            Assert.True(File.Exists(Path.Combine(bucket, "download", "um.txt")));
            Assert.False(File.Exists(Path.Combine(_dl, "um.txt")));
            // Path.GetDirectoryName(_dl) is the parent folder, where the escaping name would land.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(_dl), "fora.txt")));
            Assert.Contains("Recebido: sub/dois.txt", List("listBoxDownload"));
            var log = Stub.Log(Application.StartupPath);
            Assert.Contains("Recebido: sub/dois.txt", log);
            Assert.Contains("Arquivo ignorado, caminho fora da pasta de download: download/..\\fora.txt", log);
        }

        /// <summary>One run of a worker method on a thread of its own, with cross-thread checks on.</summary>
        private Exception OnWorkerThread(string method)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { Ui.Call(_form, method); } catch (Exception e) { error = e; }
            });
            // Cross-thread checks are on only while the worker runs. A worker that touches a
            // control without Invoke then throws, and its exception is returned.
            Control.CheckForIllegalCrossThreadCalls = true;
            thread.Start();
            // Pumping lets the worker's Invoke calls run on this thread; without it, an Invoke
            // would block until the pump's timeout.
            Ui.Pump(() => !thread.IsAlive);
            Control.CheckForIllegalCrossThreadCalls = false;
            return error;
        }

        [Fact]
        public void C5_C6_C10_UnknownBucket_ShowsTheErrors_LogsThem_AndNotifies()
        {
            // The logs show that this key leads to a bucket named 'bucket-inexistente', which is
            // absent from the bucket folders, so both transfers fail.
            WriteConfig("chave-sem-bucket");
            Open();
            File.WriteAllText(Path.Combine(_up, "a.txt"), "a");
            // Queues a.txt directly, as the upload timer would, so that UploadFiles has something
            // to send.
            UploadService.GetAllUploadFiles();
            // A null result means the worker caught its error and reported it through the UI
            // thread, with no cross-thread exception escaping.
            Assert.Null(OnWorkerThread("UploadFiles"));
            Assert.Null(OnWorkerThread("DownloadFiles"));

            Assert.Contains("Erro ao enviar os arquivos, se o problema persistir entre em contato com a LORRONO!", List("listBoxUpload"));
            Assert.Contains("Erro ao receber os arquivos, se o problema persistir entre em contato com a LORRONO!", List("listBoxDownload"));
            var log = Stub.Log(Application.StartupPath);
            Assert.Contains("Log [Error Download Files]", log);
            Assert.Contains("Bucket: 'bucket-inexistente' não encontrado!", log);
            // The notification arrives in the record file some time after the call, so the record
            // is polled.
            Assert.True(Ui.Pump(() => Stub.Record("notifications.txt").Contains("bucket-inexistente")));
            Assert.Contains("\"grupo\":[\"grupo-suporte\"]", Stub.Record("notifications.txt"));
        }

        [Fact]
        public void C7_C8_Restart_RequeuesTheFolder_AndPingPostsTheKey()
        {
            WriteConfig("chave-demo");
            Open();
            // A stale entry with a path that does not exist. The restart must drop it and requeue
            // only what is in the upload folder.
            UploadService.Files.Add(new UploadItem { Name = "velho.txt", Path = "/nao/existe/velho.txt" });
            File.WriteAllText(Path.Combine(_up, "c.txt"), "c");

            Ui.Get<Button>(_form, "btnClear").PerformClick();

            Assert.Equal(new[] { "c.txt" }, UploadService.Files.Select(f => f.Name));
            // Equal, not Contains: the restart clears each list before writing its single message.
            Assert.Equal("Processo Upload Reiniciado!", List("listBoxUpload"));
            Assert.Equal("Processo Download Reiniciado!", List("listBoxDownload"));

            var timerPing = Ui.Get<System.Windows.Forms.Timer>(_form, "timerPing");
            Assert.True(timerPing.Enabled);
            // 600000 ms is ten minutes.
            Assert.Equal(600000, timerPing.Interval);
            // Counts the lines of the ping record before and after one tick. The tick must add one
            // line, ending in the key.
            var pings = Stub.Record("pings.txt").Split('\n').Length;
            Ui.Call(_form, "timerPing_Tick", null, EventArgs.Empty);
            Assert.Equal(pings + 1, Stub.Record("pings.txt").Split('\n').Length);
            Assert.EndsWith(" chave-demo", Stub.Record("pings.txt").Trim());
        }

        [Fact]
        public void C9_Minimise_HidesTheWindow_AndTheTrayIconBringsItBack()
        {
            WriteConfig("chave-demo");
            Open();
            var notifyIcon = Ui.Get<NotifyIcon>(_form, "notifyIcon1");
            Assert.True(notifyIcon.Visible, "ícone");
            // The main window's title carries the version.
            Assert.Equal("Nclient v1.0.0.0", _form.Text);

            _form.WindowState = FormWindowState.Minimized;
            // Minimising raises Resize, which hides the form; the pump waits for that for at most
            // 3 seconds.
            Ui.Pump(() => !_form.Visible, 3);
            Assert.False(_form.Visible, _form.WindowState.ToString());

            // Under Mono and a window manager, Show raises Resize while the window is still
            // minimised, so it is hidden again; the restore itself is what is checked here.
            Ui.Call(_form, "notifyIcon1_DoubleClick", null, EventArgs.Empty);
            // The pump waits up to 3 seconds for the restore.
            Ui.Pump(() => _form.WindowState == FormWindowState.Normal, 3);
            Assert.Equal(FormWindowState.Normal, _form.WindowState);
        }
    }
}
