/*
 * TypedInvoker<T> fixes a DynamicInvoker's signature from the type argument T. Its static
 * constructor runs once for each closed T. It checks that T derives from a type resolved through a
 * metadata handle, then looks up a method on T by name. It caches that method's return type and
 * parameter types, together with T's name, in static fields. Because of this cache, the instance
 * constructor needs only an entry name, a calling convention and a character set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.Native
{
	internal partial class NativeApi
	{
		public class TypedInvoker<T> : NativeApi.DynamicInvoker
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			static TypedInvoker()
			{
				// When hkq(252) is true, the static constructor returns before doing anything
				// else, and returnType, parameterTypes and typeName stay null.
				if (Startup2.RuntimeBootstrap.hkq(252))
				{
					return;
				}
				// Startup2.EnsureInitialized runs before any of the hkr lookups and type checks
				// below.
				Bootstrap.Startup2.EnsureInitialized();
				Type typeFromHandle = typeof(T);
				// Throwing here, inside a static constructor, reaches callers as a
				// TypeInitializationException. TypedInvoker<T> for that T then stays unusable for
				// the rest of the application domain.
				if (!typeFromHandle.IsSubclassOf(Type.GetTypeFromHandle(Handles.MetadataHandles.GetTypeHandle(16777496))))
				{
					throw new ArgumentException(Startup2.RuntimeBootstrap.hkr(17454));
				}
				// If T declares overloads of that name, GetMethod throws AmbiguousMatchException.
				// If no method is found, the next line fails on null.
				MethodInfo method = typeFromHandle.GetMethod(Startup2.RuntimeBootstrap.hkr(17522));
				NativeApi.TypedInvoker<T>.returnType = method.ReturnType;
				// Parameter types are collected in declaration order, so parameterTypes lines up
				// position by position with the arguments passed to Call.
				List<Type> list = new List<Type>();
				foreach (ParameterInfo parameterInfo in method.GetParameters())
				{
					list.Add(parameterInfo.ParameterType);
				}
				NativeApi.TypedInvoker<T>.parameterTypes = list.ToArray();
				// Type.Name has no namespace, and a generic type keeps its arity suffix, as in
				// "Func`2".
				NativeApi.TypedInvoker<T>.typeName = typeFromHandle.Name;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public TypedInvoker(string entryName, CallingConvention callingConvention, CharSet charSet)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public T GetDefault()
			{
				return default(T);
			}

			/// <summary>
			/// Static fields in a generic class are separate for each closed T, so each T keeps its
			/// own cached signature.
			/// </summary>
			private static readonly Type returnType;

			private static readonly Type[] parameterTypes;

			private static readonly string typeName;

			private readonly Delegate target;
		}
	}
}
