namespace LORRONO.Client.Updater.Entities
{
    /// <summary>
    /// Process-wide settings with no initial values; every string starts null and every number at
    /// zero until something assigns them.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Para identificar se o inicio do programa foi correto
        /// </summary>
        public static bool Status { get; set; }
        /// <summary>
        /// Para identificar se o inicio do programa foi correto
        /// </summary>
        public static bool StatusConfig { get; set; }
        /// <summary>
        /// Donde está o arquivo no GCP que est[a com nova versão do Client]
        /// </summary>
        public static string Project { get; set; }
        /// <summary>
        /// Donde está o arquivo no GCP que est[a com nova versão do Client]
        /// </summary>
        public static string Bucket { get; set; }
        /// <summary>
        /// Service account used for access to Project and Bucket.
        /// </summary>
        public static string ServiceAccount { get; set; }
        /// <summary>
        /// Liga/Desliga Notificação de upload de versão
        /// </summary>
        public static bool Notification { get; set; }
        /// <summary>
        /// Grupo do Telegram que enviará as notificações
        /// </summary>
        public static string Groupstelegram { get; set; }
        /// <summary>
        /// Versão de leitura do client
        /// </summary>
        public static string ClientName { get; set; }
        /// <summary>
        /// Verifica se a compilação do client está atualizada
        /// </summary>
        public static string UpdateVersion { get; set; }
        /// <summary>
        /// Endereço do arquivo no GCP upado pelo Upadate
        /// </summary>
        public static string UploadFolder { get; set; }
        /// <summary>
        /// Endereço do Atualize para Backup do programa referente a versão atual
        /// </summary>
        public static string BackupFolder { get; set; }
        /// <summary>
        /// Endereço de Atualize aonde estará os arquivos do Client
        /// </summary>
        public static string DownloadFolder { get; set; }
        /// <summary>
        /// Donde está o arquivo Json que identifica a versão do Update na nuvem
        /// </summary>
        public static string ProjectUpdate { get; set; }
        /// <summary>
        /// Donde está o arquivo Json que identifica a versão do Update na nuvem
        /// </summary>
        public static string BucketUpdate { get; set; }
        /// <summary>
        /// Arquivo que fará a compação com a da máquina do cliente
        /// </summary>
        public static string JsonUpdate { get; set; }
        /// <summary>
        /// Pasta para comparação do arquivo Json e Update
        /// </summary>
        public static string UpdateFolder { get; set; }
        /// <summary>
        /// Quantidade máxima de arquivo que será buscado na Query
        /// </summary>
        public static int MaxResult { get; set; }

        /// <summary>
        /// Verificação de arquivo na nuvem a cada X tempo
        /// </summary>
        public static int Timer { get; set; }

        /// <summary>
        /// Outcome of program start, from success through connection and key errors to an
        /// update-version state.
        /// </summary>
        public enum StartEnum { Ok, ErroStart, ErroConexao, ErroChaveBranca, ErroChaveInvalida, ErroApiURLInvalida, UpdateVersion }
    }
}
