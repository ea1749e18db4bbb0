/*
 * Wraps a Cloud Storage client bound to one bucket so callers can upload, download, read, list,
 * move and delete objects by name. Connection must run first on each instance, since it stores the
 * bucket name and builds the client that every other method uses. Calling any other method before
 * it fails on the null client. Sync and async calls are mixed, and the async ones return the
 * object name they were given once the operation completes.
 */
using Google.Apis.Auth.OAuth2;
using Google.Api.Gax;
using Google.Cloud.Storage.V1;
using LORRONO.Client.Updater.Entities;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace LORRONO.Client.Updater.Repository
{
    public class GoogleStorage
    {
        private StorageClient _clientStorage { get; set; }
        private GoogleCredential _googleCredencial { get; set; }
        private string _bucketName { get; set; }

        // connection google storage
        public void Connection(string bucketName, string credencialFile = null)
        {
            _bucketName = bucketName;

            // A null argument falls back to the environment's application default credentials.
            // Anything else is parsed as the JSON text of a service account key, not as a path.
            if (credencialFile == null)
            {
                _googleCredencial = GoogleCredential.GetApplicationDefault();
            }
            else
            {
                _googleCredencial = GoogleCredential.FromJson(credencialFile);
            }
            // EmulatorOrProduction lets the library point at a storage emulator when its emulator
            // environment variable is set, and at the production service otherwise.
            _clientStorage = new StorageClientBuilder { Credential = _googleCredencial, EmulatorDetection = EmulatorDetection.EmulatorOrProduction }.Build();
        }

        #region upload file
        public void ToStorage(string filePath, string fileName = null)
        {
            using (var fileStream = File.OpenRead(filePath))
            {
                // Without an explicit name the object takes the local file's name, e.g.
                // "C:\data\a.csv" becomes object "a.csv". Every upload is tagged text/plain
                // whatever its content.
                fileName = fileName ?? Path.GetFileName(filePath);
                _clientStorage.UploadObject(_bucketName,
                                    fileName,
                                    "text/plain",
                                    fileStream);
            }
        }
        #endregion

        #region delete file

        public async Task<string> DeleteFromGoogleStorage(string objectName)
        {
            await _clientStorage.DeleteObjectAsync(_bucketName, objectName);
            return objectName;
        }

        #endregion

        #region download file

        public async Task<string> DownloadFromGoogleStorage(string objectName, Stream stream)
        {
            await _clientStorage.DownloadObjectAsync(_bucketName, objectName, stream);
            return objectName;
        }

        #endregion

        #region file is exists in storage

        public bool ExistsObject(string objectName)
        {
            // ListObjects matches by prefix, so asking for "a.txt" would also return "a.txt.bak".
            // The exact-name filter keeps only the object itself, so only an exact match counts as
            // existing.
            var arquivo = _clientStorage.ListObjects(_bucketName, objectName).Where(o => o.Name == objectName).ToList();
            if (arquivo.Count() == 0)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region read file

        public IList<string> FileContents(string objectName)
        {
            List<string> _returnContents = new List<string>();
            using (var memStream = new MemoryStream())
            {
                _clientStorage.DownloadObject(_bucketName, objectName, memStream);
                // The download leaves the position at the end of the buffer. Without rewinding,
                // ReadLine would return null at once and the list would be empty.
                memStream.Position = 0;

                // With no encoding given, the reader detects a byte order mark and otherwise
                // decodes as UTF-8.
                using (var streamReader = new StreamReader(memStream))
                {
                    string linha;
                    while ((linha = streamReader.ReadLine()) != null)
                    {
                        _returnContents.Add(linha);
                    }
                    streamReader.Close();
                }
                memStream.Close();
            }
            return _returnContents;
        }

        /// <summary>
        /// Works like the overload above but decodes with the given encoding. Each line is returned
        /// without its line terminator.
        /// </summary>
        public IList<string> FileContents(string objectName, Encoding encode)
        {
            List<string> _returnContents = new List<string>();
            using (var memStream = new MemoryStream())
            {
                _clientStorage.DownloadObject(_bucketName, objectName, memStream);
                memStream.Position = 0;

                using (var streamReader = new StreamReader(memStream, encode))
                {
                    string linha;
                    while ((linha = streamReader.ReadLine()) != null)
                    {
                        _returnContents.Add(linha);
                    }
                    streamReader.Close();
                }
                memStream.Close();
            }
            return _returnContents;
        }

        #endregion

        #region list files

        /// <summary>
        /// Lists objects under the prefix as name and size pairs and drops any with zero or no
        /// size, such as empty placeholder objects that stand for folders.
        /// </summary>
        public IList<StorageObjects> ListFromGoogleStorage(string prefixo)
        {
            return _clientStorage.ListObjects(_bucketName, prefixo)
                .Select(arquivo => new StorageObjects
                {
                    FileName = arquivo.Name,
                    Size = arquivo.Size
                })
                .Where(x => x.Size > 0).ToList();
        }

        #endregion

        #region move file

        public void MoveFromGoogleStorage(string sourceName, string destName)
        {
            // Storage has no rename, so this copies and then deletes. If the delete fails, the
            // object is left under both names.
            _clientStorage.CopyObject(_bucketName, sourceName, _bucketName, destName);
            _clientStorage.DeleteObject(_bucketName, sourceName);
        }

        #endregion

        /// <summary>
        /// Uploads whatever the stream holds from its current position, so the caller must rewind
        /// it first.
        /// </summary>
        public async Task<string> UploadFromGoogleStorage(string objectName, string contentType, Stream stream)
        {
            await _clientStorage.UploadObjectAsync(_bucketName, objectName, contentType, stream);
            return objectName;
        }
    }
}
