using Theming;
using Data.Schemas;
using Elvora.UI.Dock;
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D; 
using System.Windows.Forms; 

namespace ToolStrips
{
    /// <summary>
    /// Tool strip item for one schema command, drawn with the shared commands-toolbar icon.
    /// </summary>
    internal class CommandToolStripItem : ToolStripItem
    {
	// variables
	SchemaRecord _command;

	object test;
	private bool _hovering;

	/// <summary>
	/// Loaded once for all instances at 16 pixels, which matches the 16 by 16 preferred size below.
	/// </summary>
	private static Image LabelPluginItemImage =
	    Elvora.ApplicationPlatform.ApplicationHost.Current.LoadIcon(Data.Schemas.ResourceStrings.CommandsToolbar, 16);

	/// <summary>
	/// Initializes a new instance
	/// </summary>
	public CommandToolStripItem(SchemaRecord command)
        {			
		_command = command;
		ToolTipText = command.SchemaName();
        }

		public void ApplyEngine( Elvora.FoundationClasses.Diesel.DieselEngine engine)
		{
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
           // Fixed size regardless of constraint, so the icon is never scaled.
           return new Size(16, 16);
		}			

		protected override void OnPaint(PaintEventArgs e)
		{
			// Drawn unscaled at the item's top-left corner, on a rounded highlight while the
			// mouse is over it.
			if (_hovering)
				using (GraphicsPath path = PathFactory.CreateRoundedPath(new Rectangle(0, 0, Width - 1, Height - 1), 3))
					e.Graphics.FillPath(SystemBrushes.Highlight, path);
			e.Graphics.DrawImageUnscaled( LabelPluginItemImage, 0, 0 );
		}

		/// <summary>Runs the command in the command line.</summary>
		protected override void OnClick(EventArgs e)
        {
			base.OnClick(e);
			CommandLineView.Instance.Execute(_command.SchemaName());
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			_hovering = true;
			Invalidate();
}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_hovering = false;
			Invalidate();
		}

		public int IconIndex {get {return 0;} set {}}

        public SchemaRecord Command { get { return _command; } }

        void CalculateSize()
        {

            // Sizes the item to its image only when one is set; otherwise the current size is
            // kept.
            if (null != Image)
                base.Size = Image.Size;
        }
	}
}
