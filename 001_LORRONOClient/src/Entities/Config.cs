/*
 * Process-wide static state that ConfigService.Start fills from the API response and the local
 * settings file. The rest of the client reads it from there. StartEnum holds the outcomes Start
 * can return.
 */
namespace LORRONO.Client.Entities
{
    public static class Config
    {
        public static bool Status { get; set; }
        /// <summary>
        /// ConfigService.Start sets this true when the upload, backup and download folders are all
        /// non-empty.
        /// </summary>
        public static bool StatusConfig { get; set; }
        public static string Project { get; set; }
        public static string Bucket { get; set; }
        public static string ServiceAccount { get; set; }
        public static bool Notification { get; set; }
        /// <summary>
        /// Copied as-is from the API response.
        /// </summary>
        public static string Groupstelegram { get; set; }
        public static string ClientName { get; set; }
        public static string UpdateVersion { get; set; }
        public static string UploadFolder { get; set; }
        public static string BackupFolder { get; set; }
        public static string DownloadFolder { get; set; }
        /// <summary>
        /// Start sets this to 1000 when the local value is zero or negative.
        /// </summary>
        public static int MaxResult { get; set; }
        /// <summary>
        /// Start sets this to 60 when the local value is zero or negative.
        /// </summary>
        public static int Timer { get; set; }

        public enum StartEnum
        {
            Ok = 0,
            ErroStart = 1,
            ErroConexao = 2,
            ErroChaveBranca = 3,
            ErroChaveInvalida = 4,
            ErroApiURLInvalida = 5,
            /// <summary>
            /// Start returns this after it has already filled Config, so the settings are usable
            /// even when the versions differ.
            /// </summary>
            UpdateVersion = 6,
        }
    }
}
