/*
 * One listed bucket object. ListFromGoogleStorage fills only FileName and Size.
 */
namespace LORRONO.Client.Entities
{
    public class StorageObjects
    {
        public string FileName { get; set; }
        public ulong? Size { get; set; }
        public long FileSize { get; set; }
    }
}
