/*
 * A plain pair of a path and a name, with no behaviour.
 */
using System.IO;

namespace LORRONO.Client.Services
{
    public class UploadItem
    {
        public string Path { get; set; }
        public string Name { get; set; }
    }
}
