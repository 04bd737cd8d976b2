using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Elvora.Cad.Foundation;
using Elvora.Cad.View;

namespace Elvora.Robur.Notes
{
	/// <summary>
	/// The layer of a drawing's view that draws the drawing's notes, hit-tests and selects them
	/// and shows the selected note's point and align-direction grips.
	/// </summary>
	public class NoteLayer : CadViewLayer
	{
		private NoteCollection notes;

		private NoteSelectionSet selectionSet;

		private bool visible = true;

		public NoteLayer()
		{
		}

		/// <summary>The notes of the view's drawing, read from the file beside it on first use.</summary>
		public NoteCollection Notes
		{
			get { return notes ?? (notes = NoteCollection.Load(View.Document.FileName + ".notes")); }
		}

		public override Guid LayerGuid
		{
			get
			{
				return Guid;
			}
		}

		public override string Name
		{
			get
			{
				return Properties.Resources.sNoteLayer;
			}
		}

		public override SelectionSet SelectionSet
		{
			get
			{
				return selectionSet ?? (selectionSet = new NoteSelectionSet(this));
			}
		}

		/// <summary>The box of the notes' points; false when there are no notes.</summary>
		protected override bool OnGetLimits(out BoundingBox2D limits)
		{
			List<Vector3D> points = Notes.SelectMany(GetPoints).ToList();
			limits = default(BoundingBox2D);
			if (points.Count == 0)
			{
				return false;
			}
			limits = new BoundingBox2D(points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X), points.Max(p => p.Y));
			return true;
		}

		public override bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}

		protected override void OnGetSnapObjects(ObjectSnapEventArgs e)
		{
		}

		/// <summary>Each note as a small circle at its anchor and as its view draws it.</summary>
		protected override void OnPaint(CadPen pen)
		{
			pen.Color = Color.Orange;
			foreach (Note note in Notes)
			{
				Paint(pen, note);
			}
		}

		/// <summary>Draws the note of the id again with the view's highlight pen.</summary>
		protected override void OnHilightObject(CadPen pen, object obj)
		{
			foreach (Note note in Notes.Where(note => note.Id.Equals(obj)))
			{
				Paint(pen, note);
			}
		}

		private static void Paint(CadPen pen, Note note)
		{
			pen.DrawCircle(note.Anchor, 3);
			if (note.View != null)
			{
				note.View.Paint(pen);
			}
		}

		/// <summary>The anchor of the note and the points of its view's grips.</summary>
		private IEnumerable<Vector3D> GetPoints(Note note)
		{
			return new[] { note.Anchor }.Concat(note.View == null ? Enumerable.Empty<Vector3D>() : note.View.GetGrips(View).Select(grip => grip.Location));
		}

		protected override void OnDynamicDraw(CadPen pen, Vector3D location)
		{
		}

		protected override string OnGetAuxiliaryText(Vector3D location)
		{
			return null;
		}

		static NoteLayer()
		{
		}

		/// <summary>
		/// Identifies the notes layer to the view; it is built once when the type loads, so every
		/// instance reports the same value.
		/// </summary>
		public static readonly Guid Guid = new Guid(Startup2.RuntimeBootstrap.hkr(110568));

		/// <summary>
		/// The selected notes of the layer, by their id: the view finds notes near a point
		/// through it, selects them and asks for the grips of the selected note by their kind.
		/// A note selected is told to the notes service.
		/// </summary>
		class NoteSelectionSet : SelectionSet
		{
			private readonly NoteLayer layer;

			private readonly List<string> selected = new List<string>();

			public NoteSelectionSet(NoteLayer layer)
			{
				this.layer = layer;
			}

			private CadView View
			{
				get { return layer.View; }
			}

			/// <summary>The notes with the id (null: any), only the selected ones unless all.</summary>
			private IEnumerable<Note> GetList(object id, bool all)
			{
				return layer.Notes.Where(note => (id == null || note.Id.Equals(id)) && (all || selected.Contains(note.Id)));
			}

			#region Other Methods

			public override int Count
			{
				get { return GetList(null, false).Count(); }
			}

			public override void Clear() { selected.Clear(); }

			public override void Erase() { }

			public override IEnumerator GetEnumerator()
			{
				return new StringListEnumerator(GetList(null, false).Select(note => note.Id).ToList());
			}

			/// <summary>The ids of the nearest notes that match, with their distance from the point.</summary>
			public override IEnumerable<KeyValuePair<double, object>> GetObjectsAtPoint(Vector3D point, Predicate<object> match, int count)
			{
				return GetList(null, true).Where(note => match == null || match(note.Id))
					.Select(note => new KeyValuePair<double, object>(layer.GetPoints(note).Min(p => Math.Sqrt((p.X - point.X) * (p.X - point.X) + (p.Y - point.Y) * (p.Y - point.Y))), note.Id))
					.OrderBy(hit => hit.Key).Take(count).ToList();
			}

			public override void GetObjectsByFrame(Elvora.Cad.View.Hints.FrameSelectType type, RectangleD frame, Predicate<object> match, Action<object> action)
			{
			}

			public override void GetObjectsByPolygon(Elvora.Cad.View.Hints.FrameSelectType type, List<Vector2D> pointsList, Predicate<object> match, Action<object> action)
			{
			}

			public override IEnumerable GetSelectable()
			{
				return GetList(null, true).Select(note => note.Id).ToList();
			}

			public override bool IsEnable(object item)
			{
				return true;
			}

			public override bool IsOwned(object item)
			{
				return GetList(item, true).Any();
			}

			public override bool IsSelected(object item)
			{
				return GetList(item, false).Any();
			}

			public override void Select(object item, bool select)
			{
				if (!select)
				{
					selected.Remove(item as string);
				}
				else if (IsOwned(item) && !IsSelected(item))
				{
					selected.Add((string)item);
					NotesService.Instance.OnNoteSelected((string)item);
				}
			}

			/// <summary>
			/// Returns the grips of the first Note from GetList while the current layer is enabled.
			/// Only "POINT" and "ALIGN DIRECTION" keys are recognised; anything else gives null.
			/// </summary>
			public override IEnumerable<IGrip> GetObjectGrips(object item)
			{
				foreach (Note note in GetList(null, false))
				{
					if (!View.Window.CurrentLayer.IsEnabled)
						continue;

					if (item is string)
					{
						if ((string)item == "POINT")
						{
							return note.PointGrips;
						}

						if ((string)item == "ALIGN DIRECTION")
						{
							return note.AlignDirectionGrips;
						}
					}
				}

				return null;
			}

			/// <summary>
			/// Enumerator over a string list. It starts before the first item; a null list yields
			/// nothing, and Current is null when out of range.
			/// </summary>
			internal class StringListEnumerator : IEnumerator
			{
				private IList<string> m_list;
				private int m_index;

				#region Properties

				public object Current
				{
					get
					{
						if (m_list != null && m_index >= 0 && m_index < m_list.Count)
							return m_list[m_index];
						return null;
					}
				}

				#endregion

				#region Other Methods

				public bool MoveNext()
				{
					m_index++;
					return m_list != null && m_index < m_list.Count;
				}

				public void Reset()
				{
					m_index = -1;
				}

				#endregion

				#region Constructors

				public StringListEnumerator(IList<string> list)
				{
					this.m_list = list;

					m_index = -1;
				}
				#endregion

			}
			#endregion
		}
	}
}
