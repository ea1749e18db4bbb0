/*
 * Starts the built client and its updater with mono, as separate processes, from a copy of the
 * build in a fresh folder. Settings are written into that copy, and the tests watch visible
 * windows through xdotool, the copy's log and the record files. The constructor copies the build
 * without its Config and Logs and fills the update bucket. Dispose kills every process whose
 * command line names the copy, so a client left running, or restarted by the updater, does not
 * outlive the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LORRONO.Tests
{
    /// <summary>
    /// The programs started with mono as a user starts them, from a copy of the client's build
    /// (with its Updater folder); windows are found by their titles with xdotool.
    /// </summary>
    public class RunTests : IDisposable
    {
        /// <summary>
        /// One new temporary folder per test instance. It holds the copy and is never deleted.
        /// </summary>
        private readonly string _dir = Stub.NewFolder();

        public RunTests()
        {
            // The build folder uses this runner's configuration name, which is the parent of its
            // startup folder (Debug in .../bin/Debug/net48), under the client's bin with target
            // net48.
            var build = Path.Combine(Stub.Root, "001_LORRONOClient", "src", "bin", new DirectoryInfo(Application.StartupPath).Parent.Name, "net48");
            foreach (var file in Directory.GetFiles(build, "*", SearchOption.AllDirectories))
            {
                // The name is relative to build; the +1 skips the separator. Config and Logs are
                // left out, so each test writes its own settings and reads only its own log.
                var name = file.Substring(build.Length + 1);
                if (!name.StartsWith("Config") && !name.StartsWith("Logs"))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(_dir, name)));
                    File.Copy(file, Path.Combine(_dir, name));
                }
            }
            // Objects the updater should write into the copy, with the client/ prefix removed, as
            // C2_U1 checks.
            Stub.Bucket("update", "client/novo.txt", "client/sub/outro.txt");
        }

        public void Dispose() => Stub.KillIn(_dir);

        private Process Start(string exe, string key)
        {
            var folders = Stub.NewFolder();
            // One new folder serves as the upload, backup and download folder. MaxResult and Timer
            // are left out of these settings.
            Stub.WriteSettings(_dir, new { Key = key, UploadFolder = folders, BackupFolder = folders, DownloadFolder = folders });
            // Started through mono without the shell, with the copy as its working folder.
            return Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(_dir, exe)}\"") { UseShellExecute = false, WorkingDirectory = _dir });
        }

        private static bool Window(string title)
        {
            // `--onlyvisible` with an anchored `^title` matches visible windows whose name begins
            // with title. xdotool exits with 0 only when it finds at least one.
            var xdotool = Process.Start(new ProcessStartInfo("xdotool", $"search --onlyvisible --name \"^{title}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Standard output is read to its end before waiting, so a full pipe cannot stall the
            // child.
            xdotool.StandardOutput.ReadToEnd();
            xdotool.WaitForExit();
            return xdotool.ExitCode == 0;
        }

        [Fact]
        public void C1_Start_ShowsTheSplash_ThenTheMainWindow()
        {
            Start("LORRONO.Client.exe", "chave-demo");
            // First the splash, titled after the assembly, must appear, without the main window.
            // Then the main window must appear and the splash must close.
            Assert.True(Ui.Pump(() => Window("LORRONO.Client"), 40));
            Assert.False(Window("Nclient v1.0.0.0"));
            Assert.True(Ui.Pump(() => Window("Nclient v1.0.0.0"), 40));
            Assert.True(Ui.Pump(() => !Window("LORRONO.Client"), 40));
        }

        [Fact]
        public void C1_OtherInstanceRunning_WarnsAndEnds()
        {
            // A copy of sleep, given the client's process name, runs for 120 seconds. A same-named
            // process is therefore already running when the client starts.
            File.Copy("/bin/sleep", Path.Combine(_dir, "LORRONO.Client"));
            Process.Start(new ProcessStartInfo(Path.Combine(_dir, "LORRONO.Client"), "120") { UseShellExecute = false });
            var client = Start("LORRONO.Client.exe", "chave-demo");
            Assert.True(Ui.Pump(() => Window("Aten"), 40));
            // Activates the warning window and presses Return to dismiss it. The client must then
            // exit with code 0 and never show the main window.
            Process.Start("xdotool", "search --onlyvisible --name ^Aten windowactivate --sync key --window %1 Return").WaitForExit();

            Assert.True(client.WaitForExit(20000));
            Assert.Equal(0, client.ExitCode);
            Assert.False(Window("Nclient v1.0.0.0"));
        }

        [Fact]
        public void C2_ApiDown_ShowsTheWarning()
        {
            var config = Path.Combine(_dir, "LORRONO.Client.exe.config");
            // Rewrites every http value in the copied exe config to port 9 on localhost, where the
            // test expects no service, so the API call at start fails.
            File.WriteAllText(config, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(config), "value=\"http[^\"]*\"", "value=\"http://127.0.0.1:9/\""));
            Start("LORRONO.Client.exe", "chave-demo");
            Assert.True(Ui.Pump(() => Window("Aten"), 40));
        }

        [Fact]
        public void C2_U1_OtherVersion_StartsTheUpdater_WhichDownloadsAndStartsTheClientAgain()
        {
            // This key leads to the version branch: the updater writes the bucket's client/
            // objects into the copy, the client exits, and a process started from the copy's
            // executable must appear again.
            var client = Start("LORRONO.Client.exe", "chave-nova-versao");

            Assert.True(Ui.Pump(() => Stub.Log(_dir).Contains("Atualizado: client/sub/outro.txt"), 40), Stub.Log(_dir));
            Assert.Equal("conteúdo de client/novo.txt", File.ReadAllText(Path.Combine(_dir, "novo.txt")));
            Assert.Equal("conteúdo de client/sub/outro.txt", File.ReadAllText(Path.Combine(_dir, "sub", "outro.txt")));
            Assert.True(client.WaitForExit(20000));
            Assert.True(Ui.Pump(() => Stub.ProcessesIn(Path.Combine(_dir, "LORRONO.Client.exe")).Any(), 40));
        }

        [Theory]
        [InlineData("", "Chave de acesso não informada!")]
        [InlineData("desconhecida", "Chave de acesso inválida entre em contato com a LORRONO!")]
        public void U1_BadKey_WarnsAndLogs_AndDownloadsNothing(string key, string message)
        {
            // The updater is started directly from its own folder in the copy.
            Start(Path.Combine("Updater", "LORRONO.Client.Updater.exe"), key);

            Assert.True(Ui.Pump(() => Stub.Log(_dir).Contains(message), 40), Stub.Log(_dir));
            Assert.True(Ui.Pump(() => Window("Aten"), 40));
            // novo.txt is absent, which shows the update bucket was not read.
            Assert.False(File.Exists(Path.Combine(_dir, "novo.txt")));
        }

        [Fact]
        public void U2_UpdateBucketMissing_LogsTheError_AndNotifies()
        {
            // The record's length before the run, so that only notifications this run adds are
            // searched.
            var notifications = Stub.Record("notifications.txt").Length;
            Start(Path.Combine("Updater", "LORRONO.Client.Updater.exe"), "chave-sem-bucket");

            Assert.True(Ui.Pump(() => Stub.Record("notifications.txt").Substring(notifications).Contains("\"title\":\"[Error Updater]\""), 40));
            Assert.Contains("Log [Error Updater]", Stub.Log(_dir));
            Assert.Contains("\"author\":\"Cliente Demo\"", Stub.Record("notifications.txt").Substring(notifications));
        }
    }
}
