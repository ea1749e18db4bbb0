/*
 * Loads the saved settings into the dialog when it is built and writes them back when Salvar is
 * clicked. The three folder buttons share one picker helper. The ConfigSettings instance read at
 * construction is the one that gets saved, so values the form does not show travel back to the
 * file unchanged.
 */
using LORRONO.Client.Entities;
using LORRONO.Client.Services;
using System;
using System.Windows.Forms;

namespace LORRONO.Client
{
    /// <summary>
    /// Edits the local settings of Config/config.ini; the key is kept as it is. Saving runs
    /// ConfigService.Start, which sets Config.StatusConfig once the three folders are filled.
    /// </summary>
    public partial class ConfigForm : Form
    {
        private readonly ConfigSettings _configSettings;

        public ConfigForm()
        {
            InitializeComponent();
            // When GetSettings gives null, a new ConfigSettings is used, so the fields below have
            // an object to read from and Save has one to write.
            _configSettings = new ConfigSettings().GetSettings() ?? new ConfigSettings();
            txtUpload.Text = _configSettings.UploadFolder;
            txtBackup.Text = _configSettings.BackupFolder;
            txtDownload.Text = _configSettings.DownloadFolder;
            // NumericUpDown throws when Value is set above Maximum, which is 100000 here, so
            // larger saved values are clipped first. A saved MaxResult of 250000 shows as 100000
            // and is written back as 100000 on Salvar.
            numMaxResult.Value = Math.Min(_configSettings.MaxResult, numMaxResult.Maximum);
            numTimer.Value = Math.Min(_configSettings.Timer, numTimer.Maximum);
            chkInitialWindows.Checked = _configSettings.InitialWindows;
        }

        private void EscolherPasta(TextBox txt)
        {
            // The picker opens at the current text. On Cancel the text box keeps its value, and
            // the using disposes the dialog when the method returns.
            using var dialog = new FolderBrowserDialog { SelectedPath = txt.Text };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txt.Text = dialog.SelectedPath;
            }
        }

        private void BtnUpload_Click(object sender, EventArgs e) => EscolherPasta(txtUpload);

        private void BtnBackup_Click(object sender, EventArgs e) => EscolherPasta(txtBackup);

        private void BtnDownload_Click(object sender, EventArgs e) => EscolherPasta(txtDownload);

        private void BtnSalvar_Click(object sender, EventArgs e)
        {
            _configSettings.UploadFolder = txtUpload.Text.Trim();
            _configSettings.BackupFolder = txtBackup.Text.Trim();
            _configSettings.DownloadFolder = txtDownload.Text.Trim();
            _configSettings.MaxResult = numMaxResult.Value;
            _configSettings.Timer = numTimer.Value;
            _configSettings.InitialWindows = chkInitialWindows.Checked;
            _configSettings.Save();

            // Start receives the key read at construction, which this form never edits.
            new ConfigService().Start(_configSettings.Key);
            Close();
        }
    }
}
