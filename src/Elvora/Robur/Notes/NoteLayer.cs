using System;
using System.Runtime.CompilerServices;
using Elvora.Cad.Foundation;
using Elvora.Cad.View;

namespace Elvora.Robur.Notes
{
	public class NoteLayer : CadViewLayer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NoteLayer()
		{
		}

		public override Guid LayerGuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(Guid);
			}
		}

		public override string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public override SelectionSet SelectionSet
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override bool OnGetLimits(out BoundingBox2D limits)
		{
			// Reports a default, empty box and still returns true, so callers treat the limits as
			// valid rather than absent.
			limits = default(BoundingBox2D);
			return true;
		}

		public override bool Visible
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The getter returns true on every call, and the setter keeps nothing, so hiding
				// the layer has no effect on this property.
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnGetSnapObjects(ObjectSnapEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPaint(CadPen pen)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnHilightObject(CadPen pen, object obj)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnDynamicDraw(CadPen pen, Vector3D location)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override string OnGetAuxiliaryText(Vector3D location)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static NoteLayer()
		{
		}

		/// <summary>
		/// Identifies the notes layer to the view; it is built once when the type loads, so every
		/// instance reports the same value.
		/// </summary>
		public static readonly Guid Guid = new Guid(Startup2.RuntimeBootstrap.hkr(110568));
	}
}
