using System.Collections;
using System.Collections.Generic;

using Elvora.ApplicationPlatform;
using Elvora.Cad.Foundation;
using Elvora.Stg;

namespace App.Layouts.Storage {
	class LayoutStorage : ILayoutStorage {
		/// <summary>
		/// A single shared instance. The field is public and not readonly, so any caller can
		/// replace it.
		/// </summary>
		public static LayoutStorage Instance = new LayoutStorage();
      
        private class LayoutItem : IStgSerializable {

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

			public bool Visible {
				get {
					return true;
				}
				set {}
			}

			public bool Locked {
				get {
					return true;
				}
				set {}
			}

			public Elvora.Cad.Foundation.CadColor Color {
				get {
					return default(Elvora.Cad.Foundation.CadColor);
				}
				set {}
			}

			public IDictionary<string, LayoutItem> Children {
				get {
					return null;
				}
				private set {}
			}

			public override string ToString() {
				return null;
			}

			// Saves instance data to the specified storage
			public void SaveToStg(StgNode a) {}

			/// <summary>
			/// When saving, each child name maps to an int.
			/// </summary>
			void SaveChildren(StgNode a, Dictionary<string, int> names) {}

			// Loads instance data from the specified storage
			public void LoadFromStg(StgNode a) {}

			/// <summary>
			/// When loading, ints map back to names, the reverse of the map used by SaveChildren.
			/// </summary>
			void LoadChildren(StgNode a, Dictionary<int, string> names) {}

			public void AddItems(IEnumerable a) {}

			public void RemoveItems(IEnumerable a) {}

			public void AddChild(LayoutItem a) {}
		}

		/// <summary>
		/// Virtual so derived storages such as PassthroughLayoutStorage can replace how a layout is
		/// applied to a frame.
		/// </summary>
		public virtual bool Applay(StgNode a, IDocumentWindowFrame b)  {
			return true;
		}

		/// <summary>
		/// Takes two storage nodes and a frame. It is virtual for the same reason as Applay.
		/// </summary>
		public virtual bool Scrape(StgNode a, StgNode b, IDocumentWindowFrame c)  {
			return true;
		}
	}
}
