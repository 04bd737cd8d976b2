// Stand-in for the protector runtime the program is built with (string hiding,
// opaque predicates, metadata handles, a field cache). It is not rebuilt: hkq answers false,
// hkr gives a stable token made from its number alone (never the hidden text), and the rest does
// nothing beyond what the callers need to run.
using System;
using System.Reflection;

namespace Startup2
{
    internal static class RuntimeBootstrap
    {
        public static bool hkq(int n)
        {
            return false;
        }

        public static string hkr(int n)
        {
            return new Guid(n, 0, 0, new byte[8]).ToString();
        }

        public static void hkx()
        {
        }
    }
}

namespace Bootstrap
{
    internal static class Startup2
    {
        public static void EnsureInitialized()
        {
        }
    }
}

namespace Handles
{
    internal static class MetadataHandles
    {
        /// <summary>Resolves a metadata token of this assembly's module.</summary>
        public static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return typeof(MetadataHandles).Module.ResolveType(token).TypeHandle;
        }
    }
}

/// <summary>
/// The protector's cache of constant field values: each field keeps its type's default.
/// </summary>
internal static class FieldCache
{
    public static Interop.Native.NativeApi.UintTriple fieldimpl3;
    public static Interop.Native.NativeApi.JjRecord fieldimpl4;
    public static Interop.Native.NativeApi.Blocks fieldimpl5;
    public static System.RuntimeMethodHandle fieldimpl6;
    public static System.Drawing.Color fieldimpl9;
}

/// <summary>Marks a type whose names the protector keeps as written.</summary>
[System.AttributeUsage(System.AttributeTargets.All)]
internal sealed class DoNotObfuscateAttribute : System.Attribute
{
}
