/*
 * Supplies the dark color table of the themed controls as fixed RGB values, all fully opaque
 * because FromArgb is given only red, green and blue. Two-color gradients are built once in the
 * constructor, and the same objects are returned on every read. Single colors are made anew by
 * each getter. Most colors are neutral greys with equal channels; the tab grounds and the default
 * background carry a slight blue cast, for example (62, 62, 66).
 */
using System.Drawing;
using Elvora.Controls.Common;

namespace Theming
{
    /// <summary>
    /// The dark scheme (Black): dark captions, tabs and status bar with light text; grey toolbars
    /// and menus, under the system's dark text.
    /// </summary>
    internal class BlackColorScheme : ColorScheme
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

        /// <summary>
        /// In every pair the first color is the lighter one, 10 to 30 steps per channel above the
        /// second, for example (90, 90, 90) over (70, 70, 70).
        /// </summary>
        public BlackColorScheme()
        {
            highlightDocumentColors = new GradientItemColors(Color.FromArgb(90, 90, 90), Color.FromArgb(70, 70, 70));
            highlightActiveDocumentColors = new GradientItemColors(Color.FromArgb(110, 110, 110), Color.FromArgb(80, 80, 80));
            activeDocumentColors = new GradientItemColors(Color.FromArgb(80, 80, 80), Color.FromArgb(60, 60, 60));
            // Tab grounds brighten by state: normal starts at 62, hot at 82 and selected at 110.
            tabsGroundColorsNormal = new GradientItemColors(Color.FromArgb(62, 62, 66), Color.FromArgb(52, 52, 56));
            tabsGroundColorsHot = new GradientItemColors(Color.FromArgb(82, 82, 86), Color.FromArgb(68, 68, 72));
            tabsGroundColorsSelected = new GradientItemColors(Color.FromArgb(110, 110, 116), Color.FromArgb(88, 88, 94));
            statusBarColors = new GradientItemColors(Color.FromArgb(40, 40, 40), Color.FromArgb(28, 28, 28));
            // Idle status bar buttons use exactly the bar's own gradient, so only selected (85)
            // and highlighted (120) buttons differ from it.
            statusBarButtonNormal = new GradientItemColors(Color.FromArgb(40, 40, 40), Color.FromArgb(28, 28, 28));
            statusBarButtonSelected = new GradientItemColors(Color.FromArgb(85, 85, 85), Color.FromArgb(65, 65, 65));
            statusBarButtonHighlighted = new GradientItemColors(Color.FromArgb(120, 120, 120), Color.FromArgb(95, 95, 95));
        }

        public override Color DefaultBackgroundColor
        {
            // This is the same (45, 45, 48) as DocumentGroundColors, so the document area and the
            // default background match.
            get { return Color.FromArgb(45, 45, 48); }
        }

        public override Color ActiveTextColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public override Color InactiveTextColor
        {
            // Text is white when active and dims to grey 205 when inactive.
            get { return Color.FromArgb(205, 205, 205); }
        }

        public override Color ButtonsDefaultColor
        {
            get { return Color.FromArgb(230, 230, 230); }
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
            get { return Color.FromArgb(45, 45, 48); }
        }

        public override Color DocumentWindowOutsideBorderColor
        {
            // The outside border (20) is darker than the 45 document ground, and the inside border
            // (80) is lighter.
            get { return Color.FromArgb(20, 20, 20); }
        }

        public override Color DocumentWindowInsideBorderColor
        {
            get { return Color.FromArgb(80, 80, 80); }
        }

        public override Color ToolbarGroundColor
        {
            // Toolbars at grey 165 are much lighter than the 45 background.
            get { return Color.FromArgb(165, 165, 165); }
        }

        public override Color ToolbarBorderColor
        {
            get { return Color.FromArgb(100, 100, 100); }
        }

        public override Color ToolbarGripColor1
        {
            // The two grip shades sit on either side of the 165 toolbar ground, 110 below it and
            // 200 above.
            get { return Color.FromArgb(110, 110, 110); }
        }

        public override Color ToolbarGripColor2
        {
            get { return Color.FromArgb(200, 200, 200); }
        }

        public override Color MenuSelectedGround
        {
            // A selected menu item is grey 120 with a darker 60 border, against a menu gradient
            // that starts at 190.
            get { return Color.FromArgb(120, 120, 120); }
        }

        public override Color MenuSelectedBorder
        {
            get { return Color.FromArgb(60, 60, 60); }
        }

        public override Color MenuStartGradientGround
        {
            get { return Color.FromArgb(190, 190, 190); }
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
            // The active caption (30) is darker than the inactive one (60); each pairs with a
            // gradient partner 40 or 30 steps lighter, 70 and 90.
            get { return Color.FromArgb(30, 30, 30); }
        }

        public override Color InactiveCaptionColor
        {
            get { return Color.FromArgb(60, 60, 60); }
        }

        public override Color GradientActiveCaptionColor
        {
            get { return Color.FromArgb(70, 70, 70); }
        }

        public override Color GradientInactiveCaptionColor
        {
            get { return Color.FromArgb(90, 90, 90); }
        }

        public override Color ActiveCaptionTextColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public override Color InactiveCaptionTextColor
        {
            // Inactive caption text drops from white to grey 190.
            get { return Color.FromArgb(190, 190, 190); }
        }

        public override Color DocumentOutlineColor
        {
            // The document outline, grey 95, lies between the two border shades.
            get { return Color.FromArgb(95, 95, 95); }
        }

        public override GradientItemColors StatusBarColors
        {
            get { return statusBarColors; }
        }

        public override Color StatusBarSpliterColor1
        {
            // The splitter pair brackets the bar's gradient: 75 is lighter than its first color
            // 40, and 20 is darker than its second color 28.
            get { return Color.FromArgb(75, 75, 75); }
        }

        public override Color StatusBarSpliterColor2
        {
            get { return Color.FromArgb(20, 20, 20); }
        }

        public override Color StatusBarTextColor
        {
            get { return Color.FromArgb(255, 255, 255); }
        }

        public override Color StatusBarButtonTextColor
        {
            // Status bar text and status bar button text are both white.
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
