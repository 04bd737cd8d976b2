using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Elvora.Controls.Common;

using App.Tabs;
using Cad.Pages;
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

		Theming.ColorScheme m_Theme;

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


		/// <summary>
		/// Tab bar of the controller's host: repaints when the groups or the active group change.
		/// </summary>
		public DocumentTabs(DocumentTabController host) {
			m_Host = host;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			Height = Font.Height + (int)Math.Round(12f * guiscale);
			mi_DetachWindow = new MenuItemEx();
			mi_DetachWindow.Text = Elvora.Robur.Properties.Resources.sDetachWindow;
			mi_DetachWindow.Image = ic_window_detach;
			mi_DetachWindow.Click += mi_DetachWindow_Click;
			mi_OrganizeWindow = new MenuItemEx();
			mi_OrganizeWindow.Text = Elvora.Robur.Properties.Resources.sOrganizeWindow;
			mi_OrganizeWindow.Click += mi_OrganizeWindow_Click;
			mi_CloseWindow = new MenuItemEx();
			mi_CloseWindow.Text = Elvora.Robur.Properties.Resources.sClose;
			mi_CloseWindow.Image = ic_window_close;
			mi_CloseWindow.Click += mi_CloseWindow_Click;
			m_ContextMenu = new ContextMenuEx();
			m_ContextMenu.Items.AddRange(new ToolStripItem[] { mi_DetachWindow, mi_OrganizeWindow, mi_CloseWindow });
			m_Host.ActiveDocumentChanged += delegate { Invalidate(); };
			m_Host.DocumentsChanged += delegate { Invalidate(); };
		}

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

		/// <summary>
		/// Closes the window through its page frame, whose Closing handlers can keep it open.
		/// </summary>
		void mi_CloseWindow_Click(object sender, EventArgs e) {
			((PageWindowFrame)m_ContextDocument.Tag).Close();
		}

		/// <summary>
		/// Puts every detached window back in its tab group and closes the forms they were in.
		/// </summary>
		void mi_OrganizeWindow_Click(object sender, EventArgs e) {
			foreach (DocumentTabStrip block in m_Host.GetDocuments()) {
				foreach (DocumentWindowControl window in block.Documents) {
					if (window.Parent != block.Container) {
						window.SaveLayout();
						Form form = window.FindForm();
						block.Container.Controls.Add(window);
						form.Hide();
					}
				}
				block.ActiveDocument = block.ActiveDocument;
			}
		}

		void mi_DetachWindow_Click(object sender, EventArgs e) {
			Detach(m_ContextDocument);
		}

		/// <summary>
		/// Moves the window out of its tab group into a form of its own, where the project kept it
		/// when it was last detached, else of the same size; its tab stays.
		/// </summary>
		public void Detach(DocumentWindowControl window) {
			if (window.Parent != window.GetDocument().Container) {
				return;
			}
			Form form = window.GetHostForm();
			if (!((App.Project.ProjectHost)Elvora.Robur.Environment.Environment.App.Project).RestoreWindowState(window)) {
				form.ClientSize = window.Size;
			}
			form.Controls.Add(window);
			window.Visible = true;
			form.Show(FindForm());
			window.Activate();
		}


		public Theming.ColorScheme Theme
		{
			get {
				return m_Theme;
			}
			set {
				m_Theme = value;
				BackColor = value != null ? value.DocumentGroundColors : Color.Empty;
				m_ActiveTextBrush = null;
				m_InactiveTextBrush = null;
				Invalidate();
			}
		}

		Brush ActiveTextBrush {
			get {
				return m_ActiveTextBrush ?? (m_ActiveTextBrush = new SolidBrush(m_Theme != null ? m_Theme.ActiveTextColor : SystemColors.ControlText));
			}	
		}

		Brush InactiveTextBrush {
			get {
				return m_InactiveTextBrush ?? (m_InactiveTextBrush = new SolidBrush(m_Theme != null ? m_Theme.InactiveTextColor : SystemColors.GrayText));
			}
		}

		/// <summary>
		/// The cut is a float, so a corner cut can be a fraction of a pixel; the tab's outline is
		/// rounded at its top corners by it.
		/// </summary>
		static GraphicsPath CreateBorderPath(Rectangle rect, float cut)  {
			return Theming.PathFactory.CreateTopRoundedPath(rect, (int)Math.Round(cut));
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			Point mouse = PointToClient(MousePosition);
			foreach (Tab tab in LayoutTabs(e.Graphics)) {
				bool active = tab.Block == m_Host.GetActiveDocument() && tab.Block.ActiveDocument == tab.Window;
				FillTab(e.Graphics, tab.Block, tab.Window, tab.Bounds, active, tab.Bounds.Contains(mouse));
			}
			foreach (DocumentTabStrip block in m_Host.GetDocuments()) {
				block.IsDirty = false;
			}
		}

		void FillTab(Graphics g, DocumentTabStrip block, DocumentWindowControl window, Rectangle rect, bool active, bool hilighted) {
			GradientItemColors colors = m_Theme == null ? null : active ? m_Theme.TabsGroundColorsSelected : hilighted ? m_Theme.TabsGroundColorsHot : m_Theme.TabsGroundColorsNormal;
			using (GraphicsPath path = CreateBorderPath(rect, 4f * guiscale))
			using (Brush ground = colors != null ? new LinearGradientBrush(new Point(0, rect.Top), new Point(0, rect.Bottom + 1), colors.StartColor, colors.StopColor)
				: (Brush)new SolidBrush(active ? SystemColors.Window : hilighted ? SystemColors.ControlLightLight : SystemColors.ControlLight))
			using (Pen border = new Pen(m_Theme != null ? m_Theme.DocumentOutlineColor : SystemColors.ControlDark)) {
				g.FillPath(ground, path);
				g.DrawPath(border, path);
			}
			Rectangle text = new Rectangle(rect.X + 6, rect.Y, rect.Width - 6 - 2 * ICON_BUTTON_WIDTH, rect.Height);
			using (Font bold = new Font(Font, FontStyle.Bold))
			using (StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap }) {
				g.DrawString(window.Text, active ? bold : Font, active ? ActiveTextBrush : InactiveTextBrush, text, format);
			}
			if ((active || hilighted) && rect.Width > 3 * ICON_BUTTON_WIDTH)
			using (Pen icon = new Pen(m_Theme != null ? m_Theme.InactiveTextColor : Color.DimGray)) {
				Rectangle detach = new Rectangle(rect.Right - 2 * ICON_BUTTON_WIDTH, rect.Y + (rect.Height - ICON_BUTTON_WIDTH) / 2, ICON_BUTTON_WIDTH, ICON_BUTTON_WIDTH);
				Rectangle close = detach;
				close.Offset(ICON_BUTTON_WIDTH, 0);
				detach.Inflate(-ICON_BUTTON_WIDTH / 4, -ICON_BUTTON_WIDTH / 4);
				close.Inflate(-ICON_BUTTON_WIDTH / 4, -ICON_BUTTON_WIDTH / 4);
				g.DrawRectangle(icon, detach.X, detach.Y + 2, detach.Width - 2, detach.Height - 2);
				g.DrawLine(icon, detach.X + 2, detach.Y, detach.Right, detach.Y);
				g.DrawLine(icon, detach.Right, detach.Y, detach.Right, detach.Bottom - 2);
				g.DrawLine(icon, close.Left, close.Top, close.Right, close.Bottom);
				g.DrawLine(icon, close.Left, close.Bottom, close.Right, close.Top);
			}
		}
		
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			Invalidate();
		}
		
		protected override void OnDoubleClick(EventArgs e) {
			base.OnDoubleClick(e);
		}
		
		/// <summary>
		/// A left click activates the tab's window, or on its buttons detaches or closes it; a
		/// right click opens the tab menu for it.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e) {
			base.OnMouseClick(e);
			int button;
			DocumentWindowControl window = GetDocumentAtPoint(e.Location, out button);
			if (window == null) {
				return;
			}
			m_ContextDocument = window;
			if (e.Button == MouseButtons.Right) {
				AddPageEntries((PageWindowFrame)window.Tag);
				m_ContextMenu.Show(this, e.Location);
			} else if (button == 1) {
				mi_DetachWindow.PerformClick();
			} else if (button == 2) {
				mi_CloseWindow.PerformClick();
			} else {
				m_Host.HandleTabChanged(window, EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// C# requires button to be assigned on every return path, including when no document is
		/// found. It is 1 on the detach button, 2 on the close button, else 0; a tab squeezed too
		/// narrow shows no buttons.
		/// </summary>
		DocumentWindowControl GetDocumentAtPoint(Point pt, out int button) {
			button = 0;
			using (Graphics g = CreateGraphics()) {
				foreach (Tab tab in LayoutTabs(g)) {
					if (tab.Bounds.Contains(pt)) {
						int fromRight = tab.Bounds.Width > 3 * ICON_BUTTON_WIDTH ? tab.Bounds.Right - pt.X : int.MaxValue;
						button = fromRight < ICON_BUTTON_WIDTH ? 2 : fromRight < 2 * ICON_BUTTON_WIDTH ? 1 : 0;
						return tab.Window;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Takes a Graphics and a Font because text measurement depends on both.
		/// </summary>
		int GetTabOriginalWidth(Graphics g, Font font, DocumentWindowControl window)  {
			using (Font bold = new Font(font, FontStyle.Bold)) {
				return Math.Min(MAXIMUM_WIDTH, (int)Math.Ceiling(GetStringSize(g, bold, window.Text).Width) + EXTRA_WIDTH + 2 * ICON_BUTTON_WIDTH);
			}
		}

		// Gets the size of the specified string in specified graphics
		SizeF GetStringSize(Graphics g, Font font, string s) {
			return g.MeasureString(s, font);
		}

		/// <summary>
		/// The tabs of every group's windows from left to right; when they do not fit, every
		/// width is scaled down alike.
		/// </summary>
		System.Collections.Generic.List<Tab> LayoutTabs(Graphics g) {
			System.Collections.Generic.List<Tab> list = new System.Collections.Generic.List<Tab>();
			int total = 0;
			foreach (DocumentTabStrip block in m_Host.GetDocuments()) {
				foreach (DocumentWindowControl window in block.Documents) {
					Tab tab = new Tab { Block = block, Window = window };
					tab.Bounds.Width = GetTabOriginalWidth(g, Font, window);
					total += tab.Bounds.Width + 2;
					list.Add(tab);
				}
			}
			float scale = total > ClientSize.Width - 4 && total > 0 ? (ClientSize.Width - 4) / (float)total : 1f;
			int x = 2;
			foreach (Tab tab in list) {
				tab.Bounds = new Rectangle(x, 3, (int)(tab.Bounds.Width * scale), ClientSize.Height - 3);
				x += tab.Bounds.Width + 2;
			}
			return list;
		}

		/// <summary>
		/// Puts the page's own entries below the window items, those whose text the menu has
		/// already standing for the same action.
		/// </summary>
		void AddPageEntries(PageWindowFrame page) {
			while (m_ContextMenu.Items.Count > 3) {
				m_ContextMenu.Items.RemoveAt(3);
			}
			m_ContextMenu.Items.Add(new ToolStripSeparator());
			foreach (PluginManagement.PluginRegistry.MenuEntry entry in page.GetPageEntries()) {
				if (entry.Text != mi_CloseWindow.Text) {
					PluginManagement.PluginRegistry.MenuEntry item = entry;
					ToolStripMenuItem menuItem = new ToolStripMenuItem(entry.Text, null, delegate { item.Execute(page); });
					menuItem.Checked = entry.Selected;
					m_ContextMenu.Items.Add(menuItem);
				}
			}
		}

		class Tab {
			public DocumentTabStrip Block;
			public DocumentWindowControl Window;
			public Rectangle Bounds;
		}
	}
	#endregion
}
