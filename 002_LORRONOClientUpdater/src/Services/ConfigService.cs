/*
 * Fetches the updater's remote configuration by API key and publishes it into the static Config
 * class that the other services read. Start posts the key to the configured API and maps each
 * failure to a StartEnum value. On a usable reply it copies the update bucket, credential JSON and
 * notification settings into Config. The class doubles as the JSON shape of the reply, since its
 * properties are what the response is deserialized into.
 */
using Newtonsoft.Json;
using LORRONO.Client.Updater.Entities;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using static LORRONO.Client.Updater.Entities.Config;

namespace LORRONO.Client.Updater.Services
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
        public string ProjectUpdate { get; set; }
        public string BucketUpdate { get; set; }
        public string JsonUpdate { get; set; }

        /// <summary>
        /// Returns Ok only when the reply names an update project, bucket and credential JSON.
        /// Every other outcome leaves Config untouched.
        /// </summary>
        public StartEnum Start(string key)
        {
            var client = new WebClient();
            client.Headers.Add("access-control-allow-origin", "*");
            client.Headers.Add("accept", "application/json");

            client.Encoding = Encoding.UTF8;
            string urlAPI = ConfigurationManager.AppSettings["API"];

            StartEnum retornoStart = StartEnum.ErroStart;

            string result = null;
            // An empty or null key is rejected before any request is made.
            if (string.IsNullOrEmpty(key))
                return StartEnum.ErroChaveBranca;
            try
            {
                // The base URL from the "API" app setting is joined to "/index.php", with the
                // route and key in the query string and an empty body.
                result = client.UploadString(new Uri(urlAPI + "/index.php?route=api/v1/rest_client/getconfigupdateclient&ApiKey=" + key), "POST");
            }
            catch (UriFormatException)
            {
                // A malformed base URL ends here, and so does a missing setting: null plus the
                // path gives a relative string that Uri rejects.
                return StartEnum.ErroApiURLInvalida;
            }
            catch (WebException ex)
            {
                // Only a 401 response maps to ErroChaveInvalida. Any other HTTP error status falls
                // through with result still null and yields ErroStart. Non-HTTP failures such as
                // DNS errors or timeouts give ErroConexao.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = ex.Response as HttpWebResponse;
                    if (response != null)
                    {
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            return StartEnum.ErroChaveInvalida;
                        }
                    }
                }
                else
                {
                    return StartEnum.ErroConexao;
                }
            }

            if (result != null)
            {
                var objConfig = JsonConvert.DeserializeObject<ConfigService>(result);
                // All three update fields must be non-empty. A reply missing any of them yields
                // ErroStart.
                if (!string.IsNullOrEmpty(objConfig.ProjectUpdate) && !string.IsNullOrEmpty(objConfig.BucketUpdate) && !string.IsNullOrEmpty(objConfig.JsonUpdate))
                {
                    Config.ProjectUpdate = objConfig.ProjectUpdate;
                    Config.BucketUpdate = objConfig.BucketUpdate;
                    Config.JsonUpdate = objConfig.JsonUpdate;
                    Config.Notification = objConfig.Notification;
                    Config.Groupstelegram = objConfig.Groupstelegram;
                    Config.ClientName = objConfig.ClientName;
                    // The update folder is the parent of the executable's folder, e.g. startup
                    // path "C:\App\Updater" gives "C:\App".
                    Config.UpdateFolder = Directory.GetParent(System.Windows.Forms.Application.StartupPath).FullName;
                    if (!string.IsNullOrEmpty(Config.ProjectUpdate) && !string.IsNullOrEmpty(Config.BucketUpdate) && !string.IsNullOrEmpty(Config.JsonUpdate))
                    {
                        Config.StatusConfig = true;
                    }
                    retornoStart = StartEnum.Ok;
                }
            }

            return retornoStart;
        }

    }
}
