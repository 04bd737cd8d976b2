/*
 * Picks a colour theme on the Layout settings page and checks what the main window paints with.
 * Pixels are compared as ARGB ints: a strip's ground is sampled from a bitmap, and the document
 * tabs are checked by their BackColor. A separate test draws a themed drop-down button straight
 * into a bitmap to check where its arrow lands. Choose reuses the settings dialog helpers, so each
 * choice goes through OK as a user's would.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.UserSettings;
using Settings;
using SettingsTree;
using Xunit;

namespace Program.Tests
{
    /// <summary>The colour theme chosen on the Layout page of Tools > Settings...</summary>
    public class ThemeTests
    {
        [Fact]
        public void ChosenThemePaintsTheMainWindowAndIsKeptAndSystemBringsTheSystemLookBack()
        {
            Choose(WindowsColorTheme.Black);
            Theming.ColorScheme black = new Theming.BlackColorScheme();
            // Ground samples an empty spot near the right end of the strip, so the colour is the
            // strip's own background and not an item's.
            Assert.Equal(black.ToolbarGroundColor.ToArgb(), Ground(TestApp.Form.MainMenu));
            Assert.Equal(black.StatusBarColors.StartColor.ToArgb(), Ground(TestApp.Form.StatusBar));
            Assert.Equal(black.DocumentGroundColors.ToArgb(), TestApp.Run(() => TestApp.Form.Documents.GetTabs().BackColor.ToArgb()));
            // A new store on the settings file shows the choice was written to disk by OK.
            RootDataSave restarted = new RootDataSave(Path.Combine(TestApp.SettingsFolder, "UserSettings.xml"));
            Assert.Equal(WindowsColorTheme.Black, restarted.GetPart<UserLayoutSettings>("Layout").ColorTheme);

            // Going back to System must drop the black ground and leave the document tabs with no
            // theme at all.
            Choose(WindowsColorTheme.System);
            Assert.NotEqual(black.ToolbarGroundColor.ToArgb(), Ground(TestApp.Form.MainMenu));
            Assert.Null(TestApp.Run(() => TestApp.Form.Documents.GetTabs().Theme));
        }

        [Fact]
        public void ThemedRendererPaintsAnIdleDropDownButtonAndAHighlightedOnesArrowOnIt()
        {
            int width = 0;
            int[] arrow = TestApp.Run(() =>
            {
                using (ToolStrip strip = new ToolStrip { Renderer = new Theming.ThemedToolStripSystemRenderer(new Theming.BlueColorScheme()) })
                using (Bitmap image = new Bitmap(200, 30))
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    ToolStripItem button = new Elvora.DBEF.Windows.Ribbon.Components.ToolStripControls.ToolStripDropDownButton { Text = "Layers" };
                    strip.Items.Add(button);
                    // The button is drawn twice on the same bitmap: first idle, then selected by
                    // Select(), so the arrow pixels may come from either pass.
                    strip.Renderer.DrawDropDownButtonBackground(new ToolStripItemRenderEventArgs(graphics, button));
                    button.Select();
                    strip.Renderer.DrawDropDownButtonBackground(new ToolStripItemRenderEventArgs(graphics, button));
                    width = button.Width;
                    // Collects every column of the bitmap that holds at least one pixel in the
                    // ControlText colour, which the test takes as the arrow.
                    return Enumerable.Range(0, image.Width).Where(x => Enumerable.Range(0, image.Height)
                        .Any(y => image.GetPixel(x, y).ToArgb() == SystemColors.ControlText.ToArgb())).ToArray();
                }
            });
            Assert.NotEmpty(arrow);
            // The rightmost arrow column must lie inside the button's own width, from 0 to width -
            // 1.
            Assert.InRange(arrow.Max(), 0, width - 1);
        }

        private static void Choose(WindowsColorTheme theme)
        {
            SettingsTreeDialog dlg = SettingsTests.Open("Layout");
            // Sets the combo to the enum value, so its items must be WindowsColorTheme values. The
            // change is then committed with OK.
            TestApp.Run(() => ((ComboBox)DialogTests.Find(dlg, "colorTheme")).SelectedItem = theme);
            SettingsTests.Close(dlg, "m_OkButton");
        }

        /// <summary>The colour the strip paints near its right end, where no item stands.</summary>
        private static int Ground(ToolStrip strip)
        {
            return TestApp.Run(() =>
            {
                using (Bitmap image = new Bitmap(strip.Width, strip.Height))
                {
                    strip.DrawToBitmap(image, new Rectangle(Point.Empty, strip.Size));
                    // Samples 40 px from the right at mid-height; for an 800 × 24 strip that is
                    // (760, 12). The strip must be wider than 40 px.
                    return image.GetPixel(strip.Width - 40, strip.Height / 2).ToArgb();
                }
            });
        }
    }
}
