/*
 * Writes one key/value pair into the executable's own appSettings section, adding the key when it
 * is absent and overwriting it otherwise. It then saves and refreshes the section so later
 * ConfigurationManager reads see the new value.
 */
using System.Configuration;
using System.Windows.Forms;

namespace LORRONO.Client.Common
{
    public static class Settings
    {
        public static void AddUpdateAppSettings(string key, string value)
        {
            try
            {         
                var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                var settings = configFile.AppSettings.Settings;
                if (settings[key] is null)
                {
                    settings.Add(key, value);                    
                }
                else
                {
                    settings[key].Value = value;
                }

                configFile.Save(ConfigurationSaveMode.Modified);
                // Without this refresh, ConfigurationManager.AppSettings keeps serving the cached
                // section and would still return the old value.
                ConfigurationManager.RefreshSection(configFile.AppSettings.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException)
            {
                // Only configuration errors are caught, and they show a warning box; other
                // exceptions reach the caller.
                MessageBox.Show("Erro ao gravar a chave!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
