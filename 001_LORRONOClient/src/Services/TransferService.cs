/*
 * Wraps GoogleStorage operations for the client's transfers. Each public method opens its own
 * connection, performs one operation and rethrows API errors 404 and 403 as messages naming
 * Config.Bucket. Uploads are placed under upload/.
 */
using Google;
using LORRONO.Client.Entities;
using LORRONO.Client.Repository;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LORRONO.Client.Services
{
    /// <summary>
    /// Transfers between the local folders and Config.Bucket, reached with Config.ServiceAccount.
    /// </summary>
    public class TransferService
    {
        /// <summary>
        /// A new connection on every call, so a change to Config.Bucket or Config.ServiceAccount
        /// applies from the next operation.
        /// </summary>
        private GoogleStorage Connect()
        {
            var googleStorageCon = new GoogleStorage();
            googleStorageCon.Connection(Config.Bucket, Config.ServiceAccount);
            return googleStorageCon;
        }

        /// <summary>
        /// Maps by error code: 404 gives a not-found message and 403 an access-denied one. Any
        /// other code, or a null Error, returns the original exception, which is then thrown again.
        /// </summary>
        private static Exception Erro(GoogleApiException g)
        {
            if (g.Error?.Code == 404)
            {
                return new Exception("Bucket: '" + Config.Bucket + "' não encontrado!");
            }
            else if (g.Error?.Code == 403)
            {
                return new Exception("Acesso Negado no Bucket: " + Config.Bucket);
            }
            return g;
        }

        public void UploadFile(string filePath, string nomeDoArquivo)
        {
            try
            {
                // The name is prefixed, so a.txt is stored as upload/a.txt.
                Connect().ToStorage(filePath, "upload/" + nomeDoArquivo);
            }
            catch (GoogleApiException g)
            {
                throw Erro(g);
            }
        }

        public void FromStorageToFile(string nomeDoArquivo, string pathDestino)
        {
            try
            {
                using (var stream = new MemoryStream())
                {
                    // The download is a task that is waited on here. Its failure arrives wrapped
                    // in an AggregateException, which is why this catch looks at InnerException
                    // instead of catching GoogleApiException as the other methods do. The whole
                    // object sits in memory until WriteAllBytes, which replaces any existing file.
                    Connect().DownloadFromGoogleStorage(nomeDoArquivo, stream).Wait();

                    FileInfo fileInfo = new FileInfo(pathDestino);
                    fileInfo.Directory.Create(); // If the directory already exists, this method does nothing.
                    File.WriteAllBytes(pathDestino, stream.ToArray());
                }
            }
            catch (AggregateException a) when (a.InnerException is GoogleApiException g)
            {
                throw Erro(g);
            }
        }

        /// <summary>
        /// Lists the objects under download/ in the bucket.
        /// </summary>
        public List<StorageObjects> ListFromGoogleStorage()
        {
            try
            {
                // ToList enumerates inside the try, so an error raised during enumeration is
                // mapped as well.
                return Connect().ListFromGoogleStorage("download/").ToList();
            }
            catch (GoogleApiException g)
            {
                throw Erro(g);
            }
        }

        public void RenameInStorage(string nomeDoArquivo, string nomeDoArquivoDestino)
        {
            try
            {
                Connect().MoveFromGoogleStorage(nomeDoArquivo, nomeDoArquivoDestino);
            }
            catch (GoogleApiException g)
            {
                throw Erro(g);
            }
        }
    }
}
