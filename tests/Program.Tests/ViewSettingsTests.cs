/*
 * Covers the drawing-view pages of Tools > Settings.... Each test sets controls, commits with OK
 * or drops the change with Cancel, and reopens the page to check what it shows. It then checks
 * ViewSettings.Instance or CadView, and often what a rendered room drawing looks like. Render
 * paints the view into a bitmap by invoking OnPaint, and the pixels are compared with the chosen
 * colours. AfterRestart changes the running value and then registers the singleton with a new
 * store on the settings file, so the value read back must come from disk.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CadViewSettings;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Cad.Foundation;
using Elvora.Cad.View;
using SettingsTree;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The drawing-view pages of Tools > Settings...: each kept through the dialog's commit path and
    /// the store, and what the drawing view then draws with.
    /// </summary>
    public class ViewSettingsTests
    {
        [Fact]
        public void BehaviourPageKeepsEachChoiceInItsOwnSetting()
        {
            const string page = "Рабочая среда/Элементы управления/Поведение";
            // The order of the control names fixes the order that Checked reports them in.
            string[] boxes = { "cbUseContextMenu", "cbUseMenuClickDuration", "cbUseDoubleClick", "smEnter", "smContext", "cmEnter", "cmContext", "cmContextIfSupported", "usmEnter", "usmContext" };
            SettingsTreeDialog dlg = SettingsTests.Open(page);
            // The defaults: only the five listed controls are checked, and the click duration is
            // 500.
            Assert.Equal("cbUseContextMenu cbUseMenuClickDuration smContext cmEnter usmEnter 500", Checked(dlg, boxes) + " " + SettingsTests.Text(dlg, "tbMenuClickDuration"));
            TestApp.Run(() =>
            {
                // Checking one radio button moves each group to its other choice.
                foreach (string radio in new[] { "smEnter", "cmContextIfSupported", "usmContext" })
                    ((RadioButton)DialogTests.Find(dlg, radio)).Checked = true;
                foreach (string box in new[] { "cbUseContextMenu", "cbUseMenuClickDuration", "cbUseDoubleClick" })
                    ((CheckBox)DialogTests.Find(dlg, box)).Checked ^= true;
            });

            DialogTests.Type(dlg, "tbMenuClickDuration", "750");
            SettingsTests.Close(dlg, "m_OkButton");

            ViewSettings settings = ViewSettings.Instance;
            // smEnter maps to SelectBehavior Entered, cmContextIfSupported to RightClickBehavior
            // ContextMenuIfSupported, and usmContext to UnselectBehavior ContextMenu. SnapToGrid
            // and ShowRulers are not on this page and must still be true.
            Assert.Equal("False False True 750 Entered ContextMenuIfSupported ContextMenu True True", string.Join(" ", settings.ContextMenuEnabled, settings.MenuClickDurationEnabled,
                settings.DoubleClickEnabled, settings.MenuClickDuration, settings.SelectBehavior, settings.RightClickBehavior, settings.UnselectBehavior, settings.SnapToGrid, settings.ShowRulers));
            dlg = SettingsTests.Open(page);
            Assert.Equal("cbUseDoubleClick smEnter cmContextIfSupported usmContext 750", Checked(dlg, boxes) + " " + SettingsTests.Text(dlg, "tbMenuClickDuration"));
            SettingsTests.Close(dlg, "m_CancelButton");
            Assert.Equal(ContextMenuBehavior.ContextMenuIfSupported, AfterRestart(s => s.RightClickBehavior = ContextMenuBehavior.Entered, s => s.RightClickBehavior));
        }

        [Fact]
        public void DriverPageSwitchesTheViewsDriverOnOkOnly()
        {
            SettingsTreeDialog dlg = SettingsTests.Open("CAD View/Driver");
            // The defaults: GDI+ is selected, and multisampling is checked and enabled.
            Assert.Equal("GDI+ True True", Driver(dlg));
            TestApp.Run(() => ((ComboBox)DialogTests.Find(dlg, "cbDriver")).SelectedIndex = 1);
            SettingsTests.Close(dlg, "m_CancelButton");
            // After Cancel, the running view must keep its GDI+ driver.
            Assert.Equal("GDI+", CadView.DriverName);

            dlg = SettingsTests.Open("CAD View/Driver");
            TestApp.Run(() => ((ComboBox)DialogTests.Find(dlg, "cbDriver")).SelectedIndex = 0);
            TestApp.Run(() => ((ComboBox)DialogTests.Find(dlg, "cbDriver")).SelectedIndex = 1);
            SettingsTests.Close(dlg, "m_OkButton");
            dlg = SettingsTests.Open("CAD View/Driver");
            // With GDI kept, multisampling reads as unchecked and disabled.
            Assert.Equal("GDI False False", Driver(dlg));
            SettingsTests.Close(dlg, "m_CancelButton");

            CadView view = DrawingTests.OpenRoom();
            Color[] drawn = { view.BackColor, view.ForeColor };
            // Every pixel must be exactly the back or fore colour. Any blended pixel from
            // smoothing would fail this.
            Assert.True(Pixels(Render(view)).All(p => drawn.Any(c => c.ToArgb() == p.ToArgb())), "GDI draws unsmoothed lines");
            Assert.Equal("GDI", AfterRestart(s => CadView.DriverName = "GDI+", s => CadView.DriverName));

            dlg = SettingsTests.Open("CAD View/Driver");
            TestApp.Run(() => ((ComboBox)DialogTests.Find(dlg, "cbDriver")).SelectedIndex = 0);
            SettingsTests.Close(dlg, "m_OkButton");
            // Choosing index 0 (GDI+) again with OK must turn multisampling back on.
            Assert.True(CadView.GetViewSettings().Multisampling);
        }

        [Fact]
        public void GripsPageSizeAndColourAreWhatTheSelectionsGripsAreDrawnWith()
        {
            SettingsTreeDialog dlg = SettingsTests.Open("CAD View/Grips");
            // The defaults: grip size 2, a blue normal grip and a white border.
            Assert.Equal("2 0, 0, 255 255, 255, 255", Grips(dlg));
            TestApp.Run(() =>
            {
                ((TrackBar)DialogTests.Find(dlg, "trackGripSize")).Value = 3;
                ((CadColorComboBox)DialogTests.Find(dlg, "cNormal")).SelectedCadColor = new CadColor(255, 255, 0);
            });
            SettingsTests.Close(dlg, "m_OkButton");
            dlg = SettingsTests.Open("CAD View/Grips");
            Assert.Equal("3 255, 255, 0 255, 255, 255", Grips(dlg));
            // This magenta choice is cancelled, so the live grip colour must stay yellow.
            TestApp.Run(() => ((CadColorComboBox)DialogTests.Find(dlg, "cNormal")).SelectedCadColor = new CadColor(255, 0, 255));
            SettingsTests.Close(dlg, "m_CancelButton");
            Assert.Equal("255, 255, 0", ViewSettings.Instance.GripColor.ToString());

            CadView view = DrawingTests.OpenRoom();
            TestApp.Run(() =>
            {
                view.Refresh();
                // A press at drawing point (5, 0) selects what lies there, and the grips are then
                // drawn at that entity's points, such as (0, 0).
                PointF a = view.ToScreen(5, 0);
                PanelTests.Mouse(view, "OnMouseDown", (int)a.X, (int)a.Y);
            });
            Bitmap bitmap = Render(view);
            Point grip = Point.Round(view.ToScreen(0, 0));
            // The pixel 5 px right of the grip at (0, 0) must be yellow, which shows the size-3
            // grip is drawn in the chosen colour.
            Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(grip.X + 5, grip.Y).ToArgb());
            Assert.Equal(3, AfterRestart(s => s.GripSize = 1, s => CadView.GetViewSettings().GripSize));
        }

        [Fact]
        public void SelectionPageFillIsWhatADraggedFrameIsFilledWith()
        {
            SettingsTreeDialog dlg = SettingsTests.Open("CAD View/Select Mode");
            // The defaults: transparency 180, a blue 'contains' colour and a green 'intersect'
            // colour.
            Assert.Equal("180 0, 0, 255 0, 255, 0", Frame(dlg));
            DialogTests.Type(dlg, "tbFillTransparent", "55");
            TestApp.Run(() => ((CadColorComboBox)DialogTests.Find(dlg, "cContains")).SelectedCadColor = new CadColor(255, 255, 0));
            SettingsTests.Close(dlg, "m_OkButton");
            dlg = SettingsTests.Open("CAD View/Select Mode");
            Assert.Equal("55 255, 255, 0 0, 255, 0", Frame(dlg));
            SettingsTests.Close(dlg, "m_CancelButton");

            CadView view = DrawingTests.OpenRoom();
            Size size = TestApp.Run(() => view.ClientSize);
            TestApp.Run(() =>
            {
                // Dragging from (2, 2) to 2 px short of the far corner gives a frame that covers
                // almost the whole view.
                PanelTests.Mouse(view, "OnMouseDown", 2, 2);
                PanelTests.Mouse(view, "OnMouseMove", size.Width - 2, size.Height - 2);
            });
            Color fill = Render(view).GetPixel(6, 6), back = TestApp.Run(() => view.BackColor);
            // Transparency 55 means the frame's alpha is 255 - 55 = 200. Over a black background,
            // red gives 0 + 255 × 200 / 255 = 200, and a 2-unit tolerance is allowed for rounding.
            Func<int, int, int> blend = (b, f) => b + (f - b) * 200 / 255;
            Assert.InRange(fill.R, blend(back.R, 255) - 2, blend(back.R, 255) + 2);
            Assert.InRange(fill.B, blend(back.B, 0) - 2, blend(back.B, 0) + 2);
            // Releasing the mouse must select both lines inside the frame, listed by Name.
            TestApp.Run(() => PanelTests.Mouse(view, "OnMouseUp", size.Width - 2, size.Height - 2));
            Assert.Equal(new[] { "Line 1", "Line 2" }, view.Selection.Select(e => e.Name));
            Assert.Equal(55, AfterRestart(s => s.FillTransparency = 0, s => CadView.GetViewSettings().FillTransparency));
        }

        /// <summary>The names of the checked boxes and buttons, in the order given.</summary>
        private static string Checked(Control dlg, string[] names)
        {
            // Keeps each name whose control is checked, and treats any control that is not a
            // CheckBox as a RadioButton.
            return TestApp.Run(() => string.Join(" ", names.Where(n =>
            {
                Control c = DialogTests.Find(dlg, n);
                return c is CheckBox ? ((CheckBox)c).Checked : ((RadioButton)c).Checked;
            })));
        }

        private static string Driver(Control dlg)
        {
            CheckBox multisampling = (CheckBox)DialogTests.Find(dlg, "cbMultisampling");
            // Gives the driver combo's text, then whether multisampling is checked and enabled,
            // for example "GDI+ True True".
            return SettingsTests.Text(dlg, "cbDriver") + " " + TestApp.Run(() => multisampling.Checked + " " + multisampling.Enabled);
        }

        private static string Grips(Control dlg)
        {
            // Gives the grip size, then the normal and border colours as CadColor writes them, for
            // example "2 0, 0, 255 255, 255, 255".
            return TestApp.Run(() => ((TrackBar)DialogTests.Find(dlg, "trackGripSize")).Value + " " + ((CadColorComboBox)DialogTests.Find(dlg, "cNormal")).SelectedCadColor
                + " " + ((CadColorComboBox)DialogTests.Find(dlg, "cBorder")).SelectedCadColor);
        }

        private static string Frame(Control dlg)
        {
            return TestApp.Run(() => ((TrackBar)DialogTests.Find(dlg, "trackFillTransparent")).Value + " " + ((CadColorComboBox)DialogTests.Find(dlg, "cContains")).SelectedCadColor
                + " " + ((CadColorComboBox)DialogTests.Find(dlg, "cIntersect")).SelectedCadColor);
        }

        /// <summary>
        /// What the view settings hold once the stored ones are loaded again, as at a restart, after
        /// the running program's value was lost.
        /// </summary>
        private static T AfterRestart<T>(Action<ViewSettings> lose, Func<ViewSettings, T> read)
        {
            return TestApp.Run(() =>
            {
                lose(ViewSettings.Instance);
                // Registering the live singleton with a new store on the settings file must refill
                // it from disk, overwriting what lose changed.
                new RootDataSave(Path.Combine(TestApp.SettingsFolder, "UserSettings.xml")).Register("View", ViewSettings.Instance);
                return read(ViewSettings.Instance);
            });
        }

        internal static Bitmap Render(CadView view)
        {
            return TestApp.Run(() =>
            {
                Bitmap bitmap = new Bitmap(view.Width, view.Height);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(view.BackColor);
                    // OnPaint is protected, so it is invoked by reflection on a bitmap first
                    // cleared to the view's background.
                    typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { new PaintEventArgs(g, view.ClientRectangle) });
                }

                return bitmap;
            });
        }

        private static Color[] Pixels(Bitmap bitmap)
        {
            // Reads pixels row by row: index i is x = i % width and y = i / width, so in a
            // 100-wide bitmap i = 250 is (50, 2).
            return Enumerable.Range(0, bitmap.Width * bitmap.Height).Select(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width)).ToArray();
        }
    }
}
