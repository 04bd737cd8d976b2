using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Elvora.Controls.Common;

using App.Tabs;
using Cad.Tabs;
using Cad.Windows;


namespace Elvora.Robur.UI
{
	#region [Document Tabs]
	// Visual binding for the window manager core, represents control tabs for
	// document windows. Each tab corresponds to one single document window.
	class DocumentTabs : UserControl
	{
		/// <summary>
		/// Static, so every DocumentTabs instance shares one copy of each icon image.
		/// </summary>
		static System.Drawing.Image _ic_window_detach;

		static System.Drawing.Image _ic_window_close;

		DocumentTabController m_Host;

		Theming2.ColorScheme m_Theme;

		ContextMenuEx m_ContextMenu;

		MenuItemEx mi_DetachWindow;
		
		MenuItemEx mi_OrganizeWindow;
		
		MenuItemEx mi_CloseWindow;

		DocumentWindowControl m_ContextDocument;

		/// <summary>
		/// Read once when the type is first used. A scaling change later in the process leaves
		/// these widths unchanged.
		/// </summary>
		static readonly float guiscale = GdiHelp.GetGuiScaling();

		/// <summary>
		/// Upper bound on a tab's width. At scale 1.5, 195 becomes 292.5, which Math.Round rounds
		/// to the even value 292.
		/// </summary>
		static readonly int MAXIMUM_WIDTH = (int)Math.Round(195f * guiscale);

		/// <summary>
		/// Width of one icon button. At scale 1.25, 20 becomes exactly 25.
		/// </summary>
		static readonly int ICON_BUTTON_WIDTH = (int)Math.Round(20f * guiscale);

		/// <summary>
		/// Extra width added at the same scaling. At scale 1.0 it stays 20.
		/// </summary>
		static readonly int EXTRA_WIDTH = (int)Math.Round(20f * guiscale);
		
		SolidBrush m_ActiveTextBrush;
		
		SolidBrush m_InactiveTextBrush;


		public DocumentTabs(DocumentTabController host) {}

		static System.Drawing.Image ic_window_detach {
			get {
				return null;
			}
		}

		static System.Drawing.Image ic_window_close {
			get {
				return null;
			}
		}

		void mi_CloseWindow_Click(object sender, EventArgs e) {}

		void mi_OrganizeWindow_Click(object sender, EventArgs e) {}

		void mi_DetachWindow_Click(object sender, EventArgs e) {}


		public Theming2.ColorScheme Theme
		{
			get {
				return null;
			}
			set {}
		}

		Brush ActiveTextBrush {
			get {
				return null;
			}	
		}

		Brush InactiveTextBrush {
			get {
				return null;
			}
		}

		/// <summary>
		/// The cut is a float, so a corner cut can be a fraction of a pixel.
		/// </summary>
		static GraphicsPath CreateBorderPath(Rectangle rect, float cut)  {
			return null;
		}

		protected override void OnPaint(PaintEventArgs e) {}

		void FillTab(Graphics g, DocumentTabStrip block, DocumentWindowControl window, Rectangle rect, bool active, bool hilighted) {}
		
		protected override void OnMouseMove(MouseEventArgs e) {}

		protected override void OnMouseLeave(EventArgs e) {}

		protected override void OnMouseEnter(EventArgs e) {}
		
		protected override void OnDoubleClick(EventArgs e) {}
		
		protected override void OnMouseClick(MouseEventArgs e) {}
		
		/// <summary>
		/// C# requires button to be assigned on every return path, including when no document is
		/// found.
		/// </summary>
		DocumentWindowControl GetDocumentAtPoint(Point pt, out int button) {
			button = 0;
			return null;
		}

		/// <summary>
		/// Takes a Graphics and a Font because text measurement depends on both.
		/// </summary>
		int GetTabOriginalWidth(Graphics g, Font font, DocumentWindowControl window)  {
			return 0;
		}

		// Gets the size of the specified string in specified graphics
		SizeF GetStringSize(Graphics g, Font font, string s) {
			return new SizeF();
		}
	}
	#endregion
}
