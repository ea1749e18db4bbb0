// Stand-in, for local runs and tests, for the two servers the programs talk to:
// - the maker's config API (POST index.php?route=...&ApiKey=K): answers from keys.json, 401 for a
//   key it does not hold, and records pings and notifications in run/records/;
// - Cloud Storage's JSON API as the Google.Cloud.Storage.V1 library calls it through
//   STORAGE_EMULATOR_HOST, with each bucket a folder under run/buckets/ (404 for a missing one).
// Usage: dotnet run --project stubs [-- port [root]]   (defaults: 8080, stubs/run)
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", ".."));
var port = args.Length > 0 ? args[0] : "8080";
var root = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(stubs, "run"));
var keysFile = Path.Combine(stubs, "keys.json");
var records = Path.Combine(root, "records");
Directory.CreateDirectory(Path.Combine(root, "buckets"));
Directory.CreateDirectory(records);
var uploads = new Dictionary<string, (string Bucket, string Name, MemoryStream Data)>();
var writeLock = new object();

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"Stand-in listening on http://127.0.0.1:{port}/ (keys: {keysFile}, buckets: {Path.Combine(root, "buckets")})");
while (true)
{
    var context = await listener.GetContextAsync();
    _ = Task.Run(() =>
    {
        try
        {
            Handle(context);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            Reply(context, 500, Error(500, ex.Message));
        }
    });
}

void Handle(HttpListenerContext context)
{
    var request = context.Request;
    var raw = request.RawUrl;
    var path = raw.Split('?')[0];
    var query = System.Web.HttpUtility.ParseQueryString(request.Url.Query);
    Console.WriteLine($"{request.HttpMethod} {raw}");

    if (path.EndsWith("index.php"))
    {
        ConfigApi(context, query["route"] ?? "", query["ApiKey"]);
        return;
    }

    // [/storage/v1]/b/{bucket}/o[/{object}[/copyTo|rewriteTo/b/{bucket}/o/{object}]], also under /upload.
    var parts = path.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
    int b = Array.IndexOf(parts, "b");
    if (b < 0 || parts.Length < b + 3 || parts[b + 2] != "o")
    {
        Reply(context, 404, Error(404, "Not Found"));
        return;
    }
    var bucket = parts[b + 1];
    var name = parts.Length > b + 3 ? parts[b + 3] : null;
    var bucketDir = Path.Combine(root, "buckets", bucket);
    if (!Directory.Exists(bucketDir) || bucket.Contains(".."))
    {
        Reply(context, 404, Error(404, "The specified bucket does not exist."));
        return;
    }

    if (parts[0] == "upload")
    {
        Upload(context, bucket, query);
    }
    else if (name == null)
    {
        // Listing, sorted by name, filtered by prefix.
        var prefix = query["prefix"] ?? "";
        // Unlike Cloud Storage, this listing ignores delimiter, maxResults and pageToken. Every
        // matching object comes back in one response, with no prefixes and no nextPageToken.
        var items = Directory.GetFiles(bucketDir, "*", SearchOption.AllDirectories)
            .Select(f => Path.GetRelativePath(bucketDir, f).Replace(Path.DirectorySeparatorChar, '/'))
            .Where(n => n.StartsWith(prefix, StringComparison.Ordinal))
            .OrderBy(n => n, StringComparer.Ordinal)
            .Select(n => (JsonNode)ObjectJson(bucket, n)).ToArray();
        Reply(context, 200, new JsonObject { ["kind"] = "storage#objects", ["items"] = new JsonArray(items) });
    }
    else
    {
        var file = ObjectFile(bucket, name);
        if (file == null || !File.Exists(file))
        {
            Reply(context, 404, Error(404, "No such object: " + bucket + "/" + name));
        }
        else if (parts.Length > b + 8 && (parts[b + 4] == "copyTo" || parts[b + 4] == "rewriteTo"))
        {
            var target = ObjectFile(parts[b + 6], parts[b + 8]);
            if (target == null)
            {
                Reply(context, 404, Error(404, "The specified bucket does not exist."));
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
            var copied = ObjectJson(parts[b + 6], parts[b + 8]);
            Reply(context, 200, parts[b + 4] == "copyTo" ? copied : new JsonObject { ["kind"] = "storage#rewriteResponse", ["done"] = true, ["resource"] = copied });
        }
        else if (request.HttpMethod == "DELETE")
        {
            File.Delete(file);
            Reply(context, 204, null);
        }
        else if (query["alt"] == "media")
        {
            var bytes = File.ReadAllBytes(file);
            context.Response.StatusCode = 200;
            // The Range request header is ignored here and the whole object is always sent. Cloud
            // Storage answers a ranged read with 206 and only the requested bytes.
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
        else
        {
            Reply(context, 200, ObjectJson(bucket, name));
        }
    }
}

// Resumable upload: a POST names the object and gets a Location, then PUTs carry the bytes.
void Upload(HttpListenerContext context, string bucket, System.Collections.Specialized.NameValueCollection query)
{
    var request = context.Request;
    var body = new MemoryStream();
    var input = request.Headers["Content-Encoding"] == "gzip" ? new GZipStream(request.InputStream, CompressionMode.Decompress) : request.InputStream;
    input.CopyTo(body);

    // Every POST opens a resumable session here, whatever uploadType says. Cloud Storage stores
    // the object in that same request for uploadType media or multipart.
    if (request.HttpMethod == "POST")
    {
        var meta = body.Length > 0 ? JsonNode.Parse(body.ToArray()) : null;
        var name = query["name"] ?? meta?["name"]?.GetValue<string>();
        var id = Guid.NewGuid().ToString("N");
        lock (uploads)
        {
            uploads[id] = (bucket, name, new MemoryStream());
        }
        context.Response.Headers["Location"] = $"http://127.0.0.1:{port}/upload/storage/v1/b/{bucket}/o?uploadType=resumable&upload_id={id}";
        Reply(context, 200, null);
        return;
    }

    (string Bucket, string Name, MemoryStream Data) upload;
    lock (uploads)
    {
        if (!uploads.TryGetValue(query["upload_id"] ?? "", out upload))
        {
            Reply(context, 404, Error(404, "No such upload"));
            return;
        }
    }
    upload.Data.Write(body.ToArray());
    // "bytes a-b/*" is a chunk with more to come; "bytes a-b/total" or "bytes */total" ends it.
    var range = request.Headers["Content-Range"] ?? "";
    if (range.EndsWith("/*"))
    {
        context.Response.Headers["Range"] = $"bytes=0-{upload.Data.Length - 1}";
        Reply(context, 308, null);
        return;
    }
    var file = ObjectFile(upload.Bucket, upload.Name);
    Directory.CreateDirectory(Path.GetDirectoryName(file));
    File.WriteAllBytes(file, upload.Data.ToArray());
    lock (uploads)
    {
        uploads.Remove(query["upload_id"]);
    }
    Reply(context, 200, ObjectJson(upload.Bucket, upload.Name));
}

void ConfigApi(HttpListenerContext context, string route, string key)
{
    var keys = JsonNode.Parse(File.ReadAllText(keysFile)).AsObject();
    if (key == null || !keys.TryGetPropertyValue(key, out var account))
    {
        Reply(context, 401, new JsonObject { ["error"] = "Chave de acesso inválida" });
        return;
    }
    string[] fields;
    switch (route)
    {
        case "api/v1/rest_client/getconfigclient":
            fields = new[] { "Project", "Bucket", "ServiceAccount", "Notification", "Groupstelegram", "ClientName", "ClientVersion" };
            break;
        case "api/v1/rest_client/getconfigupdateclient":
            fields = new[] { "ProjectUpdate", "BucketUpdate", "JsonUpdate", "Notification", "Groupstelegram", "ClientName" };
            break;
        case "api/v1/rest_client/ping":
            Record("pings.txt", $"{DateTime.Now:O} {key}");
            Reply(context, 200, new JsonObject { ["status"] = "ok" });
            return;
        case "api/v1/rest_ncockpit/sendNotification":
            var text = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Record("notifications.txt", JsonNode.Parse(text).ToJsonString());
            Reply(context, 200, new JsonObject { ["status"] = "ok" });
            return;
        default:
            Reply(context, 404, new JsonObject { ["error"] = "Rota não encontrada" });
            return;
    }
    var answer = new JsonObject();
    foreach (var field in fields)
    {
        answer[field] = account[field]?.DeepClone();
    }
    Reply(context, 200, answer);
}

// The file behind an object, or null when the name would leave the bucket folder.
string ObjectFile(string bucket, string name)
{
    var bucketDir = Path.GetFullPath(Path.Combine(root, "buckets", bucket)) + Path.DirectorySeparatorChar;
    var file = Path.GetFullPath(Path.Combine(bucketDir, name));
    return Directory.Exists(bucketDir) && file.StartsWith(bucketDir) ? file : null;
}

JsonObject ObjectJson(string bucket, string name)
{
    var info = new FileInfo(ObjectFile(bucket, name));
    // Metadata is rebuilt from the file alone. contentType is always application/octet-stream, and
    // generation, md5Hash and crc32c are missing. Cloud Storage keeps the uploaded content type
    // and returns those fields.
    return new JsonObject
    {
        ["kind"] = "storage#object",
        ["id"] = $"{bucket}/{name}",
        ["name"] = name,
        ["bucket"] = bucket,
        ["size"] = info.Length.ToString(),
        ["contentType"] = "application/octet-stream",
        ["updated"] = info.LastWriteTimeUtc.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
    };
}

JsonObject Error(int code, string message) => new JsonObject
{
    ["error"] = new JsonObject
    {
        ["code"] = code,
        ["message"] = message,
        ["errors"] = new JsonArray(new JsonObject { ["message"] = message, ["domain"] = "global", ["reason"] = code == 404 ? "notFound" : "backendError" }),
    }
};

void Record(string file, string line)
{
    lock (writeLock)
    {
        File.AppendAllText(Path.Combine(records, file), line + Environment.NewLine);
    }
}

void Reply(HttpListenerContext context, int status, JsonNode json)
{
    context.Response.StatusCode = status;
    if (json != null)
    {
        var bytes = Encoding.UTF8.GetBytes(json.ToJsonString());
        context.Response.ContentType = "application/json; charset=UTF-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes);
    }
    context.Response.Close();
}
