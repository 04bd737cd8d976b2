/*
 * Blittable structures with fixed, packed layouts that can be passed to native code as raw memory.
 * Each one uses sequential layout with Pack = 1, so its fields sit end to end with no padding. The
 * nested chunk and digest types declare a single byte but set an explicit Size. That Size reserves
 * the full width of each block, and the named byte marks where the block starts. The constructors
 * chain to this() so that every field begins at zero.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.Native
{
	internal partial class NativeApi
	{
		/// <summary>
		/// With no padding, Head sits at offset 0, Body at 64, Middle at 128, Footer at 256 and
		/// Trailer at 384, for 416 bytes in all.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct Blocks
		{
			/// <summary>
			/// Size = 64 reserves 64 bytes even though only the first one is named. The remaining
			/// bytes can be reached only through a pointer taken from FixedElementField.
			/// </summary>
			[StructLayout(LayoutKind.Sequential, Size = 64)]
			public struct Chunk64A
			{
				public byte FixedElementField;
			}

			[StructLayout(LayoutKind.Sequential, Size = 64)]
			public struct Chunk64B
			{
				public byte FixedElementField;
			}

			[StructLayout(LayoutKind.Sequential, Size = 128)]
			public struct Chunk128A
			{
				public byte FixedElementField;
			}

			[StructLayout(LayoutKind.Sequential, Size = 128)]
			public struct Chunk128B
			{
				public byte FixedElementField;
			}

			[StructLayout(LayoutKind.Sequential, Size = 32)]
			public struct Chunk32
			{
				public byte FixedElementField;
			}

			public Blocks.Chunk64A Head;

			public Blocks.Chunk64B Body;

			public Blocks.Chunk128A Middle;

			public Blocks.Chunk128B Footer;

			public Blocks.Chunk32 Trailer;
		}

		/// <summary>
		/// First sits at offset 0, Second at 4 and Third at 8, for 12 bytes in all.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct UintTriple
		{
			/// <summary>
			/// Chaining to this() zeroes all three fields before the body runs. Any field that this
			/// overload's body does not assign therefore stays 0.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public UintTriple(uint first) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public UintTriple(uint first, uint second) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public UintTriple(uint first, uint second, uint third) : this()
			{
			}

			public uint First;

			public uint Second;

			public uint Third;
		}

		/// <summary>
		/// Hash takes bytes 0 to 15 and Nonce takes bytes 16 to 23, for 24 bytes in all.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct DigestBlocks
		{
			[StructLayout(LayoutKind.Sequential, Size = 16)]
			public struct Digest16
			{
				public byte FixedElementField;
			}

			[StructLayout(LayoutKind.Sequential, Size = 8)]
			public struct Digest8
			{
				public byte FixedElementField;
			}

			public DigestBlocks.Digest16 Hash;

			public DigestBlocks.Digest8 Nonce;
		}

		/// <summary>
		/// Start sits at offset 0 and Size at offset 4, for 8 bytes in all. The constructor chains
		/// to this() for the same zeroing.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct Window
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Window(uint start, uint size) : this()
			{
			}

			public uint Start;

			public uint Size;
		}
	}
}
