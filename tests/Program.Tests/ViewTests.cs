/*
 * Tests views made by the system view factory through the same paths the windowing system uses.
 * The dialog test builds a dialog with an edit box and a button, finds its form by title, and
 * feeds characters through pre-processing and the window procedure. It then presses the button
 * through the pointer handlers and reads the result the click set. The layout test places two
 * views, then checks their rectangles and what hit testing returns at chosen points.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Elvora.UTI;
using Xunit;

namespace Program.Tests
{
    /// <summary>UTI views made through the factory that the program installs at its start.</summary>
    public class ViewTests
    {
        [Fact]
        public void DialogShowsItsBoxAndButtonTakesTypingAndEndsWithTheResultOfAClick()
        {
            // The dialog is built and shown inside Start, and GetResult's value comes back as this
            // task, which Finish reads at the end; meanwhile the test thread looks for the form.
            Task<Elvora.UTI.DialogResult> shown = DialogTests.Start(() =>
            {
                UTIDialogController controller = new UTIDialogController("Rename");
                DialogView dialog = (DialogView)UTIViewFactory.System.CreateDialog(controller);
                UTIAbstractButtonController button = new UTIAbstractButtonController(null);
                // The click sets the result before closing, so GetResult reports OK rather than
                // the controller's earlier value.
                button.Click += delegate
                {
                    controller.DialogResult = Elvora.UTI.DialogResult.OK;
                    dialog.CloseDialog();
                };
                dialog.Add(UTIViewFactory.System.CreateEditBox(new UTIAbstractEditBoxController("")));
                dialog.Add(UTIViewFactory.System.CreateButton(button));
                dialog.Show();
                return dialog.GetResult();
            });
            Form form = TestApp.WaitFor(() => TestApp.Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Rename")));
            Assert.True(form != null, "the dialog did not show");
            // Both children must be present before the checks; the lambda yields null while the
            // form holds any other number of controls.
            Control[] controls = TestApp.WaitFor(() => TestApp.Run(() => form.Controls.Count == 2 ? form.Controls.Cast<Control>().ToArray() : null));
            Assert.True(controls != null, "the box and the button are not in the dialog");
            TextBox box = controls.OfType<TextBox>().Single();
            // The button's view is not a standard control type, so it is taken as whichever
            // control is not the text box.
            Control surface = controls.Single(c => c != box);
            Assert.True(TestApp.Run(() => form.ClientRectangle.Contains(box.Bounds) && form.ClientRectangle.Contains(surface.Bounds)
                && !box.Bounds.IntersectsWith(surface.Bounds) && box.Visible && surface.Visible));

            TestApp.Run(() =>
            {
                box.Focus();
                foreach (char key in "plan")
                {
                    // Each character goes as a window message with the character in its wParam; a
                    // message the pre-processing step does not consume is handed to the protected
                    // WndProc by reflection, as the message loop would do.
                    Message message = Message.Create(box.Handle, 0x0102, (IntPtr)key, IntPtr.Zero);
                    if (box.PreProcessControlMessage(ref message) != PreProcessControlState.MessageProcessed)
                        typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { message });
                }
            });
            Assert.Equal("plan", TestApp.Run(() => box.Text));

            TestApp.Run(() =>
            {
                // Enter comes first so the surface knows the pointer is over it; down then up at
                // (5, 5), inside the surface, makes the click that closes the dialog.
                Raise(surface, "OnMouseEnter", EventArgs.Empty);
                PanelTests.Mouse(surface, "OnMouseDown", 5, 5);
                PanelTests.Mouse(surface, "OnMouseUp", 5, 5);
            });
            Assert.Equal(Elvora.UTI.DialogResult.OK, DialogTests.Finish(shown));
        }

        [Fact]
        public void LayoutStacksItsChildrenInGridRowsAndTheHitTestFindsTheChildUnderThePoint()
        {
            ViewLayout layout = (ViewLayout)UTIViewFactory.System.CreateLayout(new UTIViewController(null));
            ViewBase first = (ViewBase)UTIViewFactory.System.CreateView(new UTIViewController(null));
            ViewBase second = (ViewBase)UTIViewFactory.System.CreateView(new UTIViewController(null));
            layout.Add(first);
            layout.Add(second);
            // Per the assertion below, the children are inset 30 from the left and top (10 + 30 =
            // 40, 20 + 30 = 50), take the width less 30 on each side (300 − 60 = 240) and are 30
            // high, so the second row starts at 50 + 30 = 80.
            layout.Applay(10, 20, 300, 200, false, false);

            Assert.Equal("40 50 240 30|40 80 240 30", string.Join("|", new[] { first, second }.Select(v => v.X + " " + v.Y + " " + v.Width + " " + v.Height)));
            // (100, 95) lies in the second row, y 80 to 110; (40, 50) is the first row's top-left
            // corner, so edges count as inside.
            Assert.Same(second, layout.HitTest(100, 95));
            Assert.Same(first, layout.HitTest(40, 50));
            // (15, 25) is inside the layout's rectangle but above the rows, so the layout itself
            // answers; x 5 is left of its left edge 10, so nothing does.
            Assert.Same(layout, layout.HitTest(15, 25));
            Assert.Null(layout.HitTest(5, 25));
        }

        /// <summary>Calls the control's handler as the windowing system does for a pointer event.</summary>
        private static void Raise(Control control, string handler, EventArgs e)
        {
            // Protected handlers are reached by reflection on Control, so the name passed must be
            // a non-public instance method taking only the event arguments.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }
    }
}
