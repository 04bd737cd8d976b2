/*
 * Keeps one group of document windows in a control that fills the controller's host under its tab
 * bar. Windows are created hidden and added both to the group's list and to its control; among
 * those still parented there, only the active one is shown. A window moved out to a form of its
 * own stays in the list, and so keeps its tab. Adding or closing a window, or changing the active
 * one, refreshes the controller's tab bar, while a caption change only marks the group dirty and
 * invalidates the bar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Elvora.ApplicationPlatform;
using Elvora.Controls.Common;

using Cad.Pages;
using Cad.Tabs;
using Cad.Windows;

namespace App.Tabs {
	class DocumentTabStrip {

		/// <summary>
		/// Padding in pixels between the edge of the group's control and the windows inside it.
		/// </summary>
		const int Margin = 4;

		DocumentTabController host;

		bool visible = true;

		bool dirty;

		List<DocumentWindowControl> documents;

		DocumentWindowControl activeDocument;

		UserControl control;

		DocumentWindowControl highlightedDocument;

		DocumentWindowControl pressedDocument;

		bool tracking;

		/// <summary>
		/// The group's control fills the controller's host below the tab bar; its document windows
		/// sit in it, the active one shown.
		/// </summary>
		public DocumentTabStrip(DocumentTabController controller) {
			host = controller;
			documents = new List<DocumentWindowControl>();
			control = new UserControl();
			control.Dock = DockStyle.Fill;
			control.BackColor = SystemColors.AppWorkspace;
			control.Padding = new Padding(Margin);
			control.Resize += HandleControlResize;
			control.Click += HandleControlClick;
			host.GetHostControl().Controls.Add(control);
			// WinForms docks controls in reverse z-order, so bringing the Fill control to the
			// front makes it take only the space the other docked controls leave.
			control.BringToFront();
		}

		void HandleControlPaint(object sender, PaintEventArgs e) {}

		void HandleControlMouseMove(object sender, MouseEventArgs e) {}

		void HandleControlLeave(object sender, EventArgs e) {}

		void HandleControlResize(object sender, EventArgs e) {
			UpdateLayout();
		}

		void HandleControlClick(object sender, EventArgs e) {
			host.SetActiveDocument(this);
		}

		/// <summary>
		/// Shows the active window of those placed in the group's control and hides the others.
		/// </summary>
		void UpdateLayout() {
			foreach (DocumentWindowControl document in documents) {
				// A window detached into its own form has another parent, so its visibility is
				// left alone here.
				if (document.Parent == control) {
					document.Visible = document == activeDocument;
				}
			}
		}

		public Control Container {
			get {
				return control;
			}
		}

		public DocumentTabController Host {
			get {
				return host;
			}
		}

		public bool IsVisible {
			get {
				return visible;
			}
			set {
				visible = value;
				control.Visible = value;
			}
		}

		public DocumentWindowControl ActiveDocument {
			get {
				return activeDocument;
			}
			set {
				activeDocument = value;
				UpdateLayout();
				RefreshTabs();
			}
		}

		public bool IsDirty {
			get {
				return dirty;
			}
			set {
				dirty = value;
				// Only a true value invalidates the bar; the flag is cleared again by RefreshTabs.
				if (dirty) {
					host.GetTabs().Invalidate();
				}
			}
		}

		public IEnumerable<DocumentWindowControl> Documents {
			get {
				return documents;
			}
		}

		public DocumentWindowControl CreateDocument(string caption, string identifier, Elvora.ApplicationPlatform.Project project, bool e)  {
			DocumentWindowControl window = new DocumentWindowControl(this, caption, identifier, project);
			// The tab bar casts this Tag to PageWindowFrame to close the window and to build its
			// menu entries.
			window.Tag = new PageWindowFrame(new PageItem(), window, control);
			// Stays hidden until it becomes the active window and UpdateLayout shows it.
			window.Visible = false;
			documents.Add(window);
			control.Controls.Add(window);
			window.Closed += delegate { CloseDocument(window); };
			window.TextChanged += delegate { IsDirty = true; };
			RefreshTabs();
			return window;
		}

		/// <summary>
		/// Takes the closed window out of the group; the last window left becomes the active one.
		/// </summary>
		void CloseDocument(DocumentWindowControl window) {
			documents.Remove(window);
			if (activeDocument == window) {
				// With windows A, B and C and B active, closing B leaves A and C, and C becomes
				// active.
				activeDocument = documents.Count > 0 ? documents[documents.Count - 1] : null;
				if (activeDocument != null) {
					activeDocument.Activate();
				}
			}
			UpdateLayout();
			RefreshTabs();
		}

		public bool CanClose(DocumentWindowControl window)  {
			return documents.Contains(window);
		}

		public int TabCount {
			get {
				return documents.Count;
			}
		}

		void RefreshTabs() {
			dirty = false;
			host.GetTabs().Refresh();
		}

		// Gets the document under the specified point
		DocumentWindowControl GetDocumentAt(Point point) {
			return null;
		}
	}
}
