/*
 * Plain data carriers used by NativeCalls and its nested classes: a version, connection settings,
 * a key pair and an offset-and-length span. The file also declares the JjRecord outcome and three
 * memberless enums that appear as option parameters.
 */
using System.Runtime.CompilerServices;

namespace Interop.Native
{
	internal partial class NativeApi
	{
		/// <summary>
		/// The three constructor overloads accept one, two or three version components.
		/// NativeCalls.ToTriple turns an instance into a UintTriple.
		/// </summary>
		public class VersionInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public VersionInfo(uint major)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public VersionInfo(uint major, uint minor)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public VersionInfo(uint major, uint minor, uint build)
			{
			}

			public uint Major;

			public uint Minor;

			public uint Build;
		}

		/// <summary>
		/// Container.ToBlocks takes an instance of this class and yields the fixed-size Blocks
		/// structure.
		/// </summary>
		public class ConnectionInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ConnectionInfo(string server, string database, string userName, string password, string options)
			{
			}

			public string Server;

			public string Database;

			public string UserName;

			public string Password;

			public string Options;
		}

		/// <summary>
		/// KeyPair has no constructor, so both arrays stay null until a caller assigns them. It is
		/// passed to Session.EncryptBlock and Session.DecryptBlock.
		/// </summary>
		public class KeyPair
		{
			public byte[] PublicKey;

			public byte[] PrivateKey;
		}

		/// <summary>
		/// NativeCalls.ExecuteCommand takes an array of these along with a separate count.
		/// </summary>
		public class ByteSpan
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ByteSpan(uint offset, uint length)
			{
			}

			public uint Offset;

			public uint Length;
		}

		/// <summary>
		/// Outcome of a call into the native library. The default is a refusal, so a call that
		/// answers nothing grants nothing.
		/// </summary>
		public enum JjRecord
		{
			Refused,
			Ok
		}

		/// <summary>
		/// js, jo and jr declare no members, so their only named value is 0 and any other value
		/// needs a cast. js is taken by Transform, jo by EncryptBlock and DecryptBlock, and jr by
		/// WriteRange.
		/// </summary>
		public enum js
		{
		}

		public enum jo
		{
		}

		public enum jr
		{
		}
	}
}
