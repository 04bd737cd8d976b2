// Stand-in for the web file store's server, which WebFileSystem.WebFileScheme talks to and which is
// not part of this program: an HttpListener on 127.0.0.1 at the port it is given, serving a local
// folder to the logins it is given (Basic authorization; any other request is refused). It answers
// the index of a path as the JSON array of nodes ResourceNode.ReadJson reads, the content of a file
// by its hash, a patch of a file against the signatures of an older copy, an upload (whole, or a
// patch against its present content), folders made, deletes, and write locks held by a login. Each
// upload adds a revision to the file's manifest (.store/manifest.json in the folder). Start it with
// `Program.exe --web-store FOLDER PORT LOGIN:PASSWORD...`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace WebFileSystem
{
    internal class WebStoreServer : IDisposable
    {
        /// <summary>The program's start switch that runs the server instead of the window.</summary>
        public const string Switch = "--web-store";

        private const string MetaFolder = ".store";

        private readonly HttpListener listener = new HttpListener();
        private readonly string root;
        private readonly int port;
        private readonly Dictionary<string, string> users = new Dictionary<string, string>();
        /// <summary>The locked paths: the login and client that hold each.</summary>
        private readonly Dictionary<string, string[]> locks = new Dictionary<string, string[]>();
        private readonly Dictionary<string, List<Revision>> manifest;

        /// <summary>Logins are "login:password".</summary>
        public WebStoreServer(string folder, int port, IEnumerable<string> logins)
        {
            root = Path.GetFullPath(folder);
            this.port = port;
            foreach (string login in logins)
            {
                string[] parts = login.Split(new[] { ':' }, 2);
                users[parts[0]] = parts.Length > 1 ? parts[1] : "";
            }
            manifest = File.Exists(ManifestFile) ? JsonConvert.DeserializeObject<Dictionary<string, List<Revision>>>(File.ReadAllText(ManifestFile)) : new Dictionary<string, List<Revision>>();
        }

        private string ManifestFile
        {
            get { return Path.Combine(root, MetaFolder, "manifest.json"); }
        }

        /// <summary>--web-store FOLDER PORT LOGIN:PASSWORD...: serves until the process is ended.</summary>
        public static void Run(string[] args)
        {
            WebStoreServer server = new WebStoreServer(args[1], int.Parse(args[2]), args.Skip(3));
            server.Start();
            Console.WriteLine("Web store stand-in: {0} at http://127.0.0.1:{1}/", server.root, server.port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>One request after another.</summary>
        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }

                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Answer(context, 400, e.Message);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string login = Authorize(request.Headers["Authorization"]);
            if (login == null)
            {
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"Web store\"");
                Answer(context, 401, "The login or the password is wrong.");
                return;
            }

            string[] parts = (request.QueryString["path"] ?? "").Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Contains("..") || parts.FirstOrDefault() == MetaFolder)
            {
                Answer(context, 403, "No such path here.");
                return;
            }

            string path = "/" + string.Join("/", parts);
            string local = Path.Combine(new[] { root }.Concat(parts).ToArray());
            bool exists = File.Exists(local) || Directory.Exists(local);
            string action = request.Url.AbsolutePath.Trim('/');
            string conflict = action == "index" || action == "download" || action == "patch" ? null : Conflict(path, login);
            if (conflict != null)
            {
                Answer(context, 423, conflict);
            }
            else if (!exists && action != "upload" && action != "folder" && action != "unlock" || !Directory.Exists(Path.GetDirectoryName(local)))
            {
                Answer(context, 404, path + " is not in the web store.");
            }
            else if (action == "index")
            {
                string depth = request.QueryString["depth"];
                AnswerNodes(context, path, depth == null ? int.MaxValue : int.Parse(depth));
            }
            else if (action == "download" || action == "patch")
            {
                byte[] content = File.Exists(local) ? File.ReadAllBytes(local) : null;
                if (content == null || Hash(content) != request.QueryString["hash"])
                    Answer(context, 404, path + " has no content of that hash here.");
                else
                    Answer(context, 200, action == "download" ? content : MakePatch(content, ReadAll(request.InputStream), int.Parse(request.QueryString["block"])));
            }
            else if (action == "upload")
            {
                Upload(context, path, local, login);
            }
            else if (action == "folder")
            {
                Directory.CreateDirectory(local);
                AnswerNodes(context, path, 0);
            }
            else if (action == "delete" && path != "/")
            {
                if (Directory.Exists(local))
                    Directory.Delete(local, true);
                else
                    File.Delete(local);
                foreach (string item in manifest.Keys.Where(key => Within(key, path)).ToList())
                    manifest.Remove(item);
                SaveManifest();
                Answer(context, 200, "[]");
            }
            else if (action == "lock")
            {
                locks[path] = new[] { login, request.Headers["X-Client"] };
                Answer(context, 200, "[]");
            }
            else if (action == "unlock")
            {
                locks.Remove(path);
                Answer(context, 200, "[]");
            }
            else
            {
                Answer(context, 400, "The web store does not do that.");
            }
        }

        /// <summary>The login of a Basic authorization the store knows; null for none.</summary>
        private string Authorize(string header)
        {
            if (header == null || !header.StartsWith("Basic "))
                return null;
            string[] parts = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
            string password;
            return parts.Length == 2 && users.TryGetValue(parts[0], out password) && password == parts[1] ? parts[0] : null;
        }

        /// <summary>The refusal when another login holds a lock on the path, on a folder above it or below it.</summary>
        private string Conflict(string path, string login)
        {
            foreach (KeyValuePair<string, string[]> held in locks)
            {
                if (held.Value[0] != login && (Within(path, held.Key) || Within(held.Key, path)))
                    return string.Format("{0} is locked by {1} ({2}).", held.Key, held.Value[0], held.Value[1]);
            }

            return null;
        }

        private static bool Within(string path, string folder)
        {
            return path == folder || folder == "/" || path.StartsWith(folder + "/");
        }

        /// <summary>
        /// The content comes whole, or as a patch against the present content of the hash "base";
        /// it must have the hash it is sent with. It is a new revision of the file.
        /// </summary>
        private void Upload(HttpListenerContext context, string path, string local, string login)
        {
            byte[] body = ReadAll(context.Request.InputStream);
            string basis = context.Request.QueryString["base"];
            if (basis != null)
            {
                byte[] present = File.Exists(local) ? File.ReadAllBytes(local) : new byte[0];
                if (Hash(present) != basis)
                {
                    Answer(context, 409, path + " changed in the web store since.");
                    return;
                }

                body = ApplyPatch(present, body, int.Parse(context.Request.QueryString["block"]));
            }

            string hash = Hash(body);
            if (hash != context.Request.QueryString["hash"])
            {
                Answer(context, 400, path + " does not match its hash.");
                return;
            }

            File.WriteAllBytes(local, body);
            List<Revision> revisions;
            if (!manifest.TryGetValue(path, out revisions))
                manifest[path] = revisions = new List<Revision>();
            revisions.Add(new Revision { Number = revisions.Count + 1, Timestamp = DateTime.Now, Author = login, Comment = context.Request.QueryString["comment"], Checksum = hash, Length = body.Length });
            SaveManifest();
            AnswerNodes(context, path, 0);
        }

        /// <summary>Copies of the basis's blocks (kind 1) and inserted bytes (kind 2) until a kind 0.</summary>
        private static byte[] ApplyPatch(byte[] basis, byte[] patch, int block)
        {
            MemoryStream result = new MemoryStream();
            BinaryReader reader = new BinaryReader(new MemoryStream(patch));
            for (byte kind = reader.ReadByte(); kind != 0; kind = reader.ReadByte())
            {
                int index = reader.ReadInt32(), offset = reader.ReadInt32(), count = reader.ReadInt32();
                if (kind == 1)
                    result.Write(basis, index * block + offset, count);
                else
                    result.Write(reader.ReadBytes(count), 0, count);
            }

            return result.ToArray();
        }

        /// <summary>
        /// The patch that makes content of the blocks of an older copy, whose signatures (index,
        /// size, MD5) are given: each block of the content the copy has is copied, the others inserted.
        /// </summary>
        private static byte[] MakePatch(byte[] content, byte[] signatures, int block)
        {
            Dictionary<string, int> blocks = new Dictionary<string, int>();
            for (int i = 0; i + 24 <= signatures.Length; i += 24)
                blocks[BitConverter.ToInt32(signatures, i + 4) + ":" + BitConverter.ToString(signatures, i + 8, 16)] = BitConverter.ToInt32(signatures, i);
            MemoryStream patch = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(patch);
            using (MD5 md5 = MD5.Create())
            {
                for (int position = 0; position < content.Length; position += block)
                {
                    int count = Math.Min(block, content.Length - position), index;
                    bool copy = blocks.TryGetValue(count + ":" + BitConverter.ToString(md5.ComputeHash(content, position, count)), out index);
                    writer.Write((byte)(copy ? 1 : 2));
                    writer.Write(copy ? index : position / block);
                    writer.Write(0);
                    writer.Write(count);
                    if (!copy)
                        writer.Write(content, position, count);
                }
            }

            writer.Write((byte)0);
            return patch.ToArray();
        }

        /// <summary>The nodes of the path and of what it holds down to depth, in the JSON the client's index reads.</summary>
        private void AnswerNodes(HttpListenerContext context, string path, int depth)
        {
            StringWriter text = new StringWriter();
            using (JsonTextWriter writer = new JsonTextWriter(text))
            {
                writer.WriteStartArray();
                WriteNodes(writer, path, 0, depth);
                writer.WriteEndArray();
            }

            Answer(context, 200, text.ToString());
        }

        private void WriteNodes(JsonWriter writer, string path, int depth, int maximum)
        {
            string local = Path.Combine(root, path.Substring(1).Replace('/', Path.DirectorySeparatorChar));
            bool folder = Directory.Exists(local);
            writer.WriteStartObject();
            Property(writer, "name", path == "/" ? "" : Path.GetFileName(local));
            Property(writer, "path", path);
            Property(writer, "isDirectory", folder);
            Property(writer, "depth", depth);
            Property(writer, "created", folder ? Directory.GetCreationTime(local) : File.GetCreationTime(local));
            Property(writer, "modified", folder ? Directory.GetLastWriteTime(local) : File.GetLastWriteTime(local));
            if (!folder)
            {
                byte[] content = File.ReadAllBytes(local);
                string hash = Hash(content);
                Property(writer, "hash2", hash);
                writer.WritePropertyName("record");
                WriteRecord(writer, path, new Revision { Timestamp = File.GetLastWriteTime(local), Checksum = hash, Length = content.Length });
                List<Revision> revisions;
                if (manifest.TryGetValue(path, out revisions))
                {
                    Revision last = revisions.Last();
                    writer.WritePropertyName("info");
                    writer.WriteStartObject();
                    Property(writer, "revision", last.Number);
                    Property(writer, "timestamp", last.Timestamp);
                    Property(writer, "author", last.Author);
                    Property(writer, "comment", last.Comment);
                    writer.WriteEndObject();
                    writer.WritePropertyName("records");
                    writer.WriteStartArray();
                    foreach (Revision revision in revisions)
                        WriteRecord(writer, path, revision);
                    writer.WriteEndArray();
                }
            }

            writer.WriteEndObject();
            if (folder && depth < maximum)
            {
                foreach (string entry in Directory.GetFileSystemEntries(local).OrderBy(entry => entry, StringComparer.Ordinal))
                {
                    string name = Path.GetFileName(entry);
                    if (!(path == "/" && name == MetaFolder))
                        WriteNodes(writer, (path == "/" ? "" : path) + "/" + name, depth + 1, maximum);
                }
            }
        }

        private static void WriteRecord(JsonWriter writer, string path, Revision revision)
        {
            writer.WriteStartObject();
            Property(writer, "name", path.Substring(path.LastIndexOf('/') + 1));
            Property(writer, "path", path);
            Property(writer, "created", revision.Timestamp);
            Property(writer, "length", revision.Length);
            Property(writer, "checksum", revision.Checksum);
            writer.WriteEndObject();
        }

        private static void Property(JsonWriter writer, string name, object value)
        {
            writer.WritePropertyName(name);
            writer.WriteValue(value);
        }

        private void SaveManifest()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ManifestFile));
            File.WriteAllText(ManifestFile, JsonConvert.SerializeObject(manifest));
        }

        private static string Hash(byte[] content)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(content)).Replace("-", "").ToLowerInvariant();
        }

        private static byte[] ReadAll(Stream stream)
        {
            MemoryStream memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }

        private static void Answer(HttpListenerContext context, int status, string text)
        {
            Answer(context, status, Encoding.UTF8.GetBytes(text));
        }

        private static void Answer(HttpListenerContext context, int status, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>One revision of a file in the manifest.</summary>
        private class Revision
        {
            public int Number;
            public DateTime Timestamp;
            public string Author;
            public string Comment;
            public string Checksum;
            public long Length;
        }
    }
}
