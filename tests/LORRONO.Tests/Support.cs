/*
 * Helpers shared by both test classes. Stub finds the solution root and the stubs/run folders,
 * where buckets are plain folders and calls are recorded. It also writes the client's settings,
 * reads logs and finds or kills processes by their command line. Ui answers dialogs while an
 * action runs and reaches private members of forms by reflection. The assembly attribute turns off
 * parallel runs, because the tests share static state, buckets, record files and the folders
 * beside the runner.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LORRONO.Tests
{
    /// <summary>
    /// Paths of the running stand-in (stubs/run beside the solution) and of the client's files.
    /// </summary>
    static class Stub
    {
        /// <summary>
        /// Static field initialisers run in text order, so Root is set before Buckets and Records
        /// use it.
        /// </summary>
        public static readonly string Root = FindRoot();
        public static readonly string Buckets = Path.Combine(Root, "stubs", "run", "buckets");
        public static readonly string Records = Path.Combine(Root, "stubs", "run", "records");

        static string FindRoot()
        {
            // Walks up from the runner's folder until a folder holds the solution file. When none
            // does, Parent becomes null above the root and the next check throws.
            var dir = new DirectoryInfo(Application.StartupPath);
            while (!File.Exists(Path.Combine(dir.FullName, "LORRONO.sln")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }

        /// <summary>Empties a bucket folder and puts the given objects in it.</summary>
        public static string Bucket(string bucket, params string[] objects)
        {
            // Deleting first starts every call with an empty bucket. Each object's content is
            // "conteúdo de " followed by its name, and the tests compare against that.
            var dir = Path.Combine(Buckets, bucket);
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
            foreach (var name in objects)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, name)));
                File.WriteAllText(Path.Combine(dir, name), "conteúdo de " + name);
            }
            // Created even with no objects, so an empty bucket still exists as a folder.
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Record(string file)
        {
            var path = Path.Combine(Records, file);
            // A missing record reads as an empty string, so line counts and Substring offsets
            // start from it.
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public static string NewFolder()
        {
            // A GUID in N format makes the folder unique under the temp path; nothing removes it
            // afterwards.
            var dir = Path.Combine(Path.GetTempPath(), "lorrono-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Writes Config/config.ini under folder as the client's ConfigSettings does.</summary>
        public static void WriteSettings(string folder, object settings)
        {
            Directory.CreateDirectory(Path.Combine(folder, "Config"));
            // The file holds JSON despite its .ini name.
            File.WriteAllText(Path.Combine(folder, "Config", "config.ini"), JsonConvert.SerializeObject(settings));
        }

        public static string Log(string folder)
        {
            // The file name is the current date as yyyyMMdd, so a test that runs past midnight
            // reads the next day's file.
            var path = Path.Combine(folder, "Logs", DateTime.Now.ToString("yyyyMMdd") + ".txt");
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>Ids of the processes whose command line names the folder.</summary>
        public static List<int> ProcessesIn(string folder)
        {
            var ids = new List<int>();
            // Numeric /proc entries are processes, and cmdline holds their arguments separated by
            // NUL bytes, so Contains finds folder inside any argument. Entries that vanish or
            // cannot be read while the scan runs are skipped.
            foreach (var dir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    if (int.TryParse(Path.GetFileName(dir), out int id) && File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(folder))
                    {
                        ids.Add(id);
                    }
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            return ids;
        }

        public static void KillIn(string folder)
        {
            // Five passes, 300 ms apart, also catch processes started after an earlier pass, such
            // as a client restarted by the updater. A process that ends before Kill is ignored.
            for (int i = 0; i < 5; i++)
            {
                foreach (var id in ProcessesIn(folder))
                {
                    try { Process.GetProcessById(id).Kill(); } catch (Exception) { }
                }
                System.Threading.Thread.Sleep(300);
            }
        }
    }

    /// <summary>
    /// Drives windows: pumps the message loop, and answers each form that opens (a message box,
    /// KeyForm, ConfigForm) while an action runs, through a timer that ticks inside modal loops.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Each entry is a form's type name, ": " and Texts(form). Entries build up across calls
        /// until a test clears the list.
        /// </summary>
        public static List<string> Shown = new List<string>();

        public static void WithDialogs(Action action, Func<Form, bool> handler = null)
        {
            // handled keeps a form that stays open from being recorded and answered on every tick.
            var handled = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, also inside a modal dialog's loop, so
            // it reaches dialogs that block action.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Iterates over a snapshot, since forms open and close while the timer runs.
                foreach (Form form in new ArrayList(Application.OpenForms))
                {
                    // Forms not yet visible are retried on a later tick; the main window is never
                    // answered.
                    if (handled.Contains(form) || !form.Visible || form.GetType().Name == "MainForm")
                    {
                        continue;
                    }
                    handled.Add(form);
                    Shown.Add(form.GetType().Name + ": " + Texts(form));
                    // Posted, so that a modal loop that the handler opens runs outside this tick.
                    form.BeginInvoke((Action)(() =>
                    {
                        // A handler that returns true has dealt with the form itself; false, or no
                        // handler, closes it.
                        if (handler == null || !handler(form))
                        {
                            form.Close();
                        }
                    }));
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposal stops the timer whether action returns or throws.
                timer.Dispose();
            }
        }

        /// <summary>A form's caption, its string fields (a message box's text) and its controls' texts.</summary>
        public static string Texts(Form form)
        {
            // Only the form type's non-public instance string fields. Null values join as empty
            // text.
            var fields = form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form));
            return string.Join(" | ", new object[] { form.Text }.Concat(fields));
        }

        public static bool Pump(Func<bool> until, int seconds = 30)
        {
            // The condition is checked first, so a condition that is already true returns at once.
            // Otherwise messages are processed every 50 ms until the deadline, and the final check
            // is the result.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            return until();
        }

        /// <summary>
        /// Reads a non-public instance field by name; an unknown name yields a null FieldInfo, and
        /// GetValue then throws.
        /// </summary>
        public static T Get<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

        /// <summary>
        /// Invokes a non-public instance or static method by name. args must match its parameters,
        /// for example (null, EventArgs.Empty) for an event handler.
        /// </summary>
        public static object Call(object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(target, args);

        public static string Items(ListBox list) => string.Join("\n", list.Items.Cast<object>());
    }
}
