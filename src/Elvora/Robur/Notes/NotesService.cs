using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Notes.Aggregate;
using Notes.Icon;
using Notes.Label;
using Notes.Polyline;
using Elvora.Cad.Foundation;
using Elvora.Cad.View;
using Elvora.ComponentModel;
using Elvora.FoundationClasses;
using Elvora.FoundationClasses.Json;
using Elvora.Robur.Notes;
using Elvora.Stg;

namespace Elvora.Robur.Notes
{
	[ComVisible(true)]
	public class NotesService
	{
		public static NotesService Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetNotes(string filter, string sort)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Note PostNotes(string anchor, string text, NoteView view)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string PutNotes(string noteId, string text)
		{
			return null;
		}

		/// <summary>
		/// The three PutNotes overloads differ only by parameter types; one passing text and one
		/// passing a view return different types.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Note PutNotes(string noteId, NoteView view)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string PutNotes(string noteId, string name, object value)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DeleteNotes(string noteId)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ChangeStatusNotes(string noteId, int status)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string PostComments(string noteId, string text)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string PutComments(string noteId, string commentId, string text)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string PutComments(string noteId, string commentId, string name, object value)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string DeleteComments(string noteId, string commentId)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetNotesFilter()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetFilterState()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetFilterState(string filter)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetNote(string id, out Note note)
		{
			// The out value is cleared before returning, so callers must check it even when the
			// method reports success.
			note = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<Note> GetNotesInternal()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SwapNotes(NoteCollection notes)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnNoteSelected(string id)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Log(string line)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string AuthorName(string author, string authorName)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string AuthorName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Notes_CollectionChanged(Action<NoteCollection> action)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string DisplayName(Note a)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string DisplayName(Comment a)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Serialize(JsonWriter a, Note b)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Serialize(JsonWriter a, NoteView b)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Serialize(JsonWriter a, Comment b)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool TextContainsFunc(Note a, string b)
		{
			return true;
		}

		/// <summary>
		/// Private, so the shared instance built by the static constructor is the only one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private NotesService()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static NotesService()
		{
			// Created eagerly in the static constructor, so the instance exists before any member
			// of the service is first used.
			s_Instance = new NotesService();
		}

		private static NotesService s_Instance;

		private DynamicDictionary m_Filter;

		private NoteCollection m_Notes;
	}
}
namespace Converters2
{
	internal class NoteEnumConverter : BaseEnumConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NoteEnumConverter()
		{
		}
	}
}
namespace NoteHelpers
{
	internal static class NoteHelper
	{
		/// <summary>
		/// Takes three collections: new notes, old notes and the target set; callers must keep that
		/// order, since all three share one type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void MergeNotes(NoteCollection newNotes, NoteCollection oldNotes, NoteCollection notes)
		{
		}

		/// <summary>
		/// Takes changed, deleted and new comment sets; the order matters because all three share
		/// one type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void MergeComments(CommentCollection changed, CommentCollection deleted, CommentCollection newComments)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Note CleanNote(Note newNote)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Comment CleanComment(Comment newComment)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetViewLabel(CadView cadView)
		{
			return null;
		}

		/// <summary>
		/// Marked obsolete; it advances the shared position index as it reads, so the index must
		/// point at the start of the points text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public static void ParsePoints(string text, ref int position, List<Vector3D> points)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public static Vector3D ParseVector(string text, ref int position)
		{
			return default(Vector3D);
		}

		/// <summary>
		/// Marked obsolete; the position is passed by reference so successive reads continue where
		/// the last one stopped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		public static double ParseDouble(string text, ref int position)
		{
			return 0;
		}
	}
}
namespace Elvora.Robur.Notes
{
	/// <summary>
	/// Base for note views that can be saved to and loaded from storage and cloned; subclasses
	/// supply the alias, painting and grips.
	/// </summary>
	public abstract class NoteView : IStgSerializable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NoteView()
		{
		}

		[Browsable(false)]
		public Note Note
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[Browsable(false)]
		public abstract string Alias { get; }

		public abstract void Paint(CadPen pen);

		public abstract IEnumerable<IGrip> GetGrips(CadView cadView);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NoteView Clone()
		{
			return null;
		}

		/// <summary>
		/// The public save and load methods pair with the protected virtual hooks, so subclasses
		/// add their own fields through the hooks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveToStg(StgNode node)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadFromStg(StgNode node)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnSaveToStg(StgNode node)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnLoadFromStg(StgNode node)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DynamicDictionary GetDictionary()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DefineProperties()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnDefineProperties()
		{
		}

		/// <summary>
		/// Looks up the view type registered under an alias in the table built by the static
		/// constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TryGetViewType(string alias, out Type value)
		{
			value = null;
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static NoteView()
		{
			// Maps each view alias to its concrete type; the keys come from each type's static
			// member, so two types exposing the same text would make this initializer throw and
			// the type fail to load.
			NoteAliases = new Dictionary<string, Type>
			{
				{
					LabelNote.Label,
					typeof(LabelNote)
				},
				{
					IconNote.Title,
					typeof(IconNote)
				},
				{
					PolylineNote.Caption,
					typeof(PolylineNote)
				},
				{
					AggregateNote.Caption,
					typeof(AggregateNote)
				}
			};
		}

		protected DynamicDictionary m_Dictionary;

		private static Dictionary<string, Type> NoteAliases;

		private Note m_Note;
	}
}
