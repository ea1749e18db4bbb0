/*
 * Asks for the access key, pre-filled from the settings file, then writes it there and checks it
 * on Salvar. The dialog closes only when the check gives Ok or UpdateVersion; otherwise it shows a
 * warning and stays open so the user can try again.
 */
using LORRONO.Client.Entities;
using LORRONO.Client.Services;
using System;
using System.Windows.Forms;
using Config = LORRONO.Client.Entities.Config;

namespace LORRONO.Client
{
    /// <summary>
    /// Saves the access key into Config/config.ini and checks it with ConfigService.Start, which
    /// sets Config.Status when the API knows it.
    /// </summary>
    public partial class KeyForm : Form
    {
        public KeyForm()
        {
            InitializeComponent();
            txtKey.Text = new ConfigSettings().GetSettings()?.Key;
        }

        private void BtnSalvar_Click(object sender, EventArgs e)
        {
            // A blank key is refused before anything is written, so a saved key is never
            // overwritten with blanks.
            if (String.IsNullOrWhiteSpace(txtKey.Text))
            {
                MessageBox.Show("Informe a chave de acesso!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The file is read again here, not reused from construction, so its other values as
            // they stand now are kept and only the key is replaced.
            var settings = new ConfigSettings().GetSettings() ?? new ConfigSettings();
            settings.Key = txtKey.Text.Trim();
            settings.Save();

            Config.StartEnum start = new ConfigService().Start(settings.Key);
            if (start == Config.StartEnum.ErroChaveInvalida)
            {
                MessageBox.Show("Chave de acesso inválida entre em contato com a LORRONO!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (start != Config.StartEnum.Ok && start != Config.StartEnum.UpdateVersion)
            {
                // Every result other than ErroChaveInvalida, Ok and UpdateVersion gets this
                // connection message.
                MessageBox.Show("Verifique sua conexão com a Internet não foi possível conectar com os servidores da LORRONO!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                Close();
            }
        }
    }
}
