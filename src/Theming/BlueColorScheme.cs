/*
 * Supplies the blue color table of the themed controls as fixed, fully opaque RGB values.
 * Gradients are built once in the constructor and the same objects are returned on every read,
 * while single colors are made anew by each getter. One mid blue, (101, 147, 207), recurs as
 * borders, the active caption, the outline, a splitter and a status bar button shade.
 */
using System.Drawing;
using Elvora.Controls.Common;

namespace Theming
{
    /// <summary>
    /// The blue scheme (Blue): pale blue toolbars and menus under the system's dark text, blue tabs
    /// with dark blue text, a deep blue status bar with white text.
    /// </summary>
    internal class BlueColorScheme : ColorScheme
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

        public BlueColorScheme()
        {
            highlightDocumentColors = new GradientItemColors(Color.FromArgb(227, 239, 255), Color.FromArgb(199, 224, 252));
            // The highlighted active document turns warm, from (255, 241, 200) to (255, 215, 120),
            // the only non-blue gradient in the table.
            highlightActiveDocumentColors = new GradientItemColors(Color.FromArgb(255, 241, 200), Color.FromArgb(255, 215, 120));
            // The active document and the selected tab both start at pure white and fade to a pale
            // blue.
            activeDocumentColors = new GradientItemColors(Color.FromArgb(255, 255, 255), Color.FromArgb(215, 232, 252));
            // Tab grounds lighten by state: normal starts at (215, 232, 252), hot at (235, 244,
            // 255) and selected at white.
            tabsGroundColorsNormal = new GradientItemColors(Color.FromArgb(215, 232, 252), Color.FromArgb(185, 212, 248));
            tabsGroundColorsHot = new GradientItemColors(Color.FromArgb(235, 244, 255), Color.FromArgb(210, 229, 252));
            tabsGroundColorsSelected = new GradientItemColors(Color.FromArgb(255, 255, 255), Color.FromArgb(232, 241, 252));
            statusBarColors = new GradientItemColors(Color.FromArgb(59, 96, 156), Color.FromArgb(42, 74, 128));
            // Idle status bar buttons reuse the bar's own gradient; the selected gradient starts
            // at the mid blue and the highlighted one ends on it.
            statusBarButtonNormal = new GradientItemColors(Color.FromArgb(59, 96, 156), Color.FromArgb(42, 74, 128));
            statusBarButtonSelected = new GradientItemColors(Color.FromArgb(101, 147, 207), Color.FromArgb(76, 120, 184));
            statusBarButtonHighlighted = new GradientItemColors(Color.FromArgb(130, 170, 225), Color.FromArgb(101, 147, 207));
        }

        public override Color DefaultBackgroundColor
        {
            // The same (191, 219, 255) serves as the default background, the inside document
            // border and the toolbar ground.
            get { return Color.FromArgb(191, 219, 255); }
        }

        public override Color ActiveTextColor
        {
            get { return Color.FromArgb(21, 66, 139); }
        }

        public override Color InactiveTextColor
        {
            // Inactive text (30, 57, 91) is darker and greyer than active text (21, 66, 139);
            // InactiveCaptionTextColor reuses it.
            get { return Color.FromArgb(30, 57, 91); }
        }

        public override Color ButtonsDefaultColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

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
            // The document ground (141, 178, 227) is a step darker than the (191, 219, 255)
            // background and equals GradientActiveCaptionColor.
            get { return Color.FromArgb(141, 178, 227); }
        }

        public override Color DocumentWindowOutsideBorderColor
        {
            get { return Color.FromArgb(101, 147, 207); }
        }

        public override Color DocumentWindowInsideBorderColor
        {
            get { return Color.FromArgb(191, 219, 255); }
        }

        public override Color ToolbarGroundColor
        {
            get { return Color.FromArgb(191, 219, 255); }
        }

        public override Color ToolbarBorderColor
        {
            get { return Color.FromArgb(101, 147, 207); }
        }

        public override Color ToolbarGripColor1
        {
            // The grip shades are a dark blue (39, 65, 118) and white, both set against the pale
            // toolbar ground.
            get { return Color.FromArgb(39, 65, 118); }
        }

        public override Color ToolbarGripColor2
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public override Color MenuSelectedGround
        {
            // A selected menu item is warm yellow with an orange border, like the highlighted
            // active document rather than the blues around it.
            get { return Color.FromArgb(255, 231, 162); }
        }

        public override Color MenuSelectedBorder
        {
            get { return Color.FromArgb(255, 189, 105); }
        }

        public override Color MenuStartGradientGround
        {
            get { return Color.FromArgb(227, 239, 255); }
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
            // The active caption is the mid blue with white text; the inactive caption (165, 195,
            // 235) is paler and takes the dark inactive text.
            get { return Color.FromArgb(101, 147, 207); }
        }

        public override Color InactiveCaptionColor
        {
            get { return Color.FromArgb(165, 195, 235); }
        }

        public override Color GradientActiveCaptionColor
        {
            // Each caption's gradient partner is paler than the caption itself: (141, 178, 227)
            // and (200, 218, 240).
            get { return Color.FromArgb(141, 178, 227); }
        }

        public override Color GradientInactiveCaptionColor
        {
            get { return Color.FromArgb(200, 218, 240); }
        }

        public override Color ActiveCaptionTextColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public override Color InactiveCaptionTextColor
        {
            get { return Color.FromArgb(30, 57, 91); }
        }

        public override Color DocumentOutlineColor
        {
            get { return Color.FromArgb(101, 147, 207); }
        }

        public override GradientItemColors StatusBarColors
        {
            get { return statusBarColors; }
        }

        public override Color StatusBarSpliterColor1
        {
            // The splitter pairs the mid blue with the dark (30, 57, 91) that is also used for
            // inactive text.
            get { return Color.FromArgb(101, 147, 207); }
        }

        public override Color StatusBarSpliterColor2
        {
            get { return Color.FromArgb(30, 57, 91); }
        }

        public override Color StatusBarTextColor
        {
            // All status bar text is white on the deep blue bar.
            get { return Color.FromArgb(255, 255, 255); }
        }

        public override Color StatusBarButtonTextColor
        {
            get { return Color.FromArgb(255, 255, 255); }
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
