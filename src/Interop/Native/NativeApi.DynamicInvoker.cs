/*
 * DynamicInvoker holds the pieces needed to describe one native entry point and call it by
 * reflection: a library name, an entry name, return and parameter types, calling conventions and
 * marshalling flags. Its constructor overloads take these settings, and Call takes the arguments
 * as an object array. The builder fields form a chain from assembly to module to type to method.
 * Each of them is readonly, so it can be set only while an instance is being constructed.
 * TypedInvoker<T> derives from this class and supplies the signature from T.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.Native
{
	internal partial class NativeApi
	{
		/// <summary>
		/// Deriving from MarshalByRefObject means a caller in another application domain gets a
		/// proxy to the instance rather than a copy of it.
		/// </summary>
		public class DynamicInvoker : MarshalByRefObject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public DynamicInvoker()
			{
			}

			/// <summary>
			/// The widest overload also takes MethodAttributes and CallingConventions for the
			/// managed side, separate from the native CallingConvention. The five booleans mirror
			/// the platform-invoke settings of the same names.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public DynamicInvoker(string library, string entryName, MethodAttributes attributes, CallingConventions callingConventions, Type returnType, Type[] parameterTypes, CallingConvention nativeCallingConvention, CharSet charSet, bool bestFitMapping, bool throwOnUnmappableChar, bool setLastError, bool preserveSig, bool exactSpelling)
			{
			}

			/// <summary>
			/// The shortest overload gives only the native calling convention and character set,
			/// with no marshalling flags.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public DynamicInvoker(string library, string entryName, Type returnType, Type[] parameterTypes, CallingConvention nativeCallingConvention, CharSet charSet)
			{
			}

			/// <summary>
			/// This overload takes the marshalling flags but not the managed MethodAttributes or
			/// CallingConventions.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public DynamicInvoker(string library, string entryName, Type returnType, Type[] parameterTypes, CallingConvention nativeCallingConvention, CharSet charSet, bool bestFitMapping, bool throwOnUnmappableChar, bool setLastError, bool preserveSig, bool exactSpelling)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public ParameterInfo[] GetParameters()
			{
				return null;
			}

			/// <summary>
			/// Arguments arrive as a params array, so callers may list them inline or pass an
			/// object[] they built themselves.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public object Call(params object[] args)
			{
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public string GetDisplayName()
			{
				return null;
			}

			/// <summary>
			/// Reads the shared FieldCache.fieldimpl6 rather than any field of this instance.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected RuntimeMethodHandle GetMethodHandle()
			{
				return FieldCache.fieldimpl6;
			}

			/// <summary>
			/// The assembly, module and type builders nest in that order, and EmittedMethod belongs
			/// to the type builder.
			/// </summary>
			private readonly System.Reflection.Emit.AssemblyBuilder assemblyBuilder;

			private readonly System.Reflection.Emit.ModuleBuilder moduleBuilder;

			private readonly System.Reflection.Emit.TypeBuilder typeBuilder;

			private readonly Type declaringType;

			/// <summary>
			/// Unlike the readonly builder fields, EntryName is a public field that any holder of
			/// the instance can reassign.
			/// </summary>
			public string EntryName;

			protected readonly System.Reflection.Emit.MethodBuilder EmittedMethod;
		}
	}
}
