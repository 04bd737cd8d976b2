using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Notes.Aggregate;
using Notes.Icon;
using Notes.Label;
using Notes.Polyline;
using Elvora.Cad.Foundation;
using Elvora.Cad.View;
using Elvora.ComponentModel;
using Elvora.FoundationClasses;
using Elvora.FoundationClasses.Diagnostics;
using Elvora.Robur.Notes;
using Elvora.Stg;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NoteHelpers;

namespace Elvora.Robur.Notes
{
	/// <summary>
	/// The notes of the active drawing, as the notes page's script reaches them: lists as JSON,
	/// notes and comments made, changed and deleted by their id (each change is kept in the
	/// drawing's notes file and drawn at once), the page's filter state. A call about a note or
	/// comment that is not there returns null.
	/// </summary>
	[ComVisible(true)]
	public class NotesService
	{
		public static NotesService Instance
		{
			get
			{
				return s_Instance;
			}
		}

		/// <summary>Raised with the id of a note selected in the drawing's view.</summary>
		public event Action<string> NoteSelected;

		/// <summary>
		/// The notes whose text or comments hold the filter text and that match the filter state,
		/// as a JSON array, sorted by a field (text, status, author, created, modified, view;
		/// a leading '-' sorts down; none keeps their order).
		/// </summary>
		public string GetNotes(string filter, string sort)
		{
			IEnumerable<Note> notes = m_Notes.Where(note => string.IsNullOrEmpty(filter) || TextContains(note, filter));
			foreach (KeyValuePair<string, object> field in m_Filter)
			{
				notes = notes.Where(note => string.Equals(Convert.ToString(Field(note, field.Key), CultureInfo.InvariantCulture), Convert.ToString(field.Value, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase));
			}
			if (!string.IsNullOrEmpty(sort))
			{
				string name = sort.TrimStart('-');
				notes = sort.StartsWith("-") ? notes.OrderByDescending(note => Field(note, name)) : notes.OrderBy(note => Field(note, name));
			}
			return Json(writer =>
			{
				writer.WriteStartArray();
				foreach (Note note in notes)
				{
					Serialize(writer, note);
				}
				writer.WriteEndArray();
			});
		}

		/// <summary>
		/// Pins a note to the active drawing at the anchor ("x,y[,z]"), drawn by a copy of the
		/// view (a label when none is given).
		/// </summary>
		public Note PostNotes(string anchor, string text, NoteView view)
		{
			Note note = new Note { Text = text, Anchor = Note.ParseVector(anchor), View = (view ?? new LabelNote()).Clone() };
			note.ViewLabel = NoteHelper.GetViewLabel(Elvora.Robur.Environment.Environment.App.ActiveDocument as CadView);
			ChangeNotes(notes => notes.Add(note));
			return note;
		}

		public string PutNotes(string noteId, string text)
		{
			return Change(noteId, note => note.Text = text);
		}

		/// <summary>
		/// The three PutNotes overloads differ only by parameter types; one passing text and one
		/// passing a view return different types.
		/// </summary>
		public Note PutNotes(string noteId, NoteView view)
		{
			Note note;
			if (!TryGetNote(noteId, out note))
			{
				return null;
			}
			Change(noteId, changed => changed.View = view.Clone());
			return note;
		}

		/// <summary>Sets a property of the note's view (such as a polyline's points).</summary>
		public string PutNotes(string noteId, string name, object value)
		{
			Note note;
			if (!TryGetNote(noteId, out note) || note.View == null || !note.View.GetDictionary().ContainsKey(name))
			{
				return null;
			}
			return Change(noteId, changed => changed.View.GetDictionary()[name] = value);
		}

		/// <summary>Takes the note off the drawing; returns its id.</summary>
		public string DeleteNotes(string noteId)
		{
			Note note;
			if (!TryGetNote(noteId, out note))
			{
				return null;
			}
			ChangeNotes(notes => notes.Remove(note));
			return noteId;
		}

		/// <summary>Gives the note a status, a value of NoteStatus; another value is refused.</summary>
		public string ChangeStatusNotes(string noteId, int status)
		{
			if (!Enum.IsDefined(typeof(NoteStatus), status))
			{
				return null;
			}
			return Change(noteId, note => note.Status = (NoteStatus)status);
		}

		/// <summary>Adds a comment of the user's to the note; returns the comment.</summary>
		public string PostComments(string noteId, string text)
		{
			Note note;
			if (!TryGetNote(noteId, out note))
			{
				return null;
			}
			Comment comment = new Comment { Text = text };
			ChangeNotes(notes => note.Comments.Add(comment));
			return Json(writer => Serialize(writer, comment));
		}

		public string PutComments(string noteId, string commentId, string text)
		{
			Note note;
			if (!TryGetNote(noteId, out note) || !note.Comments.Contains(commentId))
			{
				return null;
			}
			Comment comment = note.Comments[commentId];
			ChangeNotes(notes =>
			{
				comment.Text = text;
				comment.Modified = DateTime.UtcNow;
			});
			return Json(writer => Serialize(writer, comment));
		}

		/// <summary>Sets a field of the comment by its name; a comment has only its text to set.</summary>
		public string PutComments(string noteId, string commentId, string name, object value)
		{
			return name == "text" ? PutComments(noteId, commentId, Convert.ToString(value, CultureInfo.InvariantCulture)) : null;
		}

		/// <summary>Takes the comment off the note; returns its id.</summary>
		public string DeleteComments(string noteId, string commentId)
		{
			Note note;
			if (!TryGetNote(noteId, out note) || !note.Comments.Contains(commentId))
			{
				return null;
			}
			ChangeNotes(notes => note.Comments.Remove(commentId));
			return commentId;
		}

		/// <summary>What the notes can be filtered by: the statuses, and the authors and view kinds of the notes.</summary>
		public string GetNotesFilter()
		{
			return JsonConvert.SerializeObject(new Dictionary<string, IEnumerable<string>>
			{
				{ "status", Enum.GetNames(typeof(NoteStatus)) },
				{ "author", m_Notes.Select(note => note.Author).Distinct() },
				{ "view", m_Notes.Where(note => note.View != null).Select(note => note.View.Alias).Distinct() }
			});
		}

		/// <summary>The filter state as a JSON object: the field each filtered note's field equals.</summary>
		public string GetFilterState()
		{
			return JsonConvert.SerializeObject(m_Filter.ToDictionary(field => field.Key, field => field.Value));
		}

		/// <summary>Sets the filter state from a JSON object such as {"status":"Accept"}; empty clears it.</summary>
		public void SetFilterState(string filter)
		{
			m_Filter.Clear();
			if (string.IsNullOrEmpty(filter))
			{
				return;
			}
			foreach (JProperty field in JObject.Parse(filter).Properties())
			{
				m_Filter[field.Name] = field.Value.ToString();
			}
		}

		public bool TryGetNote(string id, out Note note)
		{
			note = id != null && m_Notes.Contains(id) ? m_Notes[id] : null;
			return note != null;
		}

		public IEnumerable<Note> GetNotesInternal()
		{
			return m_Notes;
		}

		/// <summary>Makes the notes of another drawing the service's; none leaves it with none.</summary>
		public void SwapNotes(NoteCollection notes)
		{
			m_Notes = notes ?? new NoteCollection();
		}

		/// <summary>Tells the note selected in the drawing's view to those that show the notes.</summary>
		public void OnNoteSelected(string id)
		{
			if (NoteSelected != null)
			{
				NoteSelected(id);
			}
		}

		/// <summary>Writes a line of the notes page to the program's log.</summary>
		public void Log(string line)
		{
			ApplicationLogger.Write(new TaskRecord(null, new TaskIdentity("Notes"), line, TaskState.Message, null, null));
		}

		public static string AuthorName(string author, string authorName)
		{
			return null;
		}

		/// <summary>The user who writes notes and comments here.</summary>
		public static string AuthorName()
		{
			return System.Environment.UserName;
		}

		/// <summary>
		/// Makes a change to the notes, keeps them in the drawing's notes file and draws the
		/// active view again.
		/// </summary>
		private void ChangeNotes(Action<NoteCollection> action)
		{
			action(m_Notes);
			m_Notes.Save();
			CadView view = Elvora.Robur.Environment.Environment.App.ActiveDocument as CadView;
			if (view != null)
			{
				view.Invalidate();
			}
		}

		/// <summary>Changes the note and marks it changed; returns it as JSON.</summary>
		private string Change(string noteId, Action<Note> change)
		{
			Note note;
			if (!TryGetNote(noteId, out note))
			{
				return null;
			}
			ChangeNotes(notes =>
			{
				change(note);
				note.Modified = DateTime.UtcNow;
			});
			return Json(writer => Serialize(writer, note));
		}

		/// <summary>A field of the note by the name the JSON gives it.</summary>
		private static IComparable Field(Note note, string name)
		{
			switch (name)
			{
				case "text": return note.Text;
				case "status": return note.Status;
				case "author": return note.Author;
				case "created": return note.Created;
				case "modified": return note.Modified;
				case "view": return note.View == null ? null : note.View.Alias;
				default: return null;
			}
		}

		private string Json(Action<JsonWriter> write)
		{
			StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
			using (JsonWriter writer = new JsonTextWriter(text))
			{
				write(writer);
			}
			return text.ToString();
		}

		private string DisplayName(Note note)
		{
			return null;
		}

		private string DisplayName(Comment comment)
		{
			return null;
		}

		private void Serialize(JsonWriter writer, Note note)
		{
			writer.WriteStartObject();
			Write(writer, "id", note.Id, "text", note.Text, "status", note.Status.ToString(), "author", note.Author, "created", note.Created, "modified", note.Modified,
				"viewLabel", note.ViewLabel, "anchor", Note.Format(note.Anchor), "direction", Note.Format(note.AlignDirection));
			if (note.View != null)
			{
				writer.WritePropertyName("view");
				Serialize(writer, note.View);
			}
			writer.WritePropertyName("comments");
			writer.WriteStartArray();
			foreach (Comment comment in note.Comments)
			{
				Serialize(writer, comment);
			}
			writer.WriteEndArray();
			writer.WriteEndObject();
		}

		/// <summary>The view's kind as "alias" and its properties.</summary>
		private void Serialize(JsonWriter writer, NoteView view)
		{
			writer.WriteStartObject();
			Write(writer, "alias", view.Alias);
			foreach (KeyValuePair<string, object> property in view.GetDictionary())
			{
				Write(writer, property.Key, property.Value);
			}
			writer.WriteEndObject();
		}

		private void Serialize(JsonWriter writer, Comment comment)
		{
			writer.WriteStartObject();
			Write(writer, "id", comment.Id, "text", comment.Text, "author", comment.Author, "created", comment.Created, "modified", comment.Modified);
			writer.WriteEndObject();
		}

		/// <summary>Writes names and values given in turn.</summary>
		private static void Write(JsonWriter writer, params object[] fields)
		{
			for (int i = 0; i < fields.Length; i += 2)
			{
				writer.WritePropertyName((string)fields[i]);
				writer.WriteValue(fields[i + 1]);
			}
		}

		/// <summary>Whether the note's text or one of its comments holds the text, in any case.</summary>
		private static bool TextContains(Note note, string filter)
		{
			return new[] { note.Text }.Concat(note.Comments.Select(comment => comment.Text)).Any(text => text != null && text.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);
		}

		/// <summary>
		/// Private, so the shared instance built by the static constructor is the only one.
		/// </summary>
		private NotesService()
		{
			m_Filter = new DynamicDictionary();
			m_Notes = new NoteCollection();
		}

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
namespace Converters
{
	internal class NoteEnumConverter : BaseEnumConverter
	{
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
		/// order, since all three share one type. The new notes are another copy's changes to the
		/// old ones, which the target started from: the notes added there are added, those deleted
		/// there are deleted, and a note changed there since takes those changes, its own when the
		/// target did not change it, and its comments' in any case.
		/// </summary>
		public static void MergeNotes(NoteCollection newNotes, NoteCollection oldNotes, NoteCollection notes)
		{
			foreach (Note old in oldNotes.Where(old => !newNotes.Contains(old.Id)))
			{
				notes.Remove(old.Id);
			}
			foreach (Note newNote in newNotes)
			{
				if (!oldNotes.Contains(newNote.Id))
				{
					if (!notes.Contains(newNote.Id))
					{
						notes.Add(CleanNote(newNote));
					}
					continue;
				}
				Note old = oldNotes[newNote.Id];
				if (!notes.Contains(newNote.Id))
				{
					continue;
				}
				Note note = notes[newNote.Id];
				CommentCollection deleted = new CommentCollection();
				CommentCollection changed = new CommentCollection();
				foreach (Comment comment in old.Comments.Where(comment => !newNote.Comments.Contains(comment.Id)))
				{
					deleted.Add(comment);
				}
				foreach (Comment comment in newNote.Comments.Where(comment => !old.Comments.Contains(comment.Id) || comment.Modified > old.Comments[comment.Id].Modified))
				{
					changed.Add(comment);
				}
				MergeComments(note.Comments, deleted, changed);
				if (newNote.Modified > old.Modified && note.Modified <= old.Modified)
				{
					Note theirs = CleanNote(newNote);
					theirs.Comments = note.Comments;
					notes[notes.IndexOf(note)] = theirs;
				}
			}
		}

		/// <summary>
		/// Takes changed, deleted and new comment sets; the order matters because all three share
		/// one type. The comments to change lose the deleted ones and take copies of the new ones,
		/// in place of those with the same id.
		/// </summary>
		public static void MergeComments(CommentCollection changed, CommentCollection deleted, CommentCollection newComments)
		{
			foreach (Comment comment in deleted)
			{
				changed.Remove(comment.Id);
			}
			foreach (Comment comment in newComments)
			{
				if (changed.Contains(comment.Id))
				{
					changed[changed.IndexOf(changed[comment.Id])] = CleanComment(comment);
				}
				else
				{
					changed.Add(CleanComment(comment));
				}
			}
		}

		/// <summary>A copy of the note that shares nothing with it.</summary>
		private static Note CleanNote(Note newNote)
		{
			StgNode node = new StgNode(null, "Note");
			newNote.SaveToStg(node);
			Note note = new Note();
			note.LoadFromStg(node);
			return note;
		}

		private static Comment CleanComment(Comment newComment)
		{
			return new Comment { Id = newComment.Id, Text = newComment.Text, Author = newComment.Author, Created = newComment.Created, Modified = newComment.Modified };
		}

		/// <summary>The label of a drawing's view: its drawing's name; none without a view.</summary>
		public static string GetViewLabel(CadView cadView)
		{
			return cadView == null ? null : cadView.Document.Name;
		}

		/// <summary>
		/// Marked obsolete; it advances the shared position index as it reads, so the index must
		/// point at the start of the points text. Points stand apart by spaces or ';'.
		/// </summary>
		[Obsolete]
		public static void ParsePoints(string text, ref int position, List<Vector3D> points)
		{
			while (position < text.Length)
			{
				if (" \t;".IndexOf(text[position]) >= 0)
				{
					position++;
					continue;
				}
				points.Add(ParseVector(text, ref position));
			}
		}

		/// <summary>Reads "x,y" or "x,y,z"; z is 0 when it is left out.</summary>
		[Obsolete]
		public static Vector3D ParseVector(string text, ref int position)
		{
			double x = ParseDouble(text, ref position);
			double y = ParseDouble(text, ref position);
			bool z = position < text.Length && text[position] == ',';
			return new Vector3D(x, y, z ? ParseDouble(text, ref position) : 0);
		}

		/// <summary>
		/// Marked obsolete; the position is passed by reference so successive reads continue where
		/// the last one stopped. Spaces and a comma before the number are skipped; a text that holds
		/// no number there throws FormatException.
		/// </summary>
		[Obsolete]
		public static double ParseDouble(string text, ref int position)
		{
			while (position < text.Length && " ,".IndexOf(text[position]) >= 0)
			{
				position++;
			}
			int start = position;
			while (position < text.Length && "0123456789+-.eE".IndexOf(text[position]) >= 0)
			{
				position++;
			}
			return double.Parse(text.Substring(start, position - start), NumberStyles.Float, CultureInfo.InvariantCulture);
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
		public NoteView()
		{
		}

		[Browsable(false)]
		public Note Note
		{
			get
			{
				return m_Note;
			}
			set
			{
				m_Note = value;
			}
		}

		[Browsable(false)]
		public abstract string Alias { get; }

		public abstract void Paint(CadPen pen);

		public abstract IEnumerable<IGrip> GetGrips(CadView cadView);

		/// <summary>A view of the same kind and properties, of no note yet.</summary>
		public NoteView Clone()
		{
			StgNode node = new StgNode(null, "View");
			SaveToStg(node);
			NoteView copy = (NoteView)Activator.CreateInstance(GetType());
			copy.LoadFromStg(node);
			return copy;
		}

		/// <summary>
		/// The public save and load methods pair with the protected virtual hooks, so subclasses
		/// add their own fields through the hooks. The node keeps the view's alias.
		/// </summary>
		public void SaveToStg(StgNode node)
		{
			node.SetAttributeString("alias", Alias);
			OnSaveToStg(node);
		}

		public void LoadFromStg(StgNode node)
		{
			OnLoadFromStg(node);
		}

		protected virtual void OnSaveToStg(StgNode node)
		{
		}

		protected virtual void OnLoadFromStg(StgNode node)
		{
		}

		/// <summary>The view's properties by name, defined by the kind of view on first use.</summary>
		public DynamicDictionary GetDictionary()
		{
			if (m_Dictionary == null)
			{
				DefineProperties();
			}
			return m_Dictionary;
		}

		private void DefineProperties()
		{
			m_Dictionary = new DynamicDictionary();
			OnDefineProperties();
		}

		protected virtual void OnDefineProperties()
		{
		}

		/// <summary>
		/// Looks up the view type registered under an alias in the table built by the static
		/// constructor.
		/// </summary>
		public static bool TryGetViewType(string alias, out Type value)
		{
			value = null;
			return alias != null && NoteAliases.TryGetValue(alias, out value);
		}

		/// <summary>The view written in the node, of the kind its alias names; null when that kind is not known.</summary>
		internal static NoteView FromStg(StgNode node)
		{
			Type type;
			if (!TryGetViewType(node.GetAttributeString("alias"), out type))
			{
				return null;
			}
			NoteView view = (NoteView)Activator.CreateInstance(type);
			view.LoadFromStg(node);
			return view;
		}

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
