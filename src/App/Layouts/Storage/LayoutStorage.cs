using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Elvora.ApplicationPlatform;
using Elvora.Cad.Foundation;
using Elvora.Cad.Layer;
using Elvora.Cad.View;
using Elvora.Stg;

namespace App.Layouts.Storage {
	class LayoutStorage : ILayoutStorage {
		/// <summary>
		/// A single shared instance. The field is public and not readonly, so any caller can
		/// replace it.
		/// </summary>
		public static LayoutStorage Instance = new LayoutStorage();
      
        /// <summary>
        /// The kept state of a named item (a drawing's layer) and of the items under it. Saved,
        /// each item is an "Item" node that names itself by an index into the "Names" table of the
        /// node the whole tree is saved to.
        /// </summary>
        private class LayoutItem : IStgSerializable {

			private string name;

			/// <summary>
			/// New items start visible and unlocked.
			/// </summary>
			private bool visible = true;

			private bool locked = false;

			/// <summary>
			/// Relies on the implicit conversion from System.Drawing.Color to CadColor for its
			/// default.
			/// </summary>
			private Elvora.Cad.Foundation.CadColor color = System.Drawing.Color.DimGray;

			/// <summary>
			/// Children are keyed by name, so two children cannot share one key.
			/// </summary>
			private IDictionary<string, LayoutItem> children;

			public LayoutItem(string name) {
				this.name = name;
				Children = new Dictionary<string, LayoutItem>();
			}

			public bool Visible {
				get {
					return visible;
				}
				set {
					visible = value;
				}
			}

			public bool Locked {
				get {
					return locked;
				}
				set {
					locked = value;
				}
			}

			public Elvora.Cad.Foundation.CadColor Color {
				get {
					return color;
				}
				set {
					color = value;
				}
			}

			public IDictionary<string, LayoutItem> Children {
				get {
					return children;
				}
				private set {
					children = value;
				}
			}

			public override string ToString() {
				return name;
			}

			// Saves instance data to the specified storage
			public void SaveToStg(StgNode node) {
				Dictionary<string, int> names = new Dictionary<string, int>();
				SaveChildren(node, names);
				StgNode table = new StgNode(node, "Names");
				foreach (KeyValuePair<string, int> entry in names) {
					table.SetAttributeString(entry.Value.ToString(CultureInfo.InvariantCulture), entry.Key);
				}
			}

			/// <summary>
			/// When saving, each child name maps to an int.
			/// </summary>
			void SaveChildren(StgNode parent, Dictionary<string, int> names) {
				foreach (LayoutItem child in children.Values) {
					int index;
					if (!names.TryGetValue(child.name, out index)) {
						names.Add(child.name, index = names.Count);
					}
					StgNode node = new StgNode(parent, "Item");
					node.SetAttributeString("Name", index.ToString(CultureInfo.InvariantCulture));
					node.SetAttributeString("Visible", child.visible.ToString());
					node.SetAttributeString("Locked", child.locked.ToString());
					node.SetAttributeString("Color", child.color.ToColor().ToArgb().ToString(CultureInfo.InvariantCulture));
					child.SaveChildren(node, names);
				}
			}

			// Loads instance data from the specified storage
			public void LoadFromStg(StgNode node) {
				Dictionary<int, string> names = new Dictionary<int, string>();
				StgNode table = node.GetNode("Names");
				string name;
				for (int i = 0; table != null && (name = table.GetAttributeString(i.ToString(CultureInfo.InvariantCulture))) != null; i++) {
					names.Add(i, name);
				}
				children.Clear();
				LoadChildren(node, names);
			}

			/// <summary>
			/// When loading, ints map back to names, the reverse of the map used by SaveChildren.
			/// </summary>
			void LoadChildren(StgNode parent, Dictionary<int, string> names) {
				foreach (StgNode node in parent.ValueNodes) {
					if (node.Name == "Item") {
						LayoutItem child = new LayoutItem(names[int.Parse(node.GetAttributeString("Name"), CultureInfo.InvariantCulture)]);
						child.visible = bool.Parse(node.GetAttributeString("Visible"));
						child.locked = bool.Parse(node.GetAttributeString("Locked"));
						child.color = System.Drawing.Color.FromArgb(int.Parse(node.GetAttributeString("Color"), CultureInfo.InvariantCulture));
						child.LoadChildren(node, names);
						AddChild(child);
					}
				}
			}

			/// <summary>
			/// An item for each layer, made when missing, takes the layer's visibility.
			/// </summary>
			public void AddItems(IEnumerable layers) {
				foreach (ILayer layer in layers) {
					LayoutItem item;
					if (!children.TryGetValue(layer.Name, out item)) {
						AddChild(item = new LayoutItem(layer.Name));
					}
					item.Visible = layer.Visibility != VisibilityMode.Hidden;
				}
			}

			public void RemoveItems(IEnumerable layers) {}

			public void AddChild(LayoutItem child) {
				children[child.name] = child;
			}
		}

		/// <summary>
		/// Gives the layers of the frame's drawing the visibility kept for them in the node; false
		/// when nothing is kept or the frame shows no drawing. Virtual so derived storages such as
		/// PassthroughLayoutStorage can replace how a layout is applied to a frame.
		/// </summary>
		public virtual bool Applay(StgNode node, IDocumentWindowFrame frame)  {
			ICadViewForm form = frame as ICadViewForm;
			if (node == null || form == null || form.CadView == null) {
				return false;
			}
			LayoutItem layout = new LayoutItem(form.CadView.Document.Name);
			layout.LoadFromStg(node);
			foreach (ILayer layer in form.CadView.Document.Layers) {
				LayoutItem item;
				if (layout.Children.TryGetValue(layer.Name, out item) && item.Visible != (layer.Visibility != VisibilityMode.Hidden)) {
					layer.Visibility = item.Visible ? VisibilityMode.Visible : VisibilityMode.Hidden;
				}
			}
			return true;
		}

		/// <summary>
		/// Saves the state of the layers of the frame's drawing to the first node, over the layout
		/// kept before in the second (when there is one), whose items of layers the drawing lacks
		/// stay; false when the frame shows no drawing. Virtual for the same reason as Applay.
		/// </summary>
		public virtual bool Scrape(StgNode node, StgNode defaults, IDocumentWindowFrame frame)  {
			ICadViewForm form = frame as ICadViewForm;
			if (form == null || form.CadView == null) {
				return false;
			}
			LayoutItem layout = new LayoutItem(form.CadView.Document.Name);
			if (defaults != null) {
				layout.LoadFromStg(defaults);
			}
			layout.AddItems(form.CadView.Document.Layers);
			layout.SaveToStg(node);
			return true;
		}
	}
}
