using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Elvora.ApplicationPlatform;

using Cad.Tabs;
using Cad.Windows;

namespace App.Tabs {
	class DocumentTabStrip {

		/// <summary>
		/// A fixed constant that is not multiplied by GUI scaling, unlike the widths in
		/// DocumentTabs.
		/// </summary>
		const int Margin = 4;

		DocumentTabController host;

		bool visible = true;

		/// <summary>
		/// The dirty flag and IsDirty let callers mark the tabs for a refresh instead of redrawing
		/// at once.
		/// </summary>
		bool dirty;

		List<DocumentWindowControl> documents;

		DocumentWindowControl activeDocument;

		UserControl control;

		DocumentWindowControl highlightedDocument;

		/// <summary>
		/// The pressed and highlighted documents are tracked separately, so a press can start on
		/// one tab while the pointer hovers another.
		/// </summary>
		DocumentWindowControl pressedDocument;

		bool tracking;

		public DocumentTabStrip(DocumentTabController a) {}

		void HandleControlPaint(object a, PaintEventArgs b) {}

		void HandleControlMouseMove(object a, MouseEventArgs b) {}

		void HandleControlLeave(object a, EventArgs b) {}

		void HandleControlResize(object a, EventArgs b) {}

		void HandleControlClick(object a, EventArgs b) {}

		void UpdateLayout() {}

		public Control Container {
			get {
				return null;
			}
		}

		public DocumentTabController Host {
			get {
				return null;
			}
		}

		public bool IsVisible {
			get {
				return true;
			}
			set {}
		}

		public DocumentWindowControl ActiveDocument {
			get {
				return null;
			}
			set {}
		}

		public bool IsDirty {
			get {
				return true;
			}
			set {}
		}

		public IEnumerable<DocumentWindowControl> GetDocuments {
			get {
				return null;
			}
		}

		/// <summary>
		/// The bool argument is the fourth parameter and is named e.
		/// </summary>
		public DocumentWindowControl CreateDocument(string a, string b, Elvora.ApplicationPlatform.Project c, bool e)  {
			return null;
		}

		void CloseDocument(DocumentWindowControl a) {}

		public bool CanClose(DocumentWindowControl a)  {
			return true;
		}

		public int TabCount {
			get {
				return 0;
			}
		}

		void RefreshTabs() {}

		// Gets the document under the specified point
		DocumentWindowControl GetDocumentAt(Point a) {
			return null;
		}
	}
}
