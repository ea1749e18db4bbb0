/*
 * Wraps a Cloud Storage client that is bound to a single bucket. Connection must be called first,
 * because every other method uses the client and bucket name it sets. The rest of the methods
 * upload, download, delete, move and list objects. They can also read an object as text lines. All
 * operations stay inside that one bucket, and a move is a copy followed by a delete.
 */
using Google.Apis.Auth.OAuth2;
using Google.Api.Gax;
using Google.Cloud.Storage.V1;
using LORRONO.Client.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace LORRONO.Client.Repository
{
    public class GoogleStorage
    {
        private StorageClient _clientStorage { get; set; }
        private GoogleCredential _googleCredencial { get; set; }
        private string _bucketName { get; set; }

        /// <summary>
        /// credencialFile is the credential JSON text itself, not a path, because it is handed to
        /// FromJson. When it is null, application default credentials are used instead.
        /// </summary>
        public void Connection(string bucketName, string credencialFile = null)
        {
            _bucketName = bucketName;
            if (credencialFile == null)
            {
                _googleCredencial = GoogleCredential.GetApplicationDefault();
            }
            else
            {
                _googleCredencial = GoogleCredential.FromJson(credencialFile);
            }

            // EmulatorOrProduction connects to the storage emulator when its environment variable
            // is set, and to the real service otherwise.
            _clientStorage = new StorageClientBuilder { Credential = _googleCredencial, EmulatorDetection = EmulatorDetection.EmulatorOrProduction }.Build();
        }

        /// <summary>
        /// Writes to the bucket given to Connection. The object name defaults to the local file name.
        /// </summary>
        public void ToStorage(string filePath, string fileName = null)
        {
            using var fileStream = File.OpenRead(filePath);
            fileName ??= Path.GetFileName(filePath);
            // The content type is always text/plain, whatever the file holds.
            _clientStorage.UploadObject(_bucketName, fileName, "text/plain", fileStream);
        }

        public async Task<string> DeleteFromGoogleStorage(string objectName)
        {
            await _clientStorage.DeleteObjectAsync(_bucketName, objectName);
            // The result is just the name that was passed in, returned once the delete has
            // finished.
            return objectName;
        }

        public async Task<string> DownloadFromGoogleStorage(string objectName, Stream stream)
        {
            // The whole object is written into the caller's stream; positioning and disposing that
            // stream are left to the caller.
            await _clientStorage.DownloadObjectAsync(_bucketName, objectName, stream);
            return objectName;
        }

        /// <summary>
        /// ListObjects matches by prefix, so only an object with exactly this name counts.
        /// </summary>
        public bool ExistsObject(string objectName)
        {
            // Example: for "a.txt", the prefix listing may return "a.txt" and "a.txt.bak". Only
            // the first matches exactly, so the count is 1 and the method returns true.
            if (_clientStorage.ListObjects(_bucketName, objectName).Count(o => o.Name == objectName) == 0)
            {
                return false;
            }
            return true;
        }

        public IList<string> FileContents(string objectName)
        {
            var listLine = new List<string>();
            using (MemoryStream mem = new())
            {
                // The whole object is buffered in memory before any line is read.
                _clientStorage.DownloadObject(_bucketName, objectName, mem);
                // The stream must be rewound after the download. Otherwise the reader starts at
                // the end and ReadLine returns null at once, giving an empty list.
                mem.Position = 0;

                using (var streamReader = new StreamReader(mem))
                {
                    string line;
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        listLine.Add(line);
                    }

                    streamReader.Close();
                }
                mem.Close();
            }

            return listLine;
        }

        public IList<string> FileContents(string objectName, Encoding encode)
        {
            var listLine = new List<string>();
            using (MemoryStream mem = new())
            {
                _clientStorage.DownloadObject(_bucketName, objectName, mem);
                mem.Position = 0;

                // Same as the overload above, but decodes with the given encoding instead of the
                // reader's default.
                using (var streamReader = new StreamReader(mem, encode))
                {
                    string line;
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        listLine.Add(line);
                    }

                    streamReader.Close();
                }
                mem.Close();
            }

            return listLine;
        }

        public IList<StorageObjects> ListFromGoogleStorage(string prefixo)
        {
            // A null or empty prefix lists every object in the bucket.
            var result = _clientStorage.ListObjects(_bucketName, prefixo).Select(arquivo => new StorageObjects
            {
                FileName = arquivo.Name,
                Size = arquivo.Size,
            }).Where(x => x.Size > 0);

            return result.ToList();
        }

        public void MoveFromGoogleStorage(string sourceName, string destName)
        {
            _clientStorage.CopyObject(_bucketName, sourceName, _bucketName, destName);
            // If this delete fails, the object exists under both names.
            _clientStorage.DeleteObject(_bucketName, sourceName);
        }

        public async Task<string> UploadFromGoogleStorage(string objectName, string contentType, Stream stream)
        {
            // Like DownloadFromGoogleStorage, it returns the object name it was given once the
            // upload completes.
            await _clientStorage.UploadObjectAsync(_bucketName, objectName, contentType, stream);

            return objectName;
        }
    }
}
