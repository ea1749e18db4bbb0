/*
 * Starts the client by sending the API key to the remote API and loading the client's
 * configuration from the reply. Start posts the key and maps failures to StartEnum values. It then
 * fills the static Config from the response plus the local ConfigSettings file, applying defaults
 * for MaxResult and Timer and checking the client version. Ping posts the same key to a second
 * route and only logs failures. The public properties serve as the shape of the JSON reply.
 */
using LORRONO.Client.Common;
using LORRONO.Client.Entities;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Net;
using static LORRONO.Client.Entities.Config;

namespace LORRONO.Client.Services
{
    public class ConfigService
    {
        public string Project { get; set; }
        public string Bucket { get; set; }
        public string ServiceAccount { get; set; }
        public bool Notification { get; set; }
        public string Groupstelegram { get; set; }
        public string ClientName { get; set; }
        public string ClientVersion { get; set; }

        public StartEnum Start(string key)
        {
            var webClient = new WebClient();
            webClient.Headers.Add("access-control-allow-origin", "*");
            webClient.Headers.Add("accept", "application/json");
            webClient.Encoding = System.Text.Encoding.UTF8;

            var urlAPI = ConfigurationManager.AppSettings["API"];

            // This is the fallback result: it is returned whenever no usable response arrives and
            // no earlier branch returns.
            var retornoStart = StartEnum.ErroStart;

            string response = null;  
            // A null or empty key returns before any request is sent.
            if (string.IsNullOrEmpty(key))
            {
                return StartEnum.ErroChaveBranca;
            }
               
            try
            {
                // If the API setting is missing, the concatenation yields just the relative route.
                // new Uri rejects that with UriFormatException, so the result is
                // ErroApiURLInvalida.
                response = webClient.UploadString(new Uri(urlAPI + "/index.php?route=api/v1/rest_client/getconfigclient&ApiKey=" + key), "POST");
            }
            catch (UriFormatException)
            {
                return StartEnum.ErroApiURLInvalida;
            }
            catch (WebException error)
            {
                // A 401 reply means the key was rejected. Other HTTP errors fall through to
                // logging and notification, and end as ErroStart because response stays null.
                // Non-HTTP failures, such as timeouts, return ErroConexao without being logged.
                if (error.Status == WebExceptionStatus.ProtocolError)
                {
                    var resp = error.Response as HttpWebResponse;
                    if (resp != null && resp.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        return StartEnum.ErroChaveInvalida;
                    }
                }
                else
                {
                    return StartEnum.ErroConexao;
                }

                LogService.Log("Client Start", error.ToString(), true);

                var notificationService = new NotificationService();
                // The send task is discarded, so Start neither waits for it nor sees its failures.
                _ = notificationService.Send("", "Client Start", error.ToString());
            }

            if (response != null)
            {
                // The JSON reply is read into a new ConfigService, and its properties are copied
                // out below.
                var config = JsonConvert.DeserializeObject<ConfigService>(response);

                var version = Convert.ToString(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);

                // If any of the three is empty, Config is left untouched and the result stays
                // ErroStart.
                if (!string.IsNullOrEmpty(config.Project) && !string.IsNullOrEmpty(config.Bucket) && !string.IsNullOrEmpty(config.ServiceAccount))
                {
                    var configSettings = new ConfigSettings().GetSettings();

                    Config.Status = true;
                    Config.Project = config.Project;
                    Config.Bucket = config.Bucket;
                    Config.ServiceAccount = config.ServiceAccount;
                    Config.Notification = config.Notification;
                    Config.Groupstelegram = config.Groupstelegram;
                    Config.ClientName = config.ClientName;

                    Config.UploadFolder = configSettings.UploadFolder;
                    Config.BackupFolder = configSettings.BackupFolder;
                    Config.DownloadFolder = configSettings.DownloadFolder;

                    // Example: 0 in the file gives 1000. A value of 250.6 is rounded by
                    // Convert.ToInt32 to 251.
                    Config.MaxResult = configSettings.MaxResult > 0 ? Convert.ToInt32(configSettings.MaxResult) : 1000;
                    Config.Timer = configSettings.Timer > 0 ? Convert.ToInt32(configSettings.Timer) : 60;                    

                    // StatusConfig is only ever set true here; it is never reset to false.
                    if (!string.IsNullOrEmpty(Config.UploadFolder) && !string.IsNullOrEmpty(Config.BackupFolder) && !string.IsNullOrEmpty(Config.DownloadFolder))
                    {
                        Config.StatusConfig = true;
                    }

                    if (config.ClientVersion != version)
                    {
                        return StartEnum.UpdateVersion;
                    }

                    retornoStart = StartEnum.Ok;
                }
            }

            return retornoStart;
        }

        public void Ping(string key)
        {
            var urlAPI = ConfigurationManager.AppSettings["API"];
            // Unlike Start, a missing key or URL simply skips the call without any result.
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(urlAPI))
            {
                var webClient = new WebClient();
                webClient.Headers.Add("access-control-allow-origin", "*");
                webClient.Headers.Add("accept", "application/json");
                webClient.Encoding = System.Text.Encoding.UTF8;

                try
                {
                    webClient.UploadString(new Uri(urlAPI + "/index.php?route=api/v1/rest_client/ping&ApiKey=" + key), "POST");
                }
                catch (WebException error)
                {
                    // Failures are only logged; the caller is never told the ping failed.
                    LogService.Log("Ping", error.ToString(), true);
                }
            }
        }
    }
}
