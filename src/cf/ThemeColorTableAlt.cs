using System.Drawing;
using Elvora.Controls.Common;
using cd;

namespace cf
{
    /// <summary>
    /// This table returns the same values as ThemeColorTable: Color.Empty for plain colours,
    /// unassigned gradient fields, and the top border on.
    /// </summary>
    internal class ThemeColorTableAlt : ColorScheme
    {
        private GradientItemColors highlightDocumentColors;
        private GradientItemColors highlightActiveDocumentColors;
        private GradientItemColors activeDocumentColors;
        private GradientItemColors tabsGroundColorsNormal;
        private GradientItemColors tabsGroundColorsHot;
        private GradientItemColors tabsGroundColorsSelected;
        private GradientItemColors statusBarColors;
        private GradientItemColors statusBarButtonNormal;
        private GradientItemColors statusBarButtonSelected;
        private GradientItemColors statusBarButtonHighlighted;

        public ThemeColorTableAlt()
        {
        }

        /// <summary>
        /// Color.Empty is returned for every plain colour; brushes and pens built from it depend on
        /// the base class.
        /// </summary>
        public override Color DefaultBackgroundColor
        {
            get { return Color.Empty; }
        }

        public override Color ActiveTextColor
        {
            get { return Color.Empty; }
        }

        public override Color InactiveTextColor
        {
            get { return Color.Empty; }
        }

        public override Color ButtonsDefaultColor
        {
            get { return Color.Empty; }
        }

        /// <summary>
        /// This field is never assigned, so it keeps its default value.
        /// </summary>
        public override GradientItemColors HighlightDocumentColors
        {
            get { return highlightDocumentColors; }
        }

        public override GradientItemColors HighlightActiveDocumentColors
        {
            get { return highlightActiveDocumentColors; }
        }

        public override GradientItemColors ActiveDocumentColors
        {
            get { return activeDocumentColors; }
        }

        public override Color DocumentGroundColors
        {
            get { return Color.Empty; }
        }

        public override Color DocumentWindowOutsideBorderColor
        {
            get { return Color.Empty; }
        }

        public override Color DocumentWindowInsideBorderColor
        {
            get { return Color.Empty; }
        }

        public override Color ToolbarGroundColor
        {
            get { return Color.Empty; }
        }

        public override Color ToolbarBorderColor
        {
            get { return Color.Empty; }
        }

        public override Color ToolbarGripColor1
        {
            get { return Color.Empty; }
        }

        public override Color ToolbarGripColor2
        {
            get { return Color.Empty; }
        }

        public override Color MenuSelectedGround
        {
            get { return Color.Empty; }
        }

        public override Color MenuSelectedBorder
        {
            get { return Color.Empty; }
        }

        public override Color MenuStartGradientGround
        {
            get { return Color.Empty; }
        }

        public override GradientItemColors TabsGroundColorsNormal
        {
            get { return tabsGroundColorsNormal; }
        }

        public override GradientItemColors TabsGroundColorsHot
        {
            get { return tabsGroundColorsHot; }
        }

        public override GradientItemColors TabsGroundColorsSelected
        {
            get { return tabsGroundColorsSelected; }
        }

        public override Color ActiveCaptionColor
        {
            get { return Color.Empty; }
        }

        public override Color InactiveCaptionColor
        {
            get { return Color.Empty; }
        }

        public override Color GradientActiveCaptionColor
        {
            get { return Color.Empty; }
        }

        public override Color GradientInactiveCaptionColor
        {
            get { return Color.Empty; }
        }

        public override Color ActiveCaptionTextColor
        {
            get { return Color.Empty; }
        }

        public override Color InactiveCaptionTextColor
        {
            get { return Color.Empty; }
        }

        public override Color DocumentOutlineColor
        {
            get { return Color.Empty; }
        }

        public override GradientItemColors StatusBarColors
        {
            get { return statusBarColors; }
        }

        public override Color StatusBarSpliterColor1
        {
            get { return Color.Empty; }
        }

        public override Color StatusBarSpliterColor2
        {
            get { return Color.Empty; }
        }

        public override Color StatusBarTextColor
        {
            get { return Color.Empty; }
        }

        public override Color StatusBarButtonTextColor
        {
            get { return Color.Empty; }
        }

        public override GradientItemColors StatusBarButtonNormal
        {
            get { return statusBarButtonNormal; }
        }

        public override GradientItemColors StatusBarButtonSelected
        {
            get { return statusBarButtonSelected; }
        }

        public override GradientItemColors StatusBarButtonHighlighted
        {
            get { return statusBarButtonHighlighted; }
        }

        /// <summary>
        /// The top border of status bar buttons is always drawn for this table.
        /// </summary>
        public override bool DrawStatusBarButtonTopBorder
        {
            get { return true; }
        }
    }
}
