using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Authentication;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.FoundationClasses;
using Elvora.FoundationClasses.Json;

namespace WebFileSystem
{
	internal class WebFileScheme : IScheme, IDisposable
	{
		private static Dictionary<string, IAuthCredentials> credentials;

		private string connectionString;

		private static Dictionary<string, WebSocketSession> sessions;

		private static string cacheFolder;

		[MethodImpl(MethodImplOptions.NoInlining)]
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WebFileScheme(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public string Title
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public IHashCalculator Hasher
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Connect()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string CombinePaths(string first, string second)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IResource Open(string path, IResourceObserver observer)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string NormalizePath(string path)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLocalPath(string path)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EnsureFolder(string path)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RemoveFolder(string path)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetCacheFolder()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void DelayedInitialize()
		{
		}

		private class WebSocketSession
		{
			private ClientWebSocket socket;

			private Uri address;

			private bool closed;

			private IAuthCredentials auth;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public WebSocketSession(IAuthCredentials auth)
			{
				this.auth = auth;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private async Task ReceiveAsync()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void StartReceiving()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public async Task ConnectAsync()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SendMessage(string message, int timeout)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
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

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool ReadJson(JsonReader reader)
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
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

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool ReadJson(JsonReader reader)
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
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

			[MethodImpl(MethodImplOptions.NoInlining)]
			public PatchBuffer(byte[] data, int offset, int capacity)
			{
				this.data = data;
				Offset = offset;
				Capacity = capacity;
				readers = new Dictionary<object, int>();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public int ReadInto(int index, byte[] buffer, int lenght)
			{
				// Read positions are kept per (buffer, index) pair, so each index advances on its
				// own cursor through the same data; a new index always starts at position 0.
				object obj = new BufferPositionKey(this, index);
				if (!readers.TryGetValue(obj, out var value))
				{
					value = 0;
				}
				// The copy length is clamped three ways: to what remains of Capacity after this
				// reader's position, to the requested length, and to a 10000000-byte ceiling per
				// reader; Math.Max with 0 keeps it from going negative once the position passes
				// either limit. Example: Capacity 100, position 60, request 64 gives 40 bytes, and
				// the next call with the same key gives 0.
				int num = Math.Max(Math.Min(Math.Min(Capacity - value, lenght), 10000000 - value), 0);
				// Bytes are copied from Offset plus this reader's position; data must hold at
				// least Offset + Capacity bytes for the copy to stay in bounds.
				Array.Copy(data, Offset + value, buffer, 0, num);
				// The cursor moves forward by the bytes actually copied, so repeated calls with
				// one index read the data in order and never return the same bytes twice.
				readers[obj] = value + num;
				return num;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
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

				[MethodImpl(MethodImplOptions.NoInlining)]
				public BufferPositionKey(PatchBuffer buffer, int position)
				{
					Buffer = buffer;
					Position = position;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override int GetHashCode()
				{
					// The hash combines the buffer's own hash with the position; Equals below
					// compares Buffer by reference, so two keys match only for the same
					// PatchBuffer instance and the same position.
					return Buffer.GetHashCode() * 23 + Position;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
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

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override string ToString()
				{
					return $"{Position}";
				}
			}

			/// <summary>
			/// Key for one block of data: Index is the block number, and Offset and Size2 select
			/// its range inside Data.
			/// </summary>
			internal class ChunkKey
			{
				public byte[] Data;

				public int Index;

				public int Offset;

				public int Size2;

				private byte[] digest;

				[MethodImpl(MethodImplOptions.NoInlining)]
				public ChunkKey(int index, byte[] data, int offset, int size)
				{
					Index = index;
					Data = data;
					Offset = offset;
					Size2 = size;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override int GetHashCode()
				{
					return 0;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override bool Equals(object obj)
				{
					return true;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public override string ToString()
				{
					return null;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public byte[] GetDigest()
				{
					return null;
				}
			}

			/// <summary>
			/// Rolling checksum of a sliding window: HashA and HashB are running sums, and
			/// UpdatePair drops one byte and adds the next so the window can move one byte at a
			/// time without rehashing the whole block.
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

				[MethodImpl(MethodImplOptions.NoInlining)]
				public RollingHasher()
				{
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public void Reset()
				{
					Length = 0L;
					// Reset puts the two running sums at fixed non-zero seeds, so an empty input
					// still has a defined hash pair; Update and UpdatePair build on this state, so
					// Reset must come before the first block.
					HashA = 273u;
					HashB = 223u;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public void Update(byte[] data, int start, int length)
				{
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public void UpdatePair(byte removed, byte added)
				{
				}

				/// <summary>
				/// Maps a byte value to its weight: a set of values have fixed entries, and every
				/// other value is read from table[b]. table has 32 entries, so b must be a value
				/// that either matches a case above or is below 32, otherwise the lookup throws
				/// IndexOutOfRangeException.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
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
						_ => table[b], 
					};
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				static RollingHasher()
				{
					// Lookup falls back to this table, so its length limits which byte values can
					// reach the default branch.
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

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool IsComplete()
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool ReadJson(JsonReader reader)
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static string ReadString(Stream stream)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static HttpWebRequest CreateRequest(Uri uri, IAuthCredentials credentials)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void WriteFileContent(string path, FileRecord record, Stream stream, string hash, IAuthCredentials credentials, bool online)
			{
			}

			/// <summary>
			/// Copies count bytes from source to target through a shared buffer and feeds the same
			/// bytes to md5, so the checksum comes from the data as it is written.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void CopyBlock(Stream source, Stream target, int count, byte[] buffer, MD5CryptoServiceProvider md5)
			{
			}

			/// <summary>
			/// Builds target from source blocks and literal data in patch; offsets and blockSize
			/// give where each source block starts, and length is the expected output size.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static string ApplyPatch(Stream source, Stream patch, Stream target, long[] offsets, long length, int blockSize)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static bool TryDownload(string path, FileRecord record, Stream source, Stream target, IAuthCredentials credentials)
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ResourceNode Load(string path, string hash, IAuthCredentials credentials)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void WriteBlock(Stream stream, byte[] buffer, int offset, int count, int index)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void WriteCopyCommand(Stream stream, int index, int offset, int count)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void WriteInsertCommand(Stream stream, int index, int offset, int count)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void WriteLiteral(Stream stream, byte[] buffer, int count, ref int position)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ResourceNode LoadFromStream(string path, FileRecord record, Stream stream, IAuthCredentials credentials)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ResourceNode LoadWithVerification(string path, FileRecord record, Stream stream, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static PatchBuffer LoadBuffer(string path, string hash, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ResourceNode FromArchive(string path, string name, string hash, Stream stream, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ResourceNode FindOrAdd(string path, ref ResourceNode[] nodes, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ResourceNode[] EnumerateDirectory(string path)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static ResourceNode[] ListRoots(IAuthCredentials credentials, bool online)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ResourceNode[] ScanTree(string path, int? depth, out ResourceNode[] nodes, IAuthCredentials credentials, bool online)
			{
				nodes = null;
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void Prune(string path, IAuthCredentials credentials, bool online)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static string GetIndexFileName()
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ResourceNode OpenOrCreate(string path, string hash, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ResourceNode LoadOrDownload(string path, string hash, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static ResourceNode LoadLocal(string path, string hash, IAuthCredentials credentials, bool online)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static ResourceNode ReadIndex(Stream stream, out ResourceNode[] nodes)
			{
				nodes = null;
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static int CompareByName(ResourceNode x, ResourceNode y)
			{
				return 0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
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

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ResourceHandle(IAuthCredentials credentials)
			{
				this.credentials = credentials;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void Refresh()
			{
			}

			public URI Url
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public bool Folder
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
			}

			public bool Exists
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
			}

			public string Hash
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public long Size
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return 0L;
				}
			}

			public DateTime Modifed => default(DateTime);

			public IHashCalculator Hasher
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool CheckOnline()
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void ClearCache()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IResource CreateFolder(string name)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Delete()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Download(string hash, string dst)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IEnumerable<IResource> List()
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void LockWrite()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IResource Open(string alias)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void UnlockWrite()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Upload(string path)
			{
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

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ResourceBase(IAuthCredentials context, FolderResource parent, URI location, ResourceNode node)
			{
				Context = context;
				Parent = parent;
				Location = location;
				Node = node;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ResourceNode GetNode()
			{
				return Node;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetNode(ResourceNode value)
			{
				Node = value;
			}

			public URI Url
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return Location;
				}
			}

			public virtual bool Exists
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
			}

			public virtual string Hash
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public DateTime Modifed => default(DateTime);

			public long Size
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return 0L;
				}
			}

			public virtual IHashCalculator Hasher
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public string Title
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Explore()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual IEnumerable<IResource> List()
			{
				// The base type has no children, so it returns a new empty list rather than null;
				// callers can enumerate the result without checking it.
				return new List<IResource>();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void Download(string hash, string dst)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void Upload(string path)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void Delete()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void LockWrite()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void UnlockWrite()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected void NotifyChanged()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual IResource Open(string alias)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public IResource CreateFolder(string name)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool CheckOnline()
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				return Title;
			}
		}

		public partial class StaticResource : ResourceBase
		{
			private bool loaded;

			public override bool Exists
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
			}

			public override bool Folder
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void Download(string hash, string dst)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void Upload(string path)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void ClearCache()
			{
			}
		}

		public partial class FolderResource : ResourceBase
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

			public override bool Folder
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public ResourceBase FindChild(string alias)
			{
				return null;
			}

			/// <summary>
			/// Builds the child resources of folder from a map of nodes grouped by key; depth
			/// limits how far down it goes, and null means no limit.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void BuildTree(FolderResource folder, Dictionary<string, List<ResourceNode>> map, int? depth)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void ApplyNodes(ResourceNode[] src, ResourceNode dst, int? depth)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Sort()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void AddChild(ResourceBase child)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private void RemoveChild(ResourceBase child)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override IEnumerable<IResource> List()
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static IResource OpenChild(FolderResource folder, string alias)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override IResource Open(string alias)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void ClearCache()
			{
			}
		}
	}
}
