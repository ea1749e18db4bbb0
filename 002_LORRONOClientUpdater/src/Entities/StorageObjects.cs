/*
 * Plain data holder for a file name and two size values.
 */
namespace LORRONO.Client.Updater.Entities
{
    public class StorageObjects
    {
        public string FileName { get; set; }
        /// <summary>
        /// Nullable, so unlike FileSize it can hold no value.
        /// </summary>
        public ulong? Size { get; set; }
        public long FileSize { get; set; }
    }
}
