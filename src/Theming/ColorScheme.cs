using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elvora.Controls.Common;

namespace Theming
{
    #region ColorScheme

    /// <summary>
    /// Colour set for one theme; each concrete scheme must supply every colour used for captions,
    /// documents, toolbars, menus, tabs and the status bar.
    /// </summary>
    internal abstract class ColorScheme
    { 
        public abstract Color DefaultBackgroundColor { get;}
        public abstract Color ActiveCaptionColor { get;}
        public abstract Color InactiveCaptionColor { get;}
        public abstract Color ActiveCaptionTextColor { get;}
        public abstract Color InactiveCaptionTextColor { get;}
        public abstract Color GradientActiveCaptionColor { get;}
        public abstract Color GradientInactiveCaptionColor { get;}
        public abstract Color ActiveTextColor { get; }
        public abstract Color InactiveTextColor { get; }
        public abstract Color ButtonsDefaultColor { get; }
        public abstract Color DocumentWindowOutsideBorderColor { get; }
        public abstract Color DocumentWindowInsideBorderColor { get; }
        public abstract Color ToolbarBorderColor { get; }
        public abstract Color ToolbarGroundColor { get; }
        /// <summary>
        /// Two grip colours, for the two tones used in the toolbar grip pattern.
        /// </summary>
        public abstract Color ToolbarGripColor1 { get; }
        public abstract Color ToolbarGripColor2 { get; }
        public abstract Color MenuStartGradientGround { get; }
        public abstract Color MenuSelectedGround { get; }
        public abstract Color MenuSelectedBorder { get; }
        public abstract Color DocumentOutlineColor { get; }
        /// <summary>
        /// Document tab colours for highlight, highlight while active, and active state; each is a
        /// gradient pair rather than a single colour.
        /// </summary>
        public abstract GradientItemColors HighlightDocumentColors { get; }
        public abstract GradientItemColors HighlightActiveDocumentColors { get; }
        public abstract GradientItemColors ActiveDocumentColors { get; }
        
        public abstract Color DocumentGroundColors { get; }

        /// <summary>
        /// Tab background gradients by state: normal, hot (mouse over) and selected.
        /// </summary>
        public abstract GradientItemColors TabsGroundColorsNormal { get; }
        public abstract GradientItemColors TabsGroundColorsHot { get; }

        public abstract GradientItemColors TabsGroundColorsSelected { get; }

        public abstract GradientItemColors StatusBarColors { get; }
        /// <summary>
        /// Two colours for the status bar separator lines.
        /// </summary>
        public abstract Color StatusBarSpliterColor1 { get; }
        public abstract Color StatusBarSpliterColor2 { get; }

        public abstract Color StatusBarTextColor { get; }
        public abstract Color StatusBarButtonTextColor { get; }
        /// <summary>
        /// Status bar button gradients for normal, selected and highlighted states.
        /// </summary>
        public abstract GradientItemColors StatusBarButtonNormal { get; }
        public abstract GradientItemColors StatusBarButtonSelected { get; }
        public abstract GradientItemColors StatusBarButtonHighlighted { get; }
        /// <summary>
        /// Lets a scheme decide whether status bar buttons draw a top border line.
        /// </summary>
        public abstract bool DrawStatusBarButtonTopBorder { get; }

        /// <summary>
        /// Brushes and pens of the colours above, made on first use and kept with the scheme; the
        /// gradient sets give their start colour.
        /// </summary>
        private Brush toolbarGroundColorBrush, statusBarGroundColorBrush, documentOutlineColorBrush, statusBarButtonHighlightedBrush, statusBarButtonSelectedBrush;
        private Pen documentOutlineColorPen, buttonsDefaultColorPen;

        public Brush ToolbarGroundColorBrush { get { return toolbarGroundColorBrush ?? (toolbarGroundColorBrush = new SolidBrush(ToolbarGroundColor)); } }
        public Brush StatusBarGroundColorBrush { get { return statusBarGroundColorBrush ?? (statusBarGroundColorBrush = new SolidBrush(StatusBarColors.StartColor)); } }
        public Brush DocumentOutlineColorBrush { get { return documentOutlineColorBrush ?? (documentOutlineColorBrush = new SolidBrush(DocumentOutlineColor)); } }
        public Brush StatusBarButtonHighlightedBrush { get { return statusBarButtonHighlightedBrush ?? (statusBarButtonHighlightedBrush = new SolidBrush(StatusBarButtonHighlighted.StartColor)); } }
        public Brush StatusBarButtonSelectedBrush { get { return statusBarButtonSelectedBrush ?? (statusBarButtonSelectedBrush = new SolidBrush(StatusBarButtonSelected.StartColor)); } }
        public Pen DocumentOutlineColorPen { get { return documentOutlineColorPen ?? (documentOutlineColorPen = new Pen(DocumentOutlineColor)); } }
        public Pen ButtonsDefaultColorPen { get { return buttonsDefaultColorPen ?? (buttonsDefaultColorPen = new Pen(ButtonsDefaultColor)); } }
    }

    #endregion    
}
