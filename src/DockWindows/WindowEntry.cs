using System.Drawing;
using System.Windows.Forms;
using CommonWindows;
using Docking;
using Records;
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
		public WindowEntry(CommonWindowManager devilApp, string windowId, RecordInfo windowInfo, ToolWindowDocking defaultDocking)
		{
            this.devilApp = devilApp;
			this.windowId = windowId;

            isVisible = false;
            this.defaultDocking = defaultDocking;
		}

		public RecordInfo Descriptor
		{
			get
			{
				return null;
			}
		}

		public string Title
		{
			get
			{
				return null;
			}
		}

		public bool IsVisible
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public ToolWindowDocking DockingFrame
		{
			get
			{
				return FieldCache.fieldimpl32;
			}
			set
			{
			}
		}

		public bool IsFloating
		{
			get
			{
				return true;
			}
			set
			{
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
				return null;
			}
		}

		public Control UserControl
		{
			get
			{
				return null;
			}
		}

		public Control GetControl()
		{
			return null;
		}

		public bool CanActivate(DieselEngine engine)
		{
			return true;
		}

		public void Activate(DieselEngine engine)
		{
		}

		public void Dock(ToolWindowDocking docking)
		{
		}

		public DockingArea Panel
		{
			get
			{
				return null;
			}
		}

		public void DisplayTooltip(object a)
		{
		}

        public void HideTooltip(object a)
		{
		}

		private CommonWindowManager devilApp;

		private RecordInfo windowInfo;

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

        private bool isVisible = false;

        private bool isFloating;
    }
}
