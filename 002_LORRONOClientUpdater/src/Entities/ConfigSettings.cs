using Newtonsoft.Json;
using System.IO;
using System.Windows.Forms;

namespace LORRONO.Client.Updater.Entities
{
    public class ConfigSettings
    {
        /// <summary>
        /// The file sits in the client's folder, the parent of the program folder: for a program
        /// folder A\B\Updater this reads A\B\Config\config.ini, despite the .ini name holding JSON.
        /// </summary>
        private readonly string _configFile = Directory.GetParent(Application.StartupPath).FullName + "\\Config\\" + "config.ini";
        public string Key { get; set; }
        public ConfigSettings GetSettings()
        {
            ConfigSettings settings = new ConfigSettings();

            // A missing file is not an error; the caller gets an instance whose Key is null.
            if (File.Exists(_configFile))
            {
                using StreamReader sr = new StreamReader(_configFile);
                string json = sr.ReadToEnd();

                // Returns null when the file content is the JSON literal null, so callers check
                // the result as well as Key.
                settings = JsonConvert.DeserializeObject<ConfigSettings>(json);
            }

            return settings;
        }
    }
}
