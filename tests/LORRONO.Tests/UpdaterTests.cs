/*
 * Exercises TransferService against two stub buckets set through the static Config: uploads and
 * downloads use Config.Bucket, while listing and FromStorageToFile use Config.BucketUpdate.
 * Because Config is static, both buckets must be assigned before any service call.
 */
using LORRONO.Client.Updater.Entities;
using LORRONO.Client.Updater.Services;
using System;
using System.IO;
using System.Text;
using Xunit;

namespace LORRONO.Tests
{
    public class UpdaterTests
    {
        private const string Credential = "{\"type\":\"authorized_user\",\"client_id\":\"stub\",\"client_secret\":\"stub\",\"refresh_token\":\"stub\"}";

        [Fact]
        public void U3_TransferService_WorksOnTheBucketsOfConfig()
        {
            var demo = Stub.Bucket("demo", "download/a.txt", "download/b.txt", "download/c.txt");
            Stub.Bucket("update", "client/x.txt");
            // Both buckets get the same stub credential JSON; only the bucket names differ.
            Config.Bucket = "demo";
            Config.ServiceAccount = Credential;
            Config.BucketUpdate = "update";
            Config.JsonUpdate = Credential;
            var ts = new TransferService();
            var local = Path.Combine(Stub.NewFolder(), "f.txt");
            File.WriteAllText(local, "arquivo");

            // Uploads land under the "upload" prefix of the bucket, so "sub/f.txt" ends up at
            // upload/sub/f.txt.
            ts.ToStorage(new MemoryStream(Encoding.UTF8.GetBytes("memória")), "m.txt");
            ts.UploadFile(local, "sub/f.txt");
            Assert.Equal("memória", File.ReadAllText(Path.Combine(demo, "upload", "m.txt")));
            Assert.Equal("arquivo", File.ReadAllText(Path.Combine(demo, "upload", "sub", "f.txt")));

            // With a null name, FromStorage returns download/a.txt, the first of the three
            // download objects.
            Assert.Equal("conteúdo de download/a.txt", new StreamReader(ts.FromStorage(null)).ReadToEnd());
            Assert.Equal("conteúdo de download/b.txt", new StreamReader(ts.FromStorage("download/b.txt")).ReadToEnd());

            // Only the update bucket's single object is listed, not the objects of the demo
            // bucket.
            Assert.Equal(new[] { "client/x.txt" }, ts.ListFromGoogleStorage().ConvertAll(o => o.FileName));
            ts.FromStorageToFile("client/x.txt", local);
            Assert.Equal("conteúdo de client/x.txt", File.ReadAllText(local));

            ts.RenameInStorage("download/b.txt", "backup/b.txt");
            ts.DeleteInStorage("download/c.txt");
            Assert.True(File.Exists(Path.Combine(demo, "backup", "b.txt")));
            Assert.False(File.Exists(Path.Combine(demo, "download", "b.txt")));
            Assert.False(File.Exists(Path.Combine(demo, "download", "c.txt")));

            // The service was built earlier, yet the error names the new bucket, so Config.Bucket
            // is read at call time.
            Config.Bucket = "nao-existe";
            Assert.Equal("Bucket: 'nao-existe' não encontrado!", Assert.Throws<Exception>(() => ts.UploadFile(local, "f.txt")).Message);
        }
    }
}
