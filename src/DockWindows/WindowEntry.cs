using System.Drawing;
using System.Windows.Forms;
using CommonWindows;
using Docking;
using ToolWindows;
using Tooltips;
using Elvora.ApplicationPlatform;
using Elvora.FoundationClasses.Diesel;
using Elvora.Robur.UI;

namespace DockWindows
{
	/// <summary>
	/// One tool window, identified by windowId, that the CommonWindowManager can show, dock and
	/// float, and that can show tooltips.
	/// </summary>
	internal class WindowEntry : ICommonWindow, ITooltipHost
    {
		/// <summary>
		/// The docking passed here is kept separately as the default, apart from the frame the
		/// window is in later.
		/// </summary>
		public WindowEntry(CommonWindowManager manager, string windowId, ToolWindowInfo windowInfo, ToolWindowDocking defaultDocking)
		{
            this.manager = manager;
			this.windowId = windowId;
			this.windowInfo = windowInfo;

            isVisible = false;
            this.defaultDocking = defaultDocking;
            dockingFrame = defaultDocking;
		}

		public ToolWindowInfo Descriptor
		{
			get
			{
				return windowInfo;
			}
		}

		public string Title
		{
			get
			{
				return windowInfo.Title;
			}
		}

		/// <summary>
		/// Whether the window has its tab in its docking area.
		/// </summary>
		public bool IsVisible
		{
			get
			{
				return isVisible;
			}
			set
			{
				isVisible = value;
				if (value)
				{
					Panel.ShowWindow(this);
				}
				else
				{
					Panel.HideWindow(this);
				}
			}
		}

		/// <summary>
		/// The side the window is docked to; setting it moves the window there.
		/// </summary>
		public ToolWindowDocking DockingFrame
		{
			get
			{
				return dockingFrame;
			}
			set
			{
				Dock(value);
			}
		}

		public bool IsFloating
		{
			get
			{
				return isFloating;
			}
			set
			{
				isFloating = value;
			}
		}

		public Image Icon
		{
			get
			{
				return null;
			}
		}

		public Image HoverIcon
		{
			get
			{
				return null;
			}
		}

		public string TooltipText
		{
			get
			{
				return tooltip ?? Title;
			}
		}

		/// <summary>
		/// The window's content once made, else null.
		/// </summary>
		public Control UserControl
		{
			get
			{
				return control;
			}
		}

		/// <summary>
		/// The window's content, made from its descriptor on first use.
		/// </summary>
		public Control GetControl()
		{
			return control ?? (control = windowInfo.Create());
		}

		public bool CanActivate(DieselEngine engine)
		{
			return true;
		}

		/// <summary>
		/// Shows the window as the open tab of its area, unfolding the area.
		/// </summary>
		public void Activate(DieselEngine engine)
		{
			IsVisible = true;
			Panel.Expand();
		}

		/// <summary>
		/// Moves the window to the area of the side; a shown window is shown there.
		/// </summary>
		public void Dock(ToolWindowDocking docking)
		{
			if (isVisible)
			{
				Panel.HideWindow(this);
			}
			dockingFrame = docking;
			if (isVisible)
			{
				Panel.ShowWindow(this);
			}
		}

		public DockingArea Panel
		{
			get
			{
				return manager.GetArea(dockingFrame);
			}
		}

		/// <summary>
		/// Shows the window's tooltip text under its tab in its docking area; the target is the
		/// tab's bounds there.
		/// </summary>
		public void DisplayTooltip(object target)
		{
			Rectangle tab = (Rectangle)target;
			toolTip.Show(TooltipText, Panel, tab.Left, tab.Bottom);
		}

        public void HideTooltip(object target)
		{
			toolTip.Hide(Panel);
		}

		/// <summary>
		/// One tooltip serves every tool window: TooltipState lets one show at a time.
		/// </summary>
		private static readonly ToolTip toolTip = new ToolTip();

		private CommonWindowManager manager;

		private ToolWindowInfo windowInfo;

        private string windowId;

		private Control control;

		/// <summary>
		/// Image is IDisposable; whoever replaces either screenshot is responsible for disposing
		/// the one it replaces.
		/// </summary>
		private Image screenshot;

		private Image minimizedScreenshot;

        private string tooltip;

        private ToolWindowDocking defaultDocking;

        private ToolWindowDocking dockingFrame;

        private bool isVisible = false;

        private bool isFloating;
    }
}
