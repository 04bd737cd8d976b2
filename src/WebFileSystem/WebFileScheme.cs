using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Authentication;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform.Errors;
using Elvora.FoundationClasses;
using Newtonsoft.Json;

namespace WebFileSystem
{
	/// <summary>
	/// The file manager's scheme of a web store of project files, at the address connectionString
	/// names. Each file and folder of the store has its copy in a local cache folder, and each
	/// content downloaded or sent is kept there by its hash, so the cache serves it while the store
	/// cannot be reached. Transfers send only the blocks that changed when the other side has an
	/// older version.
	/// </summary>
	internal class WebFileScheme : IScheme, IDisposable
	{
		/// <summary>The size of the blocks patches and signatures are made of.</summary>
		private const int BlockSize = 2048;

		private static readonly HashCalculator hasher = new HashCalculator();

		private static Dictionary<string, IAuthCredentials> credentials;

		private string connectionString;

		private static Dictionary<string, WebSocketSession> sessions;

		private static string cacheFolder;

		static WebFileScheme()
		{
			credentials = new Dictionary<string, IAuthCredentials>();
			sessions = new Dictionary<string, WebSocketSession>();
			// The cache folder is resolved once per process; every later cache path is built from
			// this value.
			cacheFolder = GetCacheFolder();
			// Runs DelayedInitialize 30000 ms after the first use of the type instead of during
			// static construction, so the first access does not wait for that work.
			Elvora.ApplicationPlatform.ApplicationHost.Current.InvokeDelayed(30000, new Action(DelayedInitialize), true, false);
		}

		public WebFileScheme(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public string Title
		{
			get
			{
				return "Web store " + new Uri(connectionString).Authority;
			}
		}

		public IHashCalculator Hasher
		{
			get
			{
				return hasher;
			}
		}

		/// <summary>
		/// Asks for the login unless one is given already and has the store check it; offline the
		/// login is kept unchecked.
		/// </summary>
		public string Connect()
		{
			StoreCredentials auth = (StoreCredentials)GetCredentials(connectionString);
			IsOnline(auth);
			return auth.Login;
		}

		public void Dispose()
		{
		}

		public static string CombinePaths(string first, string second)
		{
			return NormalizePath(first + "/" + second);
		}

		/// <summary>
		/// The store's root, or the file or folder of the store's path with what it holds two levels
		/// down, so a list of projects reads their files at once.
		/// </summary>
		public IResource Open(string path, IResourceObserver observer)
		{
			IAuthCredentials auth = GetCredentials(connectionString);
			path = NormalizePath(path);
			if (path == "/")
			{
				return new ResourceHandle(auth);
			}
			ResourceNode[] nodes;
			ResourceNode node = ResourceNode.ScanTree(path, 2, out nodes, auth, true)[0];
			ResourceBase resource = Create(auth, null, node);
			if (resource is FolderResource)
			{
				((FolderResource)resource).ApplyNodes(nodes, node, 2);
			}
			return resource;
		}

		/// <summary>The store's path with one slash before each part: "/" for the root.</summary>
		public static string NormalizePath(string path)
		{
			return "/" + string.Join("/", (path ?? "").Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
		}

		/// <summary>The place in the cache of the store's file or folder at the address.</summary>
		public static string GetLocalPath(string path)
		{
			Uri uri = new Uri(path);
			string relative = NormalizePath(Uri.UnescapeDataString(uri.AbsolutePath)).Substring(1);
			return Path.Combine(cacheFolder, uri.Host + "_" + uri.Port, relative.Replace('/', Path.DirectorySeparatorChar));
		}

		public static void EnsureFolder(string path)
		{
			Directory.CreateDirectory(path);
		}

		public static void RemoveFolder(string path)
		{
			if (Directory.Exists(path))
			{
				Directory.Delete(path, true);
			}
		}

		/// <summary>WebStore in the folder of the user settings.</summary>
		private static string GetCacheFolder()
		{
			return Path.Combine(Path.GetDirectoryName(Elvora.ApplicationPlatform.UserSettings.RootDataSave.DefaultFileName), "WebStore");
		}

		/// <summary>Where the cache keeps the content of the hash.</summary>
		private static string GetObjectPath(string hash)
		{
			return Path.Combine(cacheFolder, "objects", hash);
		}

		/// <summary>The address of the store's path.</summary>
		private static URI GetUrl(string host, string path)
		{
			return URI.Parse(host.TrimEnd('/') + string.Join("/", path.Split('/').Select(Uri.EscapeDataString)));
		}

		/// <summary>The sign-in to the store of the address, one for each store while the program runs.</summary>
		private static IAuthCredentials GetCredentials(string address)
		{
			IAuthCredentials auth;
			if (!credentials.TryGetValue(address, out auth))
			{
				credentials.Add(address, auth = new StoreCredentials(address));
			}
			return auth;
		}

		/// <summary>Whether the store answers the sign-in, which is asked for first when none is given.</summary>
		private static bool IsOnline(IAuthCredentials auth)
		{
			try
			{
				ResourceNode.Load("/", null, auth);
				return true;
			}
			catch (StoreOfflineException)
			{
				return false;
			}
		}

		/// <summary>A folder's or a file's resource for the store's node.</summary>
		private static ResourceBase Create(IAuthCredentials auth, FolderResource parent, ResourceNode node)
		{
			URI location = GetUrl(auth.Host, node.Path);
			return node.IsDirectory ? new FolderResource(auth, parent, location, node) : (ResourceBase)new StaticResource(auth, parent, location, node);
		}

		/// <summary>Moves the reader to the start of the next object; false at the end of an array or a value that is none.</summary>
		private static bool StartObject(JsonReader reader)
		{
			while (reader.TokenType != JsonToken.StartObject)
			{
				if (!reader.Read() || reader.TokenType != JsonToken.StartObject && reader.TokenType != JsonToken.StartArray)
				{
					return false;
				}
			}
			return true;
		}

		private static string ToHex(byte[] bytes)
		{
			return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
		}

		/// <summary>The store's hash of a content: its MD5 as lower-case hex.</summary>
		private class HashCalculator : IHashCalculator
		{
			public string ComputeHash(Stream stream)
			{
				using (MD5 md5 = MD5.Create())
				{
					return ToHex(md5.ComputeHash(stream));
				}
			}

			public string ComputeHash(string path)
			{
				using (FileStream stream = File.OpenRead(path))
				{
					return ComputeHash(stream);
				}
			}
		}

		/// <summary>The store did not answer: the cache serves what it holds.</summary>
		private class StoreOfflineException : ApplicationPlatformException
		{
			public StoreOfflineException(string host, Exception error)
				: base("The web store " + host + " cannot be reached: " + error.Message)
			{
			}
		}

		private static void DelayedInitialize()
		{
		}

		private class WebSocketSession
		{
			private ClientWebSocket socket;

			private Uri address;

			private bool closed;

			private IAuthCredentials auth;

			public WebSocketSession(IAuthCredentials auth)
			{
				this.auth = auth;
			}

			private async Task ReceiveAsync()
			{
			}

			private void StartReceiving()
			{
			}

			public async Task ConnectAsync()
			{
			}

			public void SendMessage(string message, int timeout)
			{
			}

			private void OnReceiveCompleted(Task task)
			{
			}
		}

		/// <summary>
		/// One entry of a file's manifest: the revision number, when it was made, its author and
		/// its comment.
		/// </summary>
		public class ManifestEntry
		{
			public int Revision;

			public DateTime Timestamp;

			public string Author;

			public string Comment;

			/// <summary>Reads the next object of the reader; false when there is none.</summary>
			public bool ReadJson(JsonReader reader)
			{
				if (!StartObject(reader))
				{
					return false;
				}
				while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
				{
					switch ((string)reader.Value)
					{
						case "revision":
							Revision = reader.ReadAsInt32() ?? 0;
							break;
						case "timestamp":
							Timestamp = reader.ReadAsDateTime() ?? default(DateTime);
							break;
						case "author":
							Author = reader.ReadAsString();
							break;
						case "comment":
							Comment = reader.ReadAsString();
							break;
						default:
							reader.Skip();
							break;
					}
				}
				return true;
			}

			public override string ToString()
			{
				return Comment;
			}
		}

		/// <summary>
		/// One file entry in the cache: its name and path, when it was created, its length, its
		/// offset inside the stored data and a checksum of its content.
		/// </summary>
		public class FileRecord
		{
			public string Name;

			public string Path;

			public DateTime Created;

			public long Length;

			public long Offset;

			public string Checksum;

			/// <summary>Reads the next object of the reader; false when there is none.</summary>
			public bool ReadJson(JsonReader reader)
			{
				if (!StartObject(reader))
				{
					return false;
				}
				while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
				{
					switch ((string)reader.Value)
					{
						case "name":
							Name = reader.ReadAsString();
							break;
						case "path":
							Path = reader.ReadAsString();
							break;
						case "created":
							Created = reader.ReadAsDateTime() ?? default(DateTime);
							break;
						case "length":
							Length = (long)(reader.ReadAsDecimal() ?? 0);
							break;
						case "offset":
							Offset = (long)(reader.ReadAsDecimal() ?? 0);
							break;
						case "checksum":
							Checksum = reader.ReadAsString();
							break;
						default:
							reader.Skip();
							break;
					}
				}
				return true;
			}

			public override string ToString()
			{
				return Path;
			}
		}

		/// <summary>
		/// Window over a shared byte array, starting at Offset with Capacity readable bytes;
		/// several readers can pull from it at once, each through its own cursor.
		/// </summary>
		private class PatchBuffer
		{
			private byte[] data;

			public int Offset;

			public int Length;

			public int Capacity;

			private Dictionary<object, int> readers;

			public PatchBuffer(byte[] data, int offset, int capacity)
			{
				this.data = data;
				Offset = offset;
				Capacity = capacity;
				readers = new Dictionary<object, int>();
			}

			public int ReadInto(int index, byte[] buffer, int length)
			{
				// Read positions are kept per (buffer, index) pair, so each index advances on its
				// own cursor through the same data; a new index always starts at position 0.
				object key = new BufferPositionKey(this, index);
				if (!readers.TryGetValue(key, out var position))
				{
					position = 0;
				}
				// The copy length is clamped three ways: to what remains of Capacity after this
				// reader's position, to the requested length, and to a 10000000-byte ceiling per
				// reader; Math.Max with 0 keeps it from going negative once the position passes
				// either limit. Example: Capacity 100, position 60, request 64 gives 40 bytes, and
				// the next call with the same key gives 0.
				int count = Math.Max(Math.Min(Math.Min(Capacity - position, length), 10000000 - position), 0);
				// Bytes are copied from Offset plus this reader's position; data must hold at
				// least Offset + Capacity bytes for the copy to stay in bounds.
				Array.Copy(data, Offset + position, buffer, 0, count);
				// The cursor moves forward by the bytes actually copied, so repeated calls with
				// one index read the data in order and never return the same bytes twice.
				readers[key] = position + count;
				return count;
			}

			public int GetCount()
			{
				return 1;
			}

			/// <summary>
			/// Dictionary key for PatchBuffer.readers; Equals and GetHashCode must stay consistent,
			/// or a read cursor would be lost and its reads would restart from 0.
			/// </summary>
			internal class BufferPositionKey
			{
				public PatchBuffer Buffer;

				public int Position;

				public BufferPositionKey(PatchBuffer buffer, int position)
				{
					Buffer = buffer;
					Position = position;
				}

				public override int GetHashCode()
				{
					// The hash combines the buffer's own hash with the position; Equals below
					// compares Buffer by reference, so two keys match only for the same
					// PatchBuffer instance and the same position.
					return Buffer.GetHashCode() * 23 + Position;
				}

				public override bool Equals(object obj)
				{
					if (!(obj is BufferPositionKey key))
					{
						return false;
					}
					if (Buffer != key.Buffer)
					{
						return false;
					}
					if (Position != key.Position)
					{
						return false;
					}
					return true;
				}

				public override string ToString()
				{
					return $"{Position}";
				}
			}

			/// <summary>
			/// Key for one block of data: Index is the block number, and Offset and Size select
			/// its range inside Data.
			/// </summary>
			internal class ChunkKey
			{
				public byte[] Data;

				public int Index;

				public int Offset;

				public int Size;

				private byte[] digest;

				public ChunkKey(int index, byte[] data, int offset, int size)
				{
					Index = index;
					Data = data;
					Offset = offset;
					Size = size;
				}

				/// <summary>Two keys are equal when their blocks are: the same size and digest.</summary>
				public override int GetHashCode()
				{
					return BitConverter.ToInt32(GetDigest(), 0);
				}

				public override bool Equals(object obj)
				{
					ChunkKey key = obj as ChunkKey;
					return key != null && key.Size == Size && key.GetDigest().SequenceEqual(GetDigest());
				}

				public override string ToString()
				{
					return Index + ":" + ToHex(GetDigest());
				}

				/// <summary>The MD5 of the block, made once.</summary>
				public byte[] GetDigest()
				{
					if (digest == null)
					{
						using (MD5 md5 = MD5.Create())
						{
							digest = md5.ComputeHash(Data, Offset, Size);
						}
					}
					return digest;
				}
			}

			/// <summary>
			/// Rolling checksum of a sliding window: HashA and HashB are running sums, and
			/// UpdatePair drops one byte and adds the next so the window can move one byte at a
			/// time without rehashing the whole block. HashA adds the bytes' weights; HashB is the
			/// polynomial of the weights in Factor1 (Factor2 is its inverse, Factor3 is Factor1 - 1).
			/// </summary>
			public class RollingHasher
			{
				private const uint Factor1 = 135283237u;

				private const uint Factor2 = 2565867949u;

				private const uint Factor3 = 135283236u;

				private const uint Factor4 = 2780240217u;

				public long Length;

				public uint HashA;

				public uint HashB;

				private static uint[] table;

				public RollingHasher()
				{
				}

				public void Reset()
				{
					Length = 0L;
					// Reset puts the two running sums at fixed non-zero seeds, so an empty input
					// still has a defined hash pair; Update and UpdatePair build on this state, so
					// Reset must come before the first block.
					HashA = 273u;
					HashB = 223u;
				}

				/// <summary>Adds the bytes to the end of the window.</summary>
				public void Update(byte[] data, int start, int length)
				{
					for (int i = start; i < start + length; i++)
					{
						uint weight = Lookup(data[i]);
						HashA += weight;
						HashB = HashB * Factor1 + weight;
					}
					Length += length;
				}

				/// <summary>
				/// Moves the window one byte on: the first byte's term, Factor1 to the Length - 1,
				/// comes off, and so does the seed's growth, so the sums equal those of the new window
				/// hashed afresh.
				/// </summary>
				public void UpdatePair(byte removed, byte added)
				{
					uint power = Power(Length);
					HashA += Lookup(added) - Lookup(removed);
					HashB = (HashB - Lookup(removed) * power * Factor2) * Factor1 + Lookup(added) - 223u * power * Factor3;
				}

				/// <summary>Factor1 to the n, the product of the table's entries for the bits of n.</summary>
				private static uint Power(long n)
				{
					uint result = 1u;
					for (int bit = 0; bit < table.Length; bit++)
					{
						if ((n >> bit & 1) != 0)
						{
							result *= table[bit];
						}
					}
					return result;
				}

				/// <summary>
				/// Maps a byte value to its weight: a set of values have fixed entries, and every
				/// other value weighs itself.
				/// </summary>
				private static uint Lookup(int b)
				{
					return (uint)b switch
					{
						9u => 329u, 
						92u => 399u, 
						32u => 1212u, 
						0u => 37u, 
						34u => 41u, 
						12u => 44u, 
						47u => 47u, 
						13u => 103u, 
						10u => 142u, 
						14u => 642u, 
						15u => 477u, 
						16u => 158u, 
						17u => 153u, 
						18u => 188u, 
						19u => 210u, 
						20u => 259u, 
						21u => 22u, 
						22u => 58u, 
						23u => 129u, 
						24u => 233u, 
						25u => 287u, 
						26u => 307u, 
						27u => 322u, 
						28u => 583u, 
						29u => 627u, 
						30u => 687u, 
						31u => 697u, 
						_ => (uint)b, 
					};
				}

				static RollingHasher()
				{
					// Factor1 squared again and again: entry i is Factor1 to the 2 to the i.
					table = new uint[32]
					{
						135283237u, 2780240217u, 4190142705u, 2087838433u, 196348353u, 1304896385u, 3514468097u, 2519076353u, 1427119105u, 758134785u,
						1721790465u, 4265664513u, 3229728769u, 2432925697u, 1644625921u, 3289251841u, 2283536385u, 272105473u, 544210945u, 1088421889u,
						2176843777u, 58720257u, 117440513u, 234881025u, 469762049u, 939524097u, 1879048193u, 3758096385u, 3221225473u, 2147483649u,
						1u, 1u
					};
				}
			}
		}

		public class ResourceNode
		{
			public string Name;

			public string Path;

			public string Hash2;

			public string Signature;

			public string Source;

			public string Target;

			public string Caption;

			public string Comment;

			public FileRecord Record;

			public DateTime Created;

			public DateTime Modified;

			public int Depth;

			public FileRecord[] Records;

			public ManifestEntry Info;

			public bool IsDirectory;

			/// <summary>Whether the node names a place, and a file its content.</summary>
			public bool IsComplete()
			{
				return Name != null && Path != null && (IsDirectory || Hash2 != null);
			}

			/// <summary>Reads the next object of the reader, one node of the store's index; false when there is none.</summary>
			public bool ReadJson(JsonReader reader)
			{
				if (!StartObject(reader))
				{
					return false;
				}
				while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
				{
					switch ((string)reader.Value)
					{
						case "name":
							Name = reader.ReadAsString();
							break;
						case "path":
							Path = reader.ReadAsString();
							break;
						case "hash2":
							Hash2 = reader.ReadAsString();
							break;
						case "signature":
							Signature = reader.ReadAsString();
							break;
						case "source":
							Source = reader.ReadAsString();
							break;
						case "target":
							Target = reader.ReadAsString();
							break;
						case "caption":
							Caption = reader.ReadAsString();
							break;
						case "comment":
							Comment = reader.ReadAsString();
							break;
						case "record":
							Record = new FileRecord();
							if (!Record.ReadJson(reader))
							{
								Record = null;
							}
							break;
						case "created":
							Created = reader.ReadAsDateTime() ?? default(DateTime);
							break;
						case "modified":
							Modified = reader.ReadAsDateTime() ?? default(DateTime);
							break;
						case "depth":
							Depth = reader.ReadAsInt32() ?? 0;
							break;
						case "records":
							List<FileRecord> records = new List<FileRecord>();
							for (FileRecord record = new FileRecord(); record.ReadJson(reader); record = new FileRecord())
							{
								records.Add(record);
							}
							Records = records.ToArray();
							break;
						case "info":
							Info = new ManifestEntry();
							if (!Info.ReadJson(reader))
							{
								Info = null;
							}
							break;
						case "isDirectory":
							IsDirectory = reader.ReadAsBoolean() ?? false;
							break;
						default:
							reader.Skip();
							break;
					}
				}
				return true;
			}

			private static string ReadString(Stream stream)
			{
				using (StreamReader reader = new StreamReader(stream))
				{
					return reader.ReadToEnd();
				}
			}

			public static HttpWebRequest CreateRequest(Uri uri, IAuthCredentials credentials)
			{
				return credentials.CreateRequest("GET", uri);
			}

			/// <summary>
			/// The store's answer to the method at the query after its address, the body written by
			/// write. A refused login is asked for again; an answer with an error throws its text, a
			/// store that does not answer StoreOfflineException.
			/// </summary>
			internal static HttpWebResponse Send(string method, string query, IAuthCredentials credentials, Action<Stream> write)
			{
				while (true)
				{
					HttpWebRequest request = CreateRequest(new Uri(new Uri(credentials.Host), query), credentials);
					request.Method = method;
					try
					{
						if (write != null)
						{
							using (Stream body = request.GetRequestStream())
							{
								write(body);
							}
						}
						else if (method != "GET")
						{
							request.ContentLength = 0;
						}
						return (HttpWebResponse)request.GetResponse();
					}
					catch (WebException e)
					{
						if (e.Response == null)
						{
							throw new StoreOfflineException(credentials.Host, e);
						}
						if (!credentials.IsAuthorizationError(e))
						{
							throw new ApplicationPlatformException(ReadString(e.Response.GetResponseStream()));
						}
					}
				}
			}

			/// <summary>The node of the store's answer to a change of the path (folder, lock, unlock, delete).</summary>
			internal static ResourceNode Post(string action, string path, IAuthCredentials credentials)
			{
				ResourceNode[] nodes;
				using (HttpWebResponse response = Send("POST", action + "?path=" + Uri.EscapeDataString(path), credentials, null))
				{
					return ReadIndex(response.GetResponseStream(), out nodes);
				}
			}

			/// <summary>
			/// Sends the stream's content, whose hash is hash, as the store's file at path. While the
			/// cache keeps the content of the store's version (the record's), only a patch against it
			/// goes; a patch the store refuses is sent again whole.
			/// </summary>
			public static void WriteFileContent(string path, FileRecord record, Stream stream, string hash, IAuthCredentials credentials, bool online)
			{
				string query = "upload?path=" + Uri.EscapeDataString(path) + "&hash=" + hash;
				PatchBuffer basis = record == null ? null : LoadBuffer(path, record.Checksum, credentials, online);
				if (basis != null)
				{
					byte[] data = new BinaryReader(stream).ReadBytes((int)stream.Length);
					MemoryStream patch = new MemoryStream();
					WritePatch(data, basis, patch, BlockSize);
					try
					{
						Send("PUT", query + "&base=" + record.Checksum + "&block=" + BlockSize, credentials, patch.WriteTo).Close();
						return;
					}
					catch (ApplicationPlatformException e) when (!(e is StoreOfflineException))
					{
						stream.Position = 0;
					}
				}
				Send("PUT", query, credentials, stream.CopyTo).Close();
			}

			/// <summary>
			/// Writes the patch that makes data of the blocks of basis: each block of basis found at
			/// a place of data, first by the rolling hash of the window there, then by its digest,
			/// is copied; the bytes between are inserted.
			/// </summary>
			private static void WritePatch(byte[] data, PatchBuffer basis, Stream patch, int blockSize)
			{
				Dictionary<ulong, PatchBuffer.ChunkKey> blocks = new Dictionary<ulong, PatchBuffer.ChunkKey>();
				PatchBuffer.RollingHasher hasher = new PatchBuffer.RollingHasher();
				byte[] block = new byte[blockSize];
				for (int index = 0; basis.ReadInto(0, block, blockSize) == blockSize; index++)
				{
					hasher.Reset();
					hasher.Update(block, 0, blockSize);
					if (!blocks.ContainsKey(Weak(hasher)))
					{
						blocks.Add(Weak(hasher), new PatchBuffer.ChunkKey(index, (byte[])block.Clone(), 0, blockSize));
					}
				}
				int position = 0, literal = 0;
				hasher.Reset();
				hasher.Update(data, 0, Math.Min(blockSize, data.Length));
				while (position + blockSize <= data.Length)
				{
					PatchBuffer.ChunkKey found;
					if (blocks.TryGetValue(Weak(hasher), out found) && found.Equals(new PatchBuffer.ChunkKey(-1, data, position, blockSize)))
					{
						WriteInsert(patch, data, position, ref literal, blockSize);
						WriteCopyCommand(patch, found.Index, 0, blockSize);
						literal = position += blockSize;
						hasher.Reset();
						hasher.Update(data, position, Math.Min(blockSize, data.Length - position));
					}
					else
					{
						if (position + blockSize < data.Length)
						{
							hasher.UpdatePair(data[position], data[position + blockSize]);
						}
						position++;
					}
				}
				WriteInsert(patch, data, data.Length, ref literal, blockSize);
				patch.WriteByte(0);
			}

			/// <summary>Inserts the bytes of data from literal up to end, if any.</summary>
			private static void WriteInsert(Stream patch, byte[] data, int end, ref int literal, int blockSize)
			{
				if (end > literal)
				{
					WriteInsertCommand(patch, literal / blockSize, literal % blockSize, end - literal);
					WriteLiteral(patch, data, end - literal, ref literal);
				}
			}

			private static ulong Weak(PatchBuffer.RollingHasher hasher)
			{
				return (ulong)hasher.HashA << 32 | hasher.HashB;
			}

			/// <summary>
			/// Copies count bytes from source to target through a shared buffer and feeds the same
			/// bytes to md5, so the checksum comes from the data as it is written.
			/// </summary>
			private static void CopyBlock(Stream source, Stream target, int count, byte[] buffer, MD5CryptoServiceProvider md5)
			{
				while (count > 0)
				{
					int read = source.Read(buffer, 0, Math.Min(count, buffer.Length));
					if (read == 0)
					{
						throw new InvalidDataException("The data ends early.");
					}
					target.Write(buffer, 0, read);
					md5.TransformBlock(buffer, 0, read, null, 0);
					count -= read;
				}
			}

			/// <summary>
			/// Builds target from source blocks and literal data in patch; offsets and blockSize
			/// give where each source block starts, and length is the expected output size. An
			/// insert must land where its command says. Returns the hash of what was written.
			/// </summary>
			private static string ApplyPatch(Stream source, Stream patch, Stream target, long[] offsets, long length, int blockSize)
			{
				byte[] buffer = new byte[blockSize];
				BinaryReader reader = new BinaryReader(patch);
				long written = 0;
				using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
				{
					for (int kind = patch.ReadByte(); kind != 0; kind = patch.ReadByte())
					{
						int index = reader.ReadInt32(), offset = reader.ReadInt32(), count = reader.ReadInt32();
						if (kind == 1 && index < offsets.Length)
						{
							source.Position = offsets[index] + offset;
							CopyBlock(source, target, count, buffer, md5);
						}
						else if (kind == 2 && written == (long)index * blockSize + offset)
						{
							CopyBlock(patch, target, count, buffer, md5);
						}
						else
						{
							throw new InvalidDataException("The patch is damaged.");
						}
						written += count;
					}
					if (written != length)
					{
						throw new InvalidDataException("The patch gives " + written + " bytes, not " + length + ".");
					}
					md5.TransformFinalBlock(buffer, 0, 0);
					return ToHex(md5.Hash);
				}
			}

			/// <summary>
			/// Writes the store's version of the record to target by a patch against source, an
			/// older copy here: the signature of each block of source goes, the patch comes back.
			/// False when the patch does not give the record's content.
			/// </summary>
			private static bool TryDownload(string path, FileRecord record, Stream source, Stream target, IAuthCredentials credentials)
			{
				long[] offsets = new long[(source.Length + BlockSize - 1) / BlockSize];
				for (int i = 0; i < offsets.Length; i++)
				{
					offsets[i] = (long)i * BlockSize;
				}
				Action<Stream> signatures = delegate (Stream body)
				{
					byte[] block = new byte[BlockSize];
					for (int index = 0, count; (count = source.Read(block, 0, BlockSize)) > 0; index++)
					{
						WriteBlock(body, block, 0, count, index);
					}
				};
				using (HttpWebResponse response = Send("POST", "patch?path=" + Uri.EscapeDataString(path) + "&hash=" + record.Checksum + "&block=" + BlockSize, credentials, signatures))
				{
					try
					{
						return ApplyPatch(source, response.GetResponseStream(), target, offsets, record.Length, BlockSize) == record.Checksum;
					}
					catch (Exception e) when (e is InvalidDataException || e is EndOfStreamException)
					{
						return false;
					}
				}
			}

			/// <summary>The store's node of the path; the store must answer.</summary>
			public static ResourceNode Load(string path, string hash, IAuthCredentials credentials)
			{
				ResourceNode[] nodes;
				using (HttpWebResponse response = Send("GET", "index?depth=0&path=" + Uri.EscapeDataString(path), credentials, null))
				{
					return ReadIndex(response.GetResponseStream(), out nodes);
				}
			}

			/// <summary>The signature of a block: its index, size and MD5.</summary>
			private static void WriteBlock(Stream stream, byte[] buffer, int offset, int count, int index)
			{
				stream.Write(BitConverter.GetBytes(index), 0, 4);
				stream.Write(BitConverter.GetBytes(count), 0, 4);
				using (MD5 md5 = MD5.Create())
				{
					stream.Write(md5.ComputeHash(buffer, offset, count), 0, 16);
				}
			}

			/// <summary>Copy count bytes of the source from offset in its block index.</summary>
			private static void WriteCopyCommand(Stream stream, int index, int offset, int count)
			{
				WriteCommand(stream, 1, index, offset, count);
			}

			/// <summary>Insert the count bytes that follow, which land at offset in the target's block index.</summary>
			private static void WriteInsertCommand(Stream stream, int index, int offset, int count)
			{
				WriteCommand(stream, 2, index, offset, count);
			}

			private static void WriteCommand(Stream stream, byte kind, int index, int offset, int count)
			{
				stream.WriteByte(kind);
				stream.Write(BitConverter.GetBytes(index), 0, 4);
				stream.Write(BitConverter.GetBytes(offset), 0, 4);
				stream.Write(BitConverter.GetBytes(count), 0, 4);
			}

			/// <summary>Writes count bytes of the buffer from position, which moves past them.</summary>
			private static void WriteLiteral(Stream stream, byte[] buffer, int count, ref int position)
			{
				stream.Write(buffer, position, count);
				position += count;
			}

			/// <summary>Writes the store's version of the record to stream whole; its hash must be the record's.</summary>
			public static ResourceNode LoadFromStream(string path, FileRecord record, Stream stream, IAuthCredentials credentials)
			{
				using (HttpWebResponse response = Send("GET", "download?path=" + Uri.EscapeDataString(path) + "&hash=" + record.Checksum, credentials, null))
				using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
				{
					byte[] buffer = new byte[BlockSize];
					CopyBlock(response.GetResponseStream(), stream, (int)record.Length, buffer, md5);
					md5.TransformFinalBlock(buffer, 0, 0);
					if (ToHex(md5.Hash) != record.Checksum)
					{
						throw new ApplicationPlatformException(path + " came damaged from the web store.");
					}
				}
				return new ResourceNode { Path = path, Hash2 = record.Checksum, Record = record };
			}

			/// <summary>
			/// Writes the store's version of the record to stream: by a patch against the cache's
			/// copy of the path when it has one, else whole.
			/// </summary>
			public static ResourceNode LoadWithVerification(string path, FileRecord record, Stream stream, IAuthCredentials credentials, bool online)
			{
				string local = GetUrl(credentials.Host, path).LocalPath;
				if (File.Exists(local))
				{
					using (FileStream source = File.OpenRead(local))
					{
						if (TryDownload(path, record, source, stream, credentials))
						{
							return new ResourceNode { Path = path, Hash2 = record.Checksum, Record = record };
						}
					}
					stream.SetLength(0);
				}
				return LoadFromStream(path, record, stream, credentials);
			}

			/// <summary>The content of the hash that the cache keeps, to make a patch against; null when it keeps none.</summary>
			private static PatchBuffer LoadBuffer(string path, string hash, IAuthCredentials credentials, bool online)
			{
				string file = GetObjectPath(hash ?? "none");
				if (!File.Exists(file))
				{
					return null;
				}
				byte[] data = File.ReadAllBytes(file);
				return new PatchBuffer(data, 0, data.Length) { Length = data.Length };
			}

			public static ResourceNode FromArchive(string path, string name, string hash, Stream stream, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			public static ResourceNode FindOrAdd(string path, ref ResourceNode[] nodes, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			/// <summary>
			/// The nodes of the cache's copy at the local path and all below it, as the store's index
			/// gives them: path's own first, with the paths from it.
			/// </summary>
			public static ResourceNode[] EnumerateDirectory(string path)
			{
				IEnumerable<string> entries = Directory.Exists(path) ? Directory.GetFileSystemEntries(path, "*", SearchOption.AllDirectories) : new string[0];
				return new[] { path }.Concat(entries.OrderBy(entry => entry, StringComparer.Ordinal)).Select(delegate (string entry)
				{
					string relative = NormalizePath(entry.Substring(path.Length));
					ResourceNode node = new ResourceNode { Name = System.IO.Path.GetFileName(entry), Path = relative, Depth = relative.Count(c => c == '/') - (relative == "/" ? 1 : 0), IsDirectory = Directory.Exists(entry) };
					node.Created = node.IsDirectory ? Directory.GetCreationTime(entry) : File.GetCreationTime(entry);
					node.Modified = node.IsDirectory ? Directory.GetLastWriteTime(entry) : File.GetLastWriteTime(entry);
					if (!node.IsDirectory)
					{
						node.Hash2 = hasher.ComputeHash(entry);
						node.Record = new FileRecord { Name = node.Name, Path = relative, Created = node.Created, Length = new FileInfo(entry).Length, Checksum = node.Hash2 };
					}
					return node;
				}).ToArray();
			}

			/// <summary>The store's root and what it holds two levels down.</summary>
			internal static ResourceNode[] ListRoots(IAuthCredentials credentials, bool online)
			{
				ResourceNode[] nodes;
				return ScanTree("/", 2, out nodes, credentials, online);
			}

			/// <summary>
			/// The nodes of the store's tree from path down depth levels (all for null), path's own
			/// first; nodes gets the same. Offline, or when online is false, they come from the
			/// cache's copy, and a path it has no copy of fails.
			/// </summary>
			public static ResourceNode[] ScanTree(string path, int? depth, out ResourceNode[] nodes, IAuthCredentials credentials, bool online)
			{
				if (online)
				{
					try
					{
						using (HttpWebResponse response = Send("GET", "index?path=" + Uri.EscapeDataString(path) + (depth == null ? "" : "&depth=" + depth), credentials, null))
						{
							ReadIndex(response.GetResponseStream(), out nodes);
						}
						return nodes;
					}
					catch (StoreOfflineException)
					{
					}
				}
				string local = GetUrl(credentials.Host, path).LocalPath;
				if (!Directory.Exists(local) && !File.Exists(local))
				{
					throw new ApplicationPlatformException(path + " is not in the cache, and the web store " + credentials.Host + " cannot be reached.");
				}
				nodes = EnumerateDirectory(local).Where(node => depth == null || node.Depth <= depth).ToArray();
				foreach (ResourceNode node in nodes)
				{
					node.Path = CombinePaths(path, node.Path);
				}
				return nodes;
			}

			public static void Prune(string path, IAuthCredentials credentials, bool online)
			{
			}

			private static string GetIndexFileName()
			{
				return null;
			}

			public static ResourceNode OpenOrCreate(string path, string hash, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			public static ResourceNode LoadOrDownload(string path, string hash, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			public static ResourceNode LoadLocal(string path, string hash, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			/// <summary>Reads the store's index, an array of nodes; the first, the one asked for, is returned.</summary>
			private static ResourceNode ReadIndex(Stream stream, out ResourceNode[] nodes)
			{
				List<ResourceNode> list = new List<ResourceNode>();
				using (JsonTextReader reader = new JsonTextReader(new StreamReader(stream)))
				{
					for (ResourceNode node = new ResourceNode(); node.ReadJson(reader); node = new ResourceNode())
					{
						if (node.IsComplete())
						{
							list.Add(node);
						}
					}
				}
				nodes = list.ToArray();
				return list.FirstOrDefault();
			}

			public override string ToString()
			{
				return Path;
			}

			private static int CompareByName(ResourceNode x, ResourceNode y)
			{
				return 0;
			}

			private static int CompareByModified(ResourceNode x, ResourceNode y)
			{
				return 0;
			}
		}

		private class ResourceHandle : IResource, IResource2
		{
			private IAuthCredentials credentials;

			private FolderResource[] roots;

			/// <summary>
			/// Time of the last refresh of roots, used to decide whether Refresh has to reload
			/// them.
			/// </summary>
			private long lastRefresh;

			public ResourceHandle(IAuthCredentials credentials)
			{
				this.credentials = credentials;
			}

			private void Refresh()
			{
				long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
				if (roots != null && now - lastRefresh < 20000L)
				{
					return;
				}
				ResourceNode[] nodes = ResourceNode.ListRoots(credentials, true);
				roots = nodes.Where(node => node.IsDirectory && node.Depth == 1).Select(delegate (ResourceNode node)
				{
					FolderResource root = (FolderResource)Create(credentials, null, node);
					root.ApplyNodes(nodes, node, 1);
					return root;
				}).ToArray();
				lastRefresh = now;
			}

			public URI Url
			{
				get
				{
					return GetUrl(credentials.Host, "/");
				}
			}

			public bool Folder
			{
				get
				{
					return true;
				}
			}

			public bool Exists
			{
				get
				{
					return true;
				}
			}

			public string Hash
			{
				get
				{
					return null;
				}
			}

			public long Size
			{
				get
				{
					return 0L;
				}
			}

			public DateTime Modifed => default(DateTime);

			public IHashCalculator Hasher
			{
				get
				{
					return hasher;
				}
			}

			public bool CheckOnline()
			{
				return IsOnline(credentials);
			}

			public void ClearCache()
			{
				RemoveFolder(Url.LocalPath);
				roots = null;
			}

			public IResource CreateFolder(string name)
			{
				roots = null;
				return Create(credentials, null, ResourceNode.Post("folder", CombinePaths("/", name), credentials));
			}

			public void Delete()
			{
				ResourceNode.Post("delete", "/", credentials);
			}

			public void Download(string hash, string dst)
			{
				foreach (FolderResource root in List())
				{
					root.Download(hash, Path.Combine(dst, root.GetNode().Name));
				}
			}

			public IEnumerable<IResource> List()
			{
				Refresh();
				return roots;
			}

			public void LockWrite()
			{
				ResourceNode.Post("lock", "/", credentials);
			}

			/// <summary>The top folder of the path's first part, or what it holds further down.</summary>
			public IResource Open(string alias)
			{
				alias = NormalizePath(alias);
				if (alias == "/")
				{
					return this;
				}
				string name = alias.Split('/')[1];
				Refresh();
				FolderResource root = roots.FirstOrDefault(folder => string.Equals(folder.GetNode().Name, name, StringComparison.OrdinalIgnoreCase));
				if (root == null)
				{
					return new StaticResource(credentials, null, GetUrl(credentials.Host, alias), new ResourceNode { Name = Path.GetFileName(alias), Path = alias });
				}
				return root.Open(alias.Substring(name.Length + 1));
			}

			public void UnlockWrite()
			{
				ResourceNode.Post("unlock", "/", credentials);
			}

			public void Upload(string path)
			{
				foreach (string file in Directory.GetFiles(path))
				{
					((IResource2)Open(Path.GetFileName(file))).Upload(file);
				}
				foreach (string folder in Directory.GetDirectories(path))
				{
					((IResource2)(Open(Path.GetFileName(folder)) as FolderResource ?? CreateFolder(Path.GetFileName(folder)))).Upload(folder);
				}
			}
		}

		/// <summary>
		/// Common base for remote resources: each one holds the credentials, its parent folder, its
		/// URI and the ResourceNode it was built from. Node can be replaced through SetNode.
		/// </summary>
		public abstract class ResourceBase : IResource, IResource2, IResource3
		{
			protected FolderResource Parent;

			protected IAuthCredentials Context;

			protected URI Location;

			protected ResourceNode Node;

			public abstract bool Folder { get; }

			public abstract void ClearCache();

			public ResourceBase(IAuthCredentials context, FolderResource parent, URI location, ResourceNode node)
			{
				Context = context;
				Parent = parent;
				Location = location;
				Node = node;
			}

			public ResourceNode GetNode()
			{
				return Node;
			}

			public void SetNode(ResourceNode value)
			{
				Node = value;
			}

			public URI Url
			{
				get
				{
					return Location;
				}
			}

			/// <summary>Whether the store gave the node: one of a new name, or deleted, has no modification time.</summary>
			public virtual bool Exists
			{
				get
				{
					return Node.Modified != default(DateTime);
				}
			}

			public virtual string Hash
			{
				get
				{
					return Node.Hash2;
				}
			}

			public DateTime Modifed => Node.Modified;

			public long Size
			{
				get
				{
					return Node.Record == null ? 0L : Node.Record.Length;
				}
			}

			public virtual IHashCalculator Hasher
			{
				get
				{
					return hasher;
				}
			}

			public string Title
			{
				get
				{
					return Node.Caption ?? Node.Name;
				}
			}

			public void Explore()
			{
			}

			public virtual IEnumerable<IResource> List()
			{
				// The base type has no children, so it returns a new empty list rather than null;
				// callers can enumerate the result without checking it.
				return new List<IResource>();
			}

			public virtual void Download(string hash, string dst)
			{
			}

			public virtual void Upload(string path)
			{
			}

			/// <summary>Deletes it in the store and its copy in the cache.</summary>
			public virtual void Delete()
			{
				ResourceNode.Post("delete", Node.Path, Context);
				ClearCache();
				SetNode(new ResourceNode { Name = Node.Name, Path = Node.Path, IsDirectory = Node.IsDirectory });
				NotifyChanged();
			}

			/// <summary>The store refuses it while another user holds a lock on it, on a folder above or on one below.</summary>
			public virtual void LockWrite()
			{
				ResourceNode.Post("lock", Node.Path, Context);
			}

			public virtual void UnlockWrite()
			{
				ResourceNode.Post("unlock", Node.Path, Context);
			}

			/// <summary>The parent's list takes the resource as the store has it now.</summary>
			protected void NotifyChanged()
			{
				if (Parent != null)
				{
					Parent.RemoveChild(this);
					if (Exists)
					{
						Parent.AddChild(this);
					}
				}
			}

			public virtual IResource Open(string alias)
			{
				return null;
			}

			public IResource CreateFolder(string name)
			{
				ResourceBase folder = Create(Context, this as FolderResource, ResourceNode.Post("folder", CombinePaths(Node.Path, name), Context));
				folder.NotifyChanged();
				return folder;
			}

			public bool CheckOnline()
			{
				return IsOnline(Context);
			}

			public override string ToString()
			{
				return Title;
			}
		}

		/// <summary>A file of the store.</summary>
		public class StaticResource : ResourceBase
		{
			/// <summary>Whether its content was written to the cache since it was made or its cache cleared.</summary>
			private bool loaded;

			public StaticResource(IAuthCredentials context, FolderResource parent, URI location, ResourceNode node)
				: base(context, parent, location, node)
			{
			}

			/// <summary>Whether the store has a content of it.</summary>
			public override bool Exists
			{
				get
				{
					return Node.Hash2 != null;
				}
			}

			public override bool Folder
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// The content the cache keeps for the hash is written to dst, downloaded first when it
			/// keeps none: by a patch against the cache's older copy when there is one.
			/// </summary>
			public override void Download(string hash, string dst)
			{
				hash = hash ?? Hash;
				string cached = GetObjectPath(hash);
				bool current = File.Exists(dst) && hasher.ComputeHash(dst) == hash;
				if (!File.Exists(cached))
				{
					EnsureFolder(Path.GetDirectoryName(cached));
					if (current)
					{
						File.Copy(dst, cached, true);
					}
					else
					{
						FileRecord record = (Node.Records ?? new FileRecord[0]).FirstOrDefault(item => item.Checksum == hash) ?? Node.Record;
						using (FileStream stream = File.Create(cached + ".part"))
						{
							ResourceNode.LoadWithVerification(Node.Path, record, stream, Context, true);
						}
						File.Move(cached + ".part", cached);
					}
				}
				if (!current)
				{
					EnsureFolder(Path.GetDirectoryName(dst));
					File.Copy(cached, dst, true);
				}
				loaded = true;
			}

			/// <summary>The local file becomes the store's content unless it is that already; the cache keeps it as the base of the next patch.</summary>
			public override void Upload(string path)
			{
				string hash = hasher.ComputeHash(path);
				if (Exists && hash == Hash)
				{
					return;
				}
				using (FileStream stream = File.OpenRead(path))
				{
					ResourceNode.WriteFileContent(Node.Path, Exists ? Node.Record : null, stream, hash, Context, true);
				}
				EnsureFolder(Path.GetDirectoryName(GetObjectPath(hash)));
				File.Copy(path, GetObjectPath(hash), true);
				SetNode(ResourceNode.Load(Node.Path, hash, Context));
				NotifyChanged();
			}

			public override void ClearCache()
			{
				if (File.Exists(Location.LocalPath))
				{
					File.Delete(Location.LocalPath);
				}
				loaded = false;
			}
		}

		/// <summary>A folder of the store; it reads what it holds again after RefreshInterval.</summary>
		public class FolderResource : ResourceBase
		{
			/// <summary>
			/// Minimum time, in milliseconds, between two refreshes of a folder's children.
			/// </summary>
			private const long RefreshInterval = 20000L;

			private ResourceBase[] children;

			/// <summary>
			/// Counter for the children list, so a change to the list can be noticed.
			/// </summary>
			private int version;

			/// <summary>When the children were read, in milliseconds.</summary>
			private long loaded;

			public FolderResource(IAuthCredentials context, FolderResource parent, URI location, ResourceNode node)
				: base(context, parent, location, node)
			{
			}

			public override bool Folder
			{
				get
				{
					return true;
				}
			}

			public ResourceBase FindChild(string alias)
			{
				return List().Cast<ResourceBase>().FirstOrDefault(child => string.Equals(child.GetNode().Name, alias, StringComparison.OrdinalIgnoreCase));
			}

			/// <summary>
			/// Builds the child resources of folder from a map of nodes grouped by key; depth
			/// limits how far down it goes, and null means no limit.
			/// </summary>
			private static void BuildTree(FolderResource folder, Dictionary<string, List<ResourceNode>> map, int? depth)
			{
				List<ResourceNode> nodes;
				folder.children = (map.TryGetValue(folder.Node.Path, out nodes) ? nodes : new List<ResourceNode>()).Select(node => Create(folder.Context, folder, node)).ToArray();
				folder.loaded = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
				folder.version++;
				folder.Sort();
				if (depth == null || depth > 1)
				{
					foreach (FolderResource child in folder.children.OfType<FolderResource>())
					{
						BuildTree(child, map, depth - 1);
					}
				}
			}

			/// <summary>The folder takes dst, its node as the store gives it now, and its children from src, the nodes below it.</summary>
			internal void ApplyNodes(ResourceNode[] src, ResourceNode dst, int? depth)
			{
				SetNode(dst);
				BuildTree(this, src.Where(node => node != dst).GroupBy(node => node.Path.Substring(0, Math.Max(1, node.Path.LastIndexOf('/')))).ToDictionary(group => group.Key, group => group.ToList()), depth);
			}

			/// <summary>Folders first, then by name.</summary>
			public void Sort()
			{
				Array.Sort(children, (a, b) => a.Folder != b.Folder ? (a.Folder ? -1 : 1) : string.Compare(a.GetNode().Name, b.GetNode().Name, StringComparison.OrdinalIgnoreCase));
			}

			internal void AddChild(ResourceBase child)
			{
				if (children != null)
				{
					children = children.Concat(new[] { child }).ToArray();
					version++;
					Sort();
				}
			}

			internal void RemoveChild(ResourceBase child)
			{
				if (children != null)
				{
					children = children.Where(item => item.GetNode().Path != child.GetNode().Path).ToArray();
					version++;
				}
			}

			public override IEnumerable<IResource> List()
			{
				if (children == null || DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond - loaded > RefreshInterval)
				{
					ResourceNode[] nodes;
					ResourceNode node = ResourceNode.ScanTree(Node.Path, 1, out nodes, Context, true)[0];
					ApplyNodes(nodes, node, 1);
				}
				return children;
			}

			/// <summary>The child of the alias's first part, or what it holds further down; a file of a name the store has not yet does not exist.</summary>
			private static IResource OpenChild(FolderResource folder, string alias)
			{
				int slash = alias.IndexOf('/');
				ResourceBase child = folder.FindChild(slash < 0 ? alias : alias.Substring(0, slash));
				if (child == null)
				{
					string path = CombinePaths(folder.Node.Path, alias);
					return new StaticResource(folder.Context, folder, GetUrl(folder.Context.Host, path), new ResourceNode { Name = Path.GetFileName(path), Path = path });
				}
				if (slash < 0)
				{
					return child;
				}
				return child is FolderResource ? OpenChild((FolderResource)child, alias.Substring(slash + 1)) : null;
			}

			public override IResource Open(string alias)
			{
				alias = NormalizePath(alias).Substring(1);
				return alias.Length == 0 ? this : OpenChild(this, alias);
			}

			public override void ClearCache()
			{
				RemoveFolder(Location.LocalPath);
				children = null;
			}

			/// <summary>The folder's tree is read whole, then each file below it is written below dst.</summary>
			public override void Download(string hash, string dst)
			{
				ResourceNode[] nodes;
				ResourceNode node = ResourceNode.ScanTree(Node.Path, null, out nodes, Context, true)[0];
				ApplyNodes(nodes, node, null);
				DownloadTree(dst);
			}

			private void DownloadTree(string dst)
			{
				EnsureFolder(dst);
				foreach (ResourceBase child in List())
				{
					string path = Path.Combine(dst, child.GetNode().Name);
					if (child is FolderResource)
					{
						((FolderResource)child).DownloadTree(path);
					}
					else
					{
						child.Download(null, path);
					}
				}
			}

			/// <summary>Each file below the local folder that differs from the store's is sent; a folder the store has not is made.</summary>
			public override void Upload(string path)
			{
				foreach (string file in Directory.GetFiles(path))
				{
					((ResourceBase)Open(Path.GetFileName(file))).Upload(file);
				}
				foreach (string folder in Directory.GetDirectories(path))
				{
					((ResourceBase)(FindChild(Path.GetFileName(folder)) as FolderResource ?? CreateFolder(Path.GetFileName(folder)))).Upload(folder);
				}
			}
		}
	}
}
