/*
 * Runs the drawing wizard on the open room drawing and completes it through its buttons and
 * password boxes. The wizard is started as a task, found as the visible form titled "Drawing", and
 * clicked by button text. Clicks are posted to the form so a message box the wizard shows does not
 * block the test thread, and the task's result and the document's password are checked afterwards.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Elvora.Cad.View;
using Wizards;
using Xunit;
using static Program.Tests.DialogTests;

namespace Program.Tests
{
    /// <summary>The drawing's wizard: its layers page and its password page.</summary>
    public class PasswordWizardTests
    {
        [Fact]
        public void FinishingTheWizardSetsTheDrawingsPassword()
        {
            // Opening the room gives the drawing whose layers, Walls and Notes, the first page
            // must list.
            CadView view = DrawingTests.OpenRoom();
            Task<bool> result = Start(() => new WizardController().Execute("Drawing", null));
            Form wizard = Wizard();
            Assert.Equal(new[] { "Walls", "Notes" }, TestApp.Run(() =>
                Controls(wizard).OfType<TreeView>().Single().Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));

            Click(wizard, "Next >");
            // Ticks protection and types the same password twice, so Finish should accept it.
            Protect(wizard, true, "s3cret", "s3cret");
            Click(wizard, "Finish");

            // The wizard's task must end with true, and the document then carries the typed
            // password.
            Assert.True(Finish(result));
            Assert.Equal("s3cret", view.Document.Password);
        }

        [Fact]
        public void UnmatchedPasswordsAreToldAndUntickingRemovesThePassword()
        {
            CadView view = DrawingTests.OpenRoom();
            view.Document.Password = "old";
            Task<bool> result = Start(() => new WizardController().Execute("Drawing", null));
            Form wizard = Wizard();
            Click(wizard, "Next >");
            // Two different passwords make Finish show a message instead of closing the wizard.
            Protect(wizard, true, "new", "nwe");
            Click(wizard, "Finish");

            Assert.Equal("Passwords are not matching.", CloseMessage());
            // The task is still running after the message, and the document keeps its old
            // password.
            Assert.False(Closes(result));
            Assert.Equal("old", view.Document.Password);

            // With protection unticked, the mismatched boxes are not checked: Finish succeeds and
            // removes the password.
            Protect(wizard, false, "new", "nwe");
            Click(wizard, "Finish");
            Assert.True(Finish(result));
            Assert.Null(view.Document.Password);
        }

        private static Form Wizard()
        {
            // Waits for a visible open form whose title is "Drawing", since the wizard opens on
            // the UI thread after Start returns.
            Form wizard = TestApp.WaitFor(() => TestApp.Run(() =>
                Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Drawing")));
            Assert.True(wizard != null, "the wizard did not show");
            return wizard;
        }

        private static Control[] Controls(Control parent)
        {
            // Flattens the control tree depth-first, with each control listed before its children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c))).ToArray();
        }

        private static void Click(Form wizard, string text)
        {
            // Exactly one button with this text must exist anywhere in the wizard.
            Button button = TestApp.Run(() => Controls(wizard).OfType<Button>().Single(b => b.Text == text));
            // The click is posted rather than run, so a modal message box opened by the click does
            // not block the test thread.
            TestApp.Form.BeginInvoke(new System.Action(button.PerformClick));
        }

        private static void Protect(Form wizard, bool on, string password, string confirm)
        {
            // All three controls are set in one turn of the UI thread, found by name at any depth.
            TestApp.Run(() =>
            {
                ((CheckBox)wizard.Controls.Find("cbPasswordProtection", true)[0]).Checked = on;
                wizard.Controls.Find("tbPassword", true)[0].Text = password;
                wizard.Controls.Find("tbPasswordConfirm", true)[0].Text = confirm;
            });
        }
    }
}
