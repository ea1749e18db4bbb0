/*
 * Exposes the storage operations the updater needs, and each one opens its own connection from the
 * static Config values. Uploads, the stream download, deletes and renames use Config.Bucket with
 * Config.ServiceAccount. FromStorageToFile and ListFromGoogleStorage use the update pair
 * Config.BucketUpdate and Config.JsonUpdate, which ConfigService.Start must have filled first.
 * Every method turns a 404 or 403 from the storage API into a plain Exception with a Portuguese
 * message and rethrows other API errors. Async repository calls are blocked on with Wait.
 */
using Google;
using LORRONO.Client.Updater.Entities;
using LORRONO.Client.Updater.Repository;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LORRONO.Client.Updater.Services
{
    public class TransferService
    {
        #region upload file
        /// <summary>
        /// The stream is uploaded from its current position. A caller that has just written into it
        /// must set Position back to 0, or an empty object is stored.
        /// </summary>
        public void ToStorage(MemoryStream file, string nomeDoArquivo)
        {
            try
            {
                var googleStorageCon = new GoogleStorage();
                googleStorageCon.Connection(Config.Bucket, Config.ServiceAccount);

                // All uploads land under the "upload/" prefix, e.g. "report.txt" becomes
                // "upload/report.txt".
                var objetoArquivo = "upload/" + nomeDoArquivo;
                
                googleStorageCon.UploadFromGoogleStorage(objetoArquivo, "text/plain", file).Wait();
            }
            catch (GoogleApiException g)
            {
                if (g.Error.Code == 404)
                {
                    throw new Exception("Bucket: '" + Config.Bucket + "' não encontrado!");
                }
                else if (g.Error.Code == 403)
                {
                    throw new Exception("Acesso Negado no Bucket: " + Config.Bucket);
                }
                else
                {
                    throw g;
                }
            }
        }

        public void UploadFile(string filePath, string nomeDoArquivo)
        {
            try
            {
                var googleStorageCon = new GoogleStorage();
                googleStorageCon.Connection(Config.Bucket, Config.ServiceAccount);
                
                var objetoArquivo = "upload/" + nomeDoArquivo;
                // The prefixed name replaces the local file name, so "C:\tmp\x.txt" sent as
                // "a.txt" is stored as "upload/a.txt".
                googleStorageCon.ToStorage(filePath, objetoArquivo);
            }
            catch (GoogleApiException g)
            {
                if (g.Error.Code == 404)
                {
                    throw new Exception("Bucket: '" + Config.Bucket + "' não encontrado!");
                }
                else if (g.Error.Code == 403)
                {
                    throw new Exception("Acesso Negado no Bucket: " + Config.Bucket);
                }
                else
                {
                    throw g;
                }
            }
        }

        #endregion

        #region download file
        public MemoryStream FromStorage(string nomeDoArquivo)
        {

            try
            {
                var googleStorageCon = new GoogleStorage();
                googleStorageCon.Connection(Config.Bucket, Config.ServiceAccount);
                
                var arquivo = nomeDoArquivo;
                // An empty or null name picks the first listed object under "download/" that has a
                // nonzero size. If there is none, First throws InvalidOperationException, which
                // this method does not catch.
                if (string.IsNullOrEmpty(nomeDoArquivo))
                    arquivo = googleStorageCon.ListFromGoogleStorage("download/").First().FileName;

                var stream = new MemoryStream();
                googleStorageCon.DownloadFromGoogleStorage(arquivo, stream).Wait();
                // Rewound so the caller reads from the start. The caller owns the returned stream
                // and must dispose it.
                stream.Position = 0;

                return stream;
            }
            catch (GoogleApiException g)
            {
                if (g.Error.Code == 404)
                {
                    throw new Exception("Bucket: '" + Config.Bucket + "' não encontrado!");
                }
                else if (g.Error.Code == 403)
                {
                    throw new Exception("Acesso Negado no Bucket: " + Config.Bucket);
                }
                else
                {
                    throw g;
                }
            }

        }

        public void FromStorageToFile(string nomeDoArquivo, string pathDestino)
        {

            try
            {
                var googleStorageCon = new GoogleStorage();
                // Reads from the update bucket with the update credential JSON rather than the
                // default bucket.
                googleStorageCon.Connection(Config.BucketUpdate, Config.JsonUpdate);

                using (var stream = new MemoryStream())
                {
                    // The whole object is buffered in memory before anything is written to disk.
                    googleStorageCon.DownloadFromGoogleStorage(nomeDoArquivo, stream).Wait();

                    FileInfo fileInfo = new FileInfo(pathDestino);
                    fileInfo.Directory.Create(); // If the directory already exists, this method does nothing.
                    // The old file is deleted only after the download succeeds, so a failed
                    // download leaves it in place. A failed write after the delete leaves no file
                    // at all.
                    if (File.Exists(pathDestino))
                    {
                        File.Delete(pathDestino);
                    }

                    FileStream file = new FileStream(pathDestino, FileMode.Create, FileAccess.Write);
                    stream.WriteTo(file);
                    file.Close();
                    stream.Close();
                }
            }
            catch (GoogleApiException g)
            {
                if (g.Error.Code == 404)
                {
                    throw new Exception("Bucket: '" + Config.Bucket + "' não encontrado!");
                }
                else if (g.Error.Code == 403)
                {
                    throw new Exception("Acesso Negado no Bucket: " + Config.Bucket);
                }
                else
                {
                    throw g;
                }
            }

        }

        #endregion

        #region delete file

        public void DeleteInStorage(string nomeDoArquivo)
        {
            try
            {
                var googleStorageCon = new GoogleStorage();
                googleStorageCon.Connection(Config.Bucket, Config.ServiceAccount);

                // Blocks until the delete completes. The name must be the full object name,
                // including any prefix such as "upload/".
                googleStorageCon.DeleteFromGoogleStorage(nomeDoArquivo).Wait();
            }
            catch (GoogleApiException g)
            {
                if (g.Error.Code == 404)
                {
                    throw new Exception("Bucket: '" + Config.Bucket + "' não encontrado!");
                }
                else if (g.Error.Code == 403)
                {
                    throw new Exception("Acesso Negado no Bucket: " + Config.Bucket);
                }
                else
                {
                    throw g;
                }
            }
        }

        #endregion

        #region list files

        public List<StorageObjects> ListFromGoogleStorage()
        {
            try
            {
                var googleStorageCon = new GoogleStorage();
                // Lists the "client/" prefix of the update bucket. Zero-size entries are already
                // dropped by the repository.
                googleStorageCon.Connection(Config.BucketUpdate, Config.JsonUpdate);

                return googleStorageCon.ListFromGoogleStorage("client/").ToList();

            }
            catch (GoogleApiException g)
            {
                if (g.Error.Code == 404)
                {
                    throw new Exception("Bucket: '" + Config.Bucket + "' não encontrado!");
                }
                else if (g.Error.Code == 403)
                {
                    throw new Exception("Acesso Negado no Bucket: " + Config.Bucket);
                }
                else
                {
                    throw g;
                }
            }
        }

        #endregion

        #region rename file

        public void RenameInStorage(string nomeDoArquivo, string nomeDoArquivoDestino)
        {
            try
            {
                var googleStorageCon = new GoogleStorage();
                googleStorageCon.Connection(Config.Bucket, Config.ServiceAccount);

                // The rename is a copy followed by a delete, so a failure between the two leaves
                // both names present.
                googleStorageCon.MoveFromGoogleStorage(nomeDoArquivo, nomeDoArquivoDestino);
            }
            catch (GoogleApiException g)
            {
                if (g.Error.Code == 404)
                {
                    throw new Exception("Bucket: '" + Config.Bucket + "' não encontrado!");
                }
                else if (g.Error.Code == 403)
                {
                    throw new Exception("Acesso Negado no Bucket: " + Config.Bucket);
                }
                else
                {
                    throw g;
                }
            }
        }

        #endregion
    }
}
