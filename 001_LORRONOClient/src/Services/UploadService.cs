using LORRONO.Client.Entities;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LORRONO.Client.Services
{
    /// <summary>
    /// The upload queue, filled by the folder watcher and by the rescans.
    /// </summary>
    public static class UploadService
    {
        public static List<UploadItem> Files { get; } = new List<UploadItem>();

        /// <summary>
        /// Queues every file under the upload folder, subfolders too, that is not queued yet. Name
        /// is relative to the folder, as the watcher's e.Name gives it. The list is locked, as the
        /// upload thread takes from it.
        /// </summary>
        public static void GetAllUploadFiles()
        {
            lock (Files)
            {
                foreach (var path in Directory.GetFiles(Config.UploadFolder, "*", SearchOption.AllDirectories))
                {
                    if (!Files.Any(f => f.Path == path))
                    {
                        Files.Add(new UploadItem()
                        {
                            Name = path.Substring(Config.UploadFolder.Length).TrimStart('\\', '/'),
                            Path = path
                        });
                    }
                }
            }
        }
    }
}
