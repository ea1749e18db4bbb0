/*
 * Posts error notifications as JSON to the API's sendNotification route, aimed at the telegram
 * integration. The constructor captures the API base address from the application's config file,
 * the key from the local settings file and the author from Config.ClientName, once per instance.
 * Config.Notification and Config.Groupstelegram are read again at each send.
 */
using LORRONO.Client.Entities;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace LORRONO.Client.Services
{
    class NotificationService
    {
        private readonly string _api;
        private readonly string _apiKey;
        private readonly string _author;

        public NotificationService()
        {
            var setting = new ConfigSettings().GetSettings();
            _api = ConfigurationManager.AppSettings["API"];
            _apiKey = setting?.Key;
            // When Config.ClientName is null, the author falls back to Windows Client.
            _author = Config.ClientName ?? "Windows Client";
        }

        /// <summary>
        /// Posts on a worker task, so the caller is not held up; failures are swallowed.
        /// </summary>
        public Task Send(string host, string title, string message)
        {
            return Task.Run(() =>
            {
                try
                {
                    // With Config.Notification false, nothing is sent and the task completes at
                    // once.
                    if (Config.Notification)
                    {
                        var client = new WebClient();
                        client.Headers.Add("access-control-allow-origin", "*");
                        client.Headers.Add("accept", "application/json");
                        client.Encoding = Encoding.UTF8;

                        // A list such as a,b becomes two group entries, untrimmed. A null or empty
                        // list is sent as an empty grupo array.
                        string[] grupoTelegram = !String.IsNullOrEmpty(Config.Groupstelegram) ? Config.Groupstelegram.Split(',') : new string[0];
                        var data = new
                        {
                            notificacao = new
                            {
                                integrations = new[] { "telegram" },
                                type = "error",
                                severity = "high",
                                title = title,
                                text = message,
                                author = _author,
                                grupo = grupoTelegram
                            }
                        };

                        // _api is joined with no separator, so the API setting must end with a
                        // slash for index.php to follow it. The key is appended to the query as it
                        // is.
                        var api = _api + "index.php?route=api/v1/rest_ncockpit/sendNotification&ApiKey=" + _apiKey;
                        client.UploadString(new Uri(api), "POST", JsonConvert.SerializeObject(data));
                    }
                }
                catch { }
            });
        }
    }
}
