using LORRONO.Client.Services;
using System;
using System.Windows.Forms;
using Log = LORRONO.Client.Services.LogService;

namespace LORRONO.Client
{
    static class Program
    {
        /// <summary>
        /// O ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // DoEvents lets the splash screen paint before the sleep blocks the UI thread for
            // three seconds.
            FrmSplahScreen splashScrn = new FrmSplahScreen();
            splashScrn.Show();
            Application.DoEvents();
            System.Threading.Thread.Sleep(3000);
            splashScrn.Dispose();

#if NETCOREAPP3_0_OR_GREATER
            Application.SetHighDpiMode(HighDpiMode.SystemAware);
#endif
            Application.EnableVisualStyles();
            // MainForm closes itself in its constructor when another instance is running.
            MainForm mainForm = new MainForm();
            if (!mainForm.IsDisposed)
            {
                Application.Run(mainForm);
            }
        }
    }
}
