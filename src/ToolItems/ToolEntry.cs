using System.Drawing;
using Data.Layers;
using Elvora.FoundationClasses.Diesel;

namespace ToolItems
{
	/// <summary>
	/// A tool button tied to one LayerRecord given at construction, with separate normal and hover
	/// icons, a tooltip and an enabled flag.
	/// </summary>
	internal class ToolEntry
	{
		public ToolEntry(LayerRecord layer)
		{
			this.layer = layer;
		}

        public bool IsApplicable(DieselEngine engine)
		{
			return true;
		}

        public string Tooltip
		{
			get
			{
				return null;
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

		public bool IsEnabled
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public void Execute()
		{
		}

        #region Deklaracje zmiennych

        private LayerRecord layer;

        private Image icon;

        private Image hoverIcon;

        private string tooltip;

        private bool isEnabled;

        #endregion
    }
}
