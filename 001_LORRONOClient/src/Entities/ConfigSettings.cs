/*
 * Stores the user's local settings as JSON in Config\config.ini under the application's startup
 * folder. GetSettings reads that file into a fresh instance, and Save serializes the current
 * instance back to it.
 */
using Newtonsoft.Json;
using System.IO;

namespace LORRONO.Client.Entities
{
    public class ConfigSettings
    {
        /// <summary>
        /// Kept as decimal here; ConfigService.Start converts it to int and replaces zero or less
        /// with a default.
        /// </summary>
        public decimal MaxResult { get; set; }
        public decimal Timer { get; set; }
        public string Key { get; set; }
        public string UploadFolder { get; set; }
        public string BackupFolder { get; set; }
        public string DownloadFolder { get; set; }
        public bool InitialWindows { get; set; }

        /// <summary>
        /// The file has an .ini extension, but its contents are JSON.
        /// </summary>
        private readonly string _configFile = Path.Combine(System.Windows.Forms.Application.StartupPath, @"Config\config.ini");

        public ConfigSettings GetSettings()
        {
            var config = new ConfigSettings();

            // When there is no file yet, the result is an instance whose properties all keep their
            // defaults.
            if (File.Exists(_configFile))
            {
                using StreamReader sr = new(_configFile);
                config = JsonConvert.DeserializeObject<ConfigSettings>(sr.ReadToEnd());
            }

            return config;
        }

        public void Save()
        {
            var json = JsonConvert.SerializeObject(this);

            if (!File.Exists(_configFile))
            {
                var fi = new FileInfo(_configFile);
                // Creates the Config folder before the first write, because WriteAllText fails if
                // the directory does not exist.
                fi.Directory.Create();
                File.WriteAllText(_configFile, json);
            }
            else
            {
                File.WriteAllText(_configFile, json);
            }

        }
    }
}
