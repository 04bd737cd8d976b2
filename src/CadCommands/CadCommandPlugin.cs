/*
 * Sets up a plugin that registers its serialization key, hooks type resolution and publishes three
 * singletons as shell keywords, then exposes methods tagged with cmd, each bound to a command
 * name. The commands read and fill the object clipboard, run edit operations on the current
 * selection, return current editing option values, and resolve a name or id through a resource
 * dictionary to a tooltip, flags, an icon path or an execution. Shared state lives in singletons
 * such as SelectHelper, ObjectsClipboard and ElvoraOptions, and in the active shell's document and
 * window. Ten of the edit commands return early when nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Elvora.ApplicationEnvironment;
using Elvora.ApplicationEnvironment.UI;
using Elvora.ApplicationEnvironment.UI.Ribbon;
using Elvora.ApplicationPlatform.Plugins;
using Elvora.ApplicationPlatform.Workbench;
using Elvora.FoundationClasses;
using Elvora.FoundationClasses.Collections;


using Elvora.ComponentModel;
using Elvora.ComponentModel.Drawings.Interface;
using Elvora.ComponentModel.Viewing;
using Elvora.Stg;
using Elvora.Cad.View;
using Elvora.Cad.Runtime.Drawings.Top;
using Elvora.Dwg;
using Elvora.Dwg.Smt;
using Elvora.Widget.UI;

using Elvora.UI.Dock;

namespace CadCommands
{
	class CadCommandPlugin : PluginInitializator
	{
		/// <summary>
		/// Returns the same key that Initialize registers as a known company, so both always agree.
		/// </summary>
		public override string SerializationKey
		{
			get
			{
				return SerializeableClass.Instance.SerializationKey;
			}
		}

		/// <summary>
		/// Registration runs first, then the TypeResolve handler is attached before LogPlugin is
		/// called. The keywords are added with IDictionary.Add, which throws if a key is already
		/// present, so running this twice against the same shell fails on the first keyword.
		/// </summary>
		public override void Initialize(PluginFactory factory)
		{
			factory.Companies.AddKnownCompany(SerializeableClass.Instance.SerializationKey);

			SerializeableClass.Instance.TypeResolve += OnSerializeableType;
			SerializeableClass.Instance.LogPlugin();

			{
				// All three keys start with "$", which is the prefix listkwrds filters out, so
				// they stay hidden from that listing.
				IDictionary<string, object> kwrds = Application.Environment.ActiveShell.Keywords;
				kwrds.Add("$EventLog", ElvoraEventLog.Instance);
				kwrds.Add("$ObjectInspector", ObjectInspector.Instance);
				kwrds.Add("$CommandLineView", CommandLineView.Instance);
			}
		}

		[cmd("cclipboard")]
		object @cclipboard()
		{
			// Returns the clipboard singleton itself rather than its contents.
			return ObjectsClipboard.Instance;
		}

		[cmd("ctransform")]
		object @ctransform()
		{
			return Clipboard.Transform;
		}

		[cmd("cpaste")]
		object @cpaste(object[] args)
		{
			// Needs at least two arguments, weight then step, both ints; fewer or others return 0
			// without touching the clipboard.
			if (args == null || args.Length < 2 || !(args[0] is int) || !(args[1] is int))
				return 0;

			int weight = (int)args[0];
			int step = (int)args[1];

			// The value from Paste becomes the command result unchanged.
			return ObjectsClipboard.Instance.Paste(weight, step);
		}

		[cmd("cbtext")]
		object @cbtext()
		{
			// Returns only the entity count, not the entities.
			return ObjectsClipboard.Instance.Entities.Count;
		}

		/// <summary>
		/// Wraps a Type so the lists in ssintf and ccursor can be sorted by a shortened name.
		/// Equals and GetHashCode use only the wrapped type, so two keys for the same type compare
		/// equal.
		/// </summary>
		class TypeKey
		{
			Type type;

			public TypeKey(Type target)
			{
				type = target;
			}

			public override string ToString()
			{
				// Drops the first two characters of the type name; a shorter name gives nothing.
				return type.Name.Substring(Math.Min(2, type.Name.Length));
			}

			public override bool Equals(object obj)
			{
				return ((TypeKey)obj).type == type;
			}

			public override int GetHashCode()
			{
				return type.GetHashCode();
			}

			public Type GetTargetType()
			{
				return type;
			}
		}

		/// <summary>
		/// Gathers every interface type from the create-services type list, sorts them by TypeKey
		/// text and takes the 1-based index in args[0]. For example, IAlpha and IBeta become "lpha"
		/// and "eta", which sort as "eta", "lpha", so an index of 1 picks IBeta. The chosen type
		/// seeds a modal TypeListView, and the command returns the type picked in that dialog.
		/// </summary>
		[cmd("ssintf")]
		object @ssintf(object[] args)
		{
			if (args == null)
				return null;

			List<TypeKey> interfaces = new List<TypeKey>();

			foreach (Type i in Application.Services.CreateServices.GetAssert(Application.Services.CreateServices.Types))
				if (i.IsInterface)
					interfaces.Add(new TypeKey(i));
			// string.Compare is culture-sensitive, so the order, and with it the meaning of each
			// index, can depend on the current culture.
			interfaces.Sort((x, y) => { return string.Compare(x.ToString(), y.ToString()); });

			Type t = interfaces[(int)args[0] - 1].GetTargetType();

			TypeListView dlg = TypeListView.Create(new object[] { t });
			dlg.ShowDialog(Application.Environment.ActiveWindow);
			return dlg.SelectedType;
		}

		[cmd("ccopy")]
		object @ccopy()
		{
			// Copies only the selection elements that are IEntity into a fresh collection, inserts
			// it into the clipboard with 0f, then reports the clipboard's entity count after the
			// insert.
			EntityCollection entities = new EntityCollection();

			foreach (object p in Application.Environment.ActiveShell.ActiveDocument.MainWorkingGroup.Selection.GetOnlyMyElements(typeof(IEntity)))
				entities.Add(p);

			ObjectsClipboard.Instance.Insert(entities, 0f);

			return ObjectsClipboard.Instance.Entities.Count;
		}

		/// <summary>
		/// Copy must run before Delete, because deleting first would leave nothing selected to
		/// copy.
		/// </summary>
		[cmd("cutclip")]
		void cutclip()
		{
			if (SelectHelper.Instance.SelectedObjects.Length > 0)
			{
				StgCommands.Copy();
				StgCommands.Delete();
			}
		}

		/// <summary>
		/// Behaves exactly like cutclip.
		/// </summary>
		[cmd("cutbase")]
		void @cutbase()
		{
			if (SelectHelper.Instance.SelectedObjects.Length > 0)
			{
				StgCommands.Copy();
				StgCommands.Delete();
			}
		}

		[cmd("copyclip")]
		void @copyclip()
		{
			if (SelectHelper.Instance.SelectedObjects.Length > 0)
				StgCommands.Copy();
		}

		/// <summary>
		/// Behaves exactly like copyclip.
		/// </summary>
		[cmd("copybase")]
		void @copybase()
		{
			if (SelectHelper.Instance.SelectedObjects.Length > 0)
				StgCommands.Copy();
		}

		/// <summary>
		/// With no selection this does a plain paste; with a selection it switches to the special
		/// paste.
		/// </summary>
		[cmd("pasteclip")]
		void @pasteclip()
		{
			if (SelectHelper.Instance.SelectedObjects.Length == 0)
				StgCommands.Paste();
			else
				StgCommands.PasteSpecial();
		}

		/// <summary>
		/// Matches pasteclip, except that an empty selection uses PasteHere instead of Paste.
		/// </summary>
		[cmd("pasteorig")]
		void @pasteorig()
		{
			if (SelectHelper.Instance.SelectedObjects.Length == 0)
				StgCommands.PasteHere();
			else
				StgCommands.PasteSpecial();
		}

		/// <summary>
		/// Wraps GroupMove in a transaction named "MOVE". When GroupMove returns false, Cancel is
		/// set before the using block disposes the transaction.
		/// </summary>
		[cmd("move")]
		void @move()
		{
			if (SelectHelper.Instance.SelectedObjects.Length == 0)
				return;

			using (Transaction ts = Application.Environment.ActiveShell.ActiveDocument.CreateTransaction("MOVE"))
			{
				if (!StgCommands.GroupMove())
					ts.Cancel = true;
			}
		}

		/// <summary>
		/// Same pattern as move, with GroupCopy and a transaction named "COPY".
		/// </summary>
		[cmd("copy")]
		void @copy()
		{
			if (SelectHelper.Instance.SelectedObjects.Length == 0)
				return;

			using (Transaction ts = Application.Environment.ActiveShell.ActiveDocument.CreateTransaction("COPY"))
			{
				if (!StgCommands.GroupCopy())
					ts.Cancel = true;
			}
		}

		/// <summary>
		/// Runs the "arx.scale" document command on a new SelectionSet built from the main working
		/// group's selection, passing the view's pointer as an array. The active view must be a
		/// CadView, or the cast throws. Unlike move, this never sets Cancel.
		/// </summary>
		[cmd("scale")]
		void @scale()
		{
			if (SelectHelper.Instance.SelectedObjects.Length == 0)
				return;

			ActiveDocument doc = Application.Environment.ActiveShell.ActiveDocument;

			using (Transaction ts = Application.Environment.ActiveShell.ActiveDocument.CreateTransaction("SCALE"))
			{
				CadView cadview = (CadView)Application.Environment.ActiveWindow.ActiveView;
				doc.ExecuteCommand("arx.scale", new SelectionSet(doc.MainWorkingGroup.Selection), cadview.Pointer.ToArray());
			}
		}

		[cmd("rotate")]
		void @rotate()
		{
			if (SelectHelper.Instance.SelectedObjects.Length == 0)
				return;

			ActiveDocument doc = Application.Environment.ActiveShell.ActiveDocument;

			using (Transaction ts = Application.Environment.ActiveShell.ActiveDocument.CreateTransaction("ROTATE"))
			{
				CadView cadview = (CadView)Application.Environment.ActiveWindow.ActiveView;
				// Rotation is carried out by the "arx.spin" command, with the same arguments that
				// scale uses.
				doc.ExecuteCommand("arx.spin", new SelectionSet(doc.MainWorkingGroup.Selection), cadview.Pointer.ToArray());
			}
		}

		[cmd("mirror")]
		void @mirror()
		{
			if (SelectHelper.Instance.SelectedObjects.Length == 0)
				return;

			ActiveDocument doc = Application.Environment.ActiveShell.ActiveDocument;

			using (Transaction ts = Application.Environment.ActiveShell.ActiveDocument.CreateTransaction("MIRROR"))
			{
				CadView cadview = (CadView)Application.Environment.ActiveWindow.ActiveView;
				// Same pattern as scale, with "arx.mirror".
				doc.ExecuteCommand("arx.mirror", new SelectionSet(doc.MainWorkingGroup.Selection), cadview.Pointer.ToArray());
			}
		}

		[cmd("align")]
		void @align()
		{
			if (SelectHelper.Instance.SelectedObjects.Length == 0)
				return;

			ActiveDocument doc = Application.Environment.ActiveShell.ActiveDocument;

			using (Transaction ts = Application.Environment.ActiveShell.ActiveDocument.CreateTransaction("ALIGN"))
			{
				CadView cadview = (CadView)Application.Environment.ActiveWindow.ActiveView;
				// Same pattern as scale, with "arx.align".
				doc.ExecuteCommand("arx.align", new SelectionSet(doc.MainWorkingGroup.Selection), cadview.Pointer.ToArray());
			}
		}

		/// <summary>
		/// This getter and the ones after it ignore their argument array and return the current
		/// value of one editing option.
		/// </summary>
		[cmd("osnapflags")]
		object @osnapflags(object[] a)
		{
			return ElvoraOptions.Instance.StgEdit.OsnapFlags;
		}

		[cmd("ssnap")]
		object @ssnap(object[] a)
		{
			return ElvoraOptions.Instance.StgEdit.SnapToTicks;
		}

		[cmd("grid")]
		object @grid(object[] a)
		{
			return ElvoraOptions.Instance.StgEdit.UseGrid;
		}

		[cmd("ptrack")]
		object @ptrack(object[] a)
		{
			return ElvoraOptions.Instance.StgEdit.PolarTrack;
		}

		[cmd("otrack")]
		object @otrack(object[] a)
		{
			return ElvoraOptions.Instance.StgEdit.OTrack;
		}

		[cmd("osnap")]
		object @osnap(object[] a)
		{
			return ElvoraOptions.Instance.StgEdit.ObjectSnap;
		}

		[cmd("ortho")]
		object @ortho(object[] a)
		{
			return ElvoraOptions.Instance.StgEdit.OrthoEnabled;
		}

		[cmd("hints")]
		object @hints(object[] a)
		{
			return ElvoraOptions.Instance.StgEdit.ShowVLabels;
		}

		[cmd("circling")]
		object @circling(object[] a)
		{
			// Unlike its neighbours, this reads from Wrappers and not from ElvoraOptions.
			return Wrappers.FastGraphicsEximodeOption.Value;
		}

		[cmd("dynctx")]
		object dynctx(object[] a)
		{
			return ElvoraOptions.Instance.StgEdit.UseDynamicCoordinates;
		}

		[cmd("copy_properties")]
		void @copy_properties()
		{
			// Needs exactly one selected object; zero or several do nothing.
			if (SelectHelper.Instance.SelectedObjects.Length != 1)
				return;

			IEntity e = SelectHelper.Instance.SelectedObjects[0] as IEntity;

			// The object must be an IEntity whose component type is PropSource. Only then is it
			// cast to HProp and imported with false.
			if (e == null || e.ComponentType.Type != ComponentType.EseType.PropSource)
				return;

			EntityPropertiesHelper.Import((HProp)e, false);
		}

		[cmd("clear")]
		void @clear()
		{
			Application.Environment.ActiveShell.ActiveDocument.MainWorkingGroup.Selection.Clear();
		}

		[cmd("cancel")]
		void @cancel()
		{
			Application.Environment.ActiveShell.ActiveDocument.End();
		}

		[cmd("cmd")]
		void @cmd(object[] args)
		{
			if (args == null || args.Length == 0)
				return;

			// Text is pushed through the input device named "STRINGER"; if the document has no
			// such device, the command does nothing.
			IInputDevice device = Application.Environment.ActiveShell.ActiveDocument.InputDevices["STRINGER"];

			if (device == null)
				return;

			// args[0] must be a string, and each later argument an int that becomes one appended
			// character. For example, {"LINE", 13} yields "LINE" followed by a carriage return.
			string text = (string)args[0];

			for (int i = 1; i < args.Length; i++)
				text += (char)(int)args[i];

			device.Push(text);
		}

		[cmd("write")]
		void @write(string text)
		{
			// Pushes the text as given, without the character joining that cmd does.
			IInputDevice device = Application.Environment.ActiveShell.ActiveDocument.InputDevices["STRINGER"];

			if (device != null)
				device.Push(text);
		}

		/// <summary>
		/// True when the type's metadata carries the BeforeFieldInit flag, which C# sets on types
		/// that have no explicit static constructor.
		/// </summary>
		static bool HasBeforeFieldInit(Type a)
		{
			return (a.Attributes & TypeAttributes.BeforeFieldInit) == TypeAttributes.BeforeFieldInit;
		}

		/// <summary>
		/// A string is looked up in the XML dictionary resources. An ICommand entry gives its
		/// ToolTip, and an int entry is converted through ConvertToCmdString. An int argument is
		/// converted directly. A missing key, any other entry type or any other argument gives
		/// null.
		/// </summary>
		[cmd("repeate_title")]
		string @repeate_title(object a)
		{
			if (a is string)
			{
				IDictionary<string, object> ptr = Application.Services.CreateServices.GetAssert<IDictionary<string, object>>(Application.Services.CreateServices.GetXmlDictionary().DictionaryResources);

				if (!ptr.ContainsKey((string)a))
					return null;

				object jd = ptr[(string)a];

				if (jd is ICommand)
					return ((ICommand)jd).ToolTip;
				if (jd is int)
					return Application.Environment.ApplicationCommandId.ConvertToCmdString((int)jd);
				return null;
			}
			if (a is int)
				return Application.Environment.ApplicationCommandId.ConvertToCmdString((int)a);
			return null;
		}

		/// <summary>
		/// Follows the same resolution as repeate_title. It returns 0 whenever an ICommand or an
		/// int is found, or an int is passed, and 4 for every other case.
		/// </summary>
		[cmd("repeate_flags")]
		int @repeate_flags(object a)
		{
			if (a is string)
			{
				IDictionary<string, object> ptr = Application.Services.CreateServices.GetAssert<IDictionary<string, object>>(Application.Services.CreateServices.GetXmlDictionary().DictionaryResources);

				if (!ptr.ContainsKey((string)a))
					return 4;

				object jd = ptr[(string)a];

				if (jd is ICommand)
					return 0;
				if (jd is int)
					return 0;
				return 4;
			}
			if (a is int)
				return 0;
			return 4;
		}

		/// <summary>
		/// Same resolution as repeate_title, but gives ImagePath or the result of ConvertToImgPath.
		/// </summary>
		[cmd("repeate_icon")]
		string @repeate_icon(object a)
		{
			if (a is string)
			{
				IDictionary<string, object> ptr = Application.Services.CreateServices.GetAssert<IDictionary<string, object>>(Application.Services.CreateServices.GetXmlDictionary().DictionaryResources);

				if (!ptr.ContainsKey((string)a))
					return null;

				object jd = ptr[(string)a];

				if (jd is ICommand)
					return ((ICommand)jd).ImagePath;
				if (jd is int)
					return Application.Environment.ApplicationCommandId.ConvertToImgPath((int)jd);
				return null;
			}
			if (a is int)
				return Application.Environment.ApplicationCommandId.ConvertToImgPath((int)a);
			return null;
		}

		/// <summary>
		/// An ICommand entry is executed directly. An int, whether it comes from the dictionary or
		/// from the argument, is turned into its decimal string (42 becomes "42") and run through
		/// the ribbon commands. Unknown keys and other types do nothing.
		/// </summary>
		[cmd("repeate")]
		void @repeate(object a)
		{
			if (a is string)
			{
				IDictionary<string, object> ptr = Application.Services.CreateServices.GetAssert<IDictionary<string, object>>(Application.Services.CreateServices.GetXmlDictionary().DictionaryResources);

				if (!ptr.ContainsKey((string)a))
					return;

				object jd = ptr[(string)a];

				if (jd is ICommand)
				{
					((ICommand)jd).Execute();
					return;
				}

				if (jd is int)
					Application.Environment.ActiveShell.PluginFactory.RibbonCommands.Execute(((int)jd).ToString());

				return;
			}
			if (a is int)
				Application.Environment.ActiveShell.PluginFactory.RibbonCommands.Execute(((int)a).ToString());
		}

		static bool IsHidden(Type a)
		{
			// Type.IsVisible is false for non-public types and for types nested inside non-public
			// ones.
			return !a.IsVisible;
		}

		[cmd("listkwrds")]
		object[] @listkwrds()
		{
			List<object> kwrds = new List<object>();

			// Keys starting with "$" are skipped, which hides the entries added in Initialize.
			foreach (var i in Application.Environment.ActiveShell.Keywords)
				if (!i.Key.StartsWith("$"))
					kwrds.Add(i.Key);

			return kwrds.ToArray();
		}

		[cmd("listcursors")]
		object[] @listcursors()
		{
			List<object> cursors = new List<object>();

			// Reads every public static property of the Windows Forms Cursors class. A null target
			// works here because the properties are static.
			foreach (PropertyInfo i in typeof(System.Windows.Forms.Cursors).GetProperties(BindingFlags.Public | BindingFlags.Static))
			{
				cursors.Add(i.GetValue(null, null));
			}

			return cursors.ToArray();
		}

		/// <summary>
		/// Needs at least two arguments and uses args[1] as a 1-based index into the cursors that
		/// were collected. The chosen cursor is stored as the "defaultCursor" application resource,
		/// and its string form is returned.
		/// </summary>
		[cmd("ccursor")]
		object @ccursor(object[] args)
		{
			if (args == null || args.Length < 2)
				return null;

			List<TypeKey> types = new List<TypeKey>();
			List<object> cursors = new List<object>();

			foreach (Type i in Application.Services.CreateServices.GetAssert(Application.Services.CreateServices.Types))
			{
				// Only public ApplicationObject subclasses that expose a CurrentCursor property
				// are collected, and each one's cursor is read through its static property.
				if (i.IsSubclassOf(typeof(ApplicationObject)) && i.GetProperty("CurrentCursor") != null && i.IsPublic)
				{
					types.Add(new TypeKey(i));
					// The cursor is read from the type's static public CurrentCursor property,
					// with no instance.
					cursors.Add(i.InvokeMember("CurrentCursor", BindingFlags.GetProperty | BindingFlags.Static | BindingFlags.Public, null, null, null));
				}
			}

			types.Sort((x, y) => { return string.Compare(x.ToString(), y.ToString()); });

			try
			{
				// Any exception from this assignment is swallowed, so the command still goes on to
				// return the cursor text.
				Application.Current.Resources["defaultCursor"] = cursors[(int)args[1] - 1];
			}
			catch (System.Exception)
			{

			}

			return ((System.Windows.Forms.Cursor)cursors[(int)args[1] - 1]).ToString();
		}
	}
}
