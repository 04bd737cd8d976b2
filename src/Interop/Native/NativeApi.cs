/*
 * NativeCalls groups static entry points into a native library, plus two nested classes: Session
 * for per-session operations and Container for named records. Its static constructor runs
 * Startup2.EnsureInitialized, sets libraryName and then calls Initialize. That order lets
 * Initialize read libraryName. Thirty-eight static DynamicInvoker slots are shared by every
 * caller. Each public operation returns a JjRecord and assigns every out parameter null or zero
 * before it returns. A caller therefore always sees a defined value and should check for
 * JjRecord.Ok before using any out result, as Session.ajp does.
 */
using System;
using System.Runtime.CompilerServices;

namespace Interop.Native
{
	internal partial class NativeApi
	{
		/// <summary>
		/// Being sealed with only a private constructor, this class can be neither subclassed nor
		/// instantiated from outside, so it is used only through its static members.
		/// </summary>
		public sealed class NativeCalls
		{
			private static string libraryName;

			/// <summary>
			/// The invoker slots are private statics, so every caller in the application domain
			/// shares the same thirty-eight references.
			/// </summary>
			private static DynamicInvoker invoker1;

			private static DynamicInvoker invoker2;

			private static DynamicInvoker invoker3;

			private static DynamicInvoker invoker4;

			private static DynamicInvoker invoker5;

			private static DynamicInvoker invoker6;

			private static DynamicInvoker invoker7;

			private static DynamicInvoker invoker8;

			private static DynamicInvoker invoker9;

			private static DynamicInvoker invoker10;

			private static DynamicInvoker invoker11;

			private static DynamicInvoker invoker12;

			private static DynamicInvoker invoker13;

			private static DynamicInvoker invoker14;

			private static DynamicInvoker invoker15;

			private static DynamicInvoker invoker16;

			private static DynamicInvoker invoker17;

			private static DynamicInvoker invoker18;

			private static DynamicInvoker invoker19;

			private static DynamicInvoker invoker20;

			private static DynamicInvoker invoker21;

			private static DynamicInvoker invoker22;

			private static DynamicInvoker invoker23;

			private static DynamicInvoker invoker24;

			private static DynamicInvoker invoker25;

			private static DynamicInvoker invoker26;

			private static DynamicInvoker invoker27;

			private static DynamicInvoker invoker28;

			private static DynamicInvoker invoker29;

			private static DynamicInvoker invoker30;

			private static DynamicInvoker invoker31;

			private static DynamicInvoker invoker32;

			private static DynamicInvoker invoker33;

			private static DynamicInvoker invoker34;

			private static DynamicInvoker invoker35;

			private static DynamicInvoker invoker36;

			private static DynamicInvoker invoker37;

			private static DynamicInvoker invoker38;

			[MethodImpl(MethodImplOptions.NoInlining)]
			static NativeCalls()
			{
				// The order matters: initialization comes first, then libraryName, then
				// Initialize, which runs after libraryName is assigned.
				Bootstrap.Startup2.EnsureInitialized();
				libraryName = "";
				Initialize();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private NativeCalls()
			{
			}

			/// <summary>
			/// Taking a byte* requires unsafe code, so this method and PtrToString can be called
			/// only from an unsafe context.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static unsafe int StringLength(byte* text)
			{
				return 0;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static unsafe string PtrToString(byte* text)
			{
				return null;
			}

			/// <summary>
			/// UintTriple is a struct, so the caller receives its own copy of FieldCache.fieldimpl3
			/// and changing it leaves the cached value untouched.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			private static UintTriple ToTriple(VersionInfo version)
			{
				return FieldCache.fieldimpl3;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static string GetLastMessage()
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void Trace(string message)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void Configure(string section, string key, string value)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void Initialize()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static JjRecord GetVersion(out uint major, out uint minor, out uint build)
			{
				// All three outputs are set to zero before the result is read, so a refused call
				// still leaves them at 0.
				major = 0;
				minor = 0;
				build = 0;
				// Every operation in this class, Session and Container returns the shared
				// FieldCache.fieldimpl4. Callers compare it with JjRecord.Ok.
				return FieldCache.fieldimpl4;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static JjRecord Transform(JjRecord record, js options, out string result)
			{
				result = null;
				return FieldCache.fieldimpl4;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static JjRecord OpenSession(string name, VersionInfo version, out string info)
			{
				info = null;
				return FieldCache.fieldimpl4;
			}

			/// <summary>
			/// Unlike the out parameters elsewhere, output is an ordinary array parameter, so the
			/// caller supplies the array.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static JjRecord Encrypt(byte[] data, byte[] key, byte[] output)
			{
				return FieldCache.fieldimpl4;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static JjRecord CreateHandle(uint id)
			{
				return FieldCache.fieldimpl4;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static JjRecord ReadBlock(VersionInfo version, uint offset, uint length)
			{
				return FieldCache.fieldimpl4;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static JjRecord Hash(byte[] data)
			{
				return FieldCache.fieldimpl4;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			private static void Release(IntPtr handle)
			{
			}

			/// <summary>
			/// The count is passed apart from spans, and flags is a ushort, so it holds 16 bits.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static JjRecord ExecuteCommand(string command, ByteSpan[] spans, uint count, ushort flags, string argument, out byte[] output)
			{
				output = null;
				return FieldCache.fieldimpl4;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static JjRecord ReadData(uint id, out byte[] data)
			{
				data = null;
				return FieldCache.fieldimpl4;
			}

			/// <summary>
			/// Here the out parameter comes first, ahead of scope, unlike the other methods in this
			/// class.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static JjRecord Authenticate(out string token, string scope)
			{
				token = null;
				return FieldCache.fieldimpl4;
			}

			/// <summary>
			/// A Session keeps a handle and a session id, and its methods report each outcome as a
			/// JjRecord.
			/// </summary>
			public class Session
			{
				private uint handle;

				private uint sessionId;

				[MethodImpl(MethodImplOptions.NoInlining)]
				public Session(uint id)
				{
				}

				/// <summary>
				/// Opens the library's licence session, or gives null when the library refuses one.
				/// </summary>
				public static Session ajp()
				{
					// id is only read after the library answers Ok, so its value after any other
					// answer does not matter.
					uint id;
					// Anything other than Ok gives null, whether Refused or an undeclared value
					// such as (JjRecord)5, so callers must check for null. This calls
					// NativeProtection.ProtectionLibrary.OpenSession, not NativeCalls.OpenSession.
					return NativeProtection.ProtectionLibrary.OpenSession(out id) == JjRecord.Ok ? new Session(id) : null;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord Connect(VersionInfo version, string scope)
				{
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord Disconnect()
				{
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord Send(byte[] data)
				{
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord Receive(out string response)
				{
					response = null;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord EncryptBlock(byte[] data, jo mode, KeyPair keys)
				{
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord DecryptBlock(byte[] data, jo mode, KeyPair keys)
				{
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord Sign(byte[] data, out byte[] signature)
				{
					signature = null;
					return FieldCache.fieldimpl4;
				}

				/// <summary>
				/// GetPosition, GetLength and ReadAt report through a long, and each one zeroes its
				/// output before returning.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord GetPosition(out long position)
				{
					position = 0;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord GetLength(out long length)
				{
					length = 0;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord GetFlags(out uint flags)
				{
					flags = 0;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord GetStatus(out uint status)
				{
					status = 0;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord ReadAt(uint index, out long value)
				{
					value = 0;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord WriteBlock(uint index, uint offset, uint length, byte[] data)
				{
					return FieldCache.fieldimpl4;
				}

				/// <summary>
				/// WriteRange takes the same arguments as WriteBlock, plus a jr value placed
				/// between offset and length.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord WriteRange(uint index, uint offset, jr range, uint length, byte[] data)
				{
					return FieldCache.fieldimpl4;
				}
			}

			/// <summary>
			/// A Container is built from a name and an int capacity. It keeps a name, a byte array
			/// and a uint id, and works on records by name or by id.
			/// </summary>
			public class Container
			{
				private string name;

				private byte[] data;

				private uint id;

				[MethodImpl(MethodImplOptions.NoInlining)]
				public Container(string name, int capacity)
				{
				}

				/// <summary>
				/// Blocks is returned by value, so each call copies all 416 bytes of it from
				/// FieldCache.fieldimpl5.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private Blocks ToBlocks(ConnectionInfo connection)
				{
					return FieldCache.fieldimpl5;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord FindRecord(string recordName)
				{
					return FieldCache.fieldimpl4;
				}

				/// <summary>
				/// recordId is zeroed first, so a refused search reports id 0.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord SearchRecord(string recordName, ConnectionInfo connection, out uint recordId)
				{
					recordId = 0;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord DeleteRecord(uint recordId)
				{
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord UpdateRecord(uint recordId)
				{
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord ReadRecord(uint recordId)
				{
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord CloseRecord(uint recordId)
				{
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord ReadAll(out byte[] content)
				{
					content = null;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord ReadChunk(uint index, out byte[] content)
				{
					content = null;
					return FieldCache.fieldimpl4;
				}

				/// <summary>
				/// Seal takes a record name, connection settings and content, and its counterpart
				/// Unseal takes only content. Both zero their output before returning.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord Seal(string recordName, ConnectionInfo connection, byte[] content, out byte[] sealedData)
				{
					sealedData = null;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord Unseal(byte[] content, out byte[] result)
				{
					result = null;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord ReadSegment(uint index, out byte[] content)
				{
					content = null;
					return FieldCache.fieldimpl4;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord WriteAll(byte[] content)
				{
					return FieldCache.fieldimpl4;
				}

				/// <summary>
				/// The salt is a string while the content and result are byte arrays, and result is
				/// set to null before the outcome is returned.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public JjRecord Derive(byte[] content, string salt, out byte[] result)
				{
					result = null;
					return FieldCache.fieldimpl4;
				}
			}
		}
	}
}
