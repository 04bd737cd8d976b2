/*
 * The dialogs are modal, so Start queues each Execute or ShowDialog on the form's thread with
 * BeginInvoke and gives back a task that ends when the dialog returns. The test thread meanwhile
 * waits for the form, sets box text with Type, clicks with Press and collects the outcome with
 * Finish or Closes. Press also queues its click rather than waiting, because a click may open a
 * message box that blocks until closed. CloseMessage finds that message box by its type name,
 * reads its text from a private field and closes it so the dialog behind can go on. Menu tests
 * open each dialog from its menu item and cancel it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Elvora.Robur.Controls;
using Elvora.Robur.Controls.Model;
using Elvora.Robur.UserSettings;
using Xunit;

namespace Program.Tests
{
    /// <summary>The small dialogs, opened through their Execute entries and driven by their controls.</summary>
    public class DialogTests
    {
        [Fact]
        public void NewModelItemReturnsTheTypedName()
        {
            string name = "Model";
            // The lambda captures name, so the value Execute writes through ref lands in the same
            // variable the test reads after Finish.
            Task<bool> result = Start(() => NewModelItem.Execute("Rename", ref name, new ModelEditorInfo()));
            NewModelItem dlg = TestApp.WaitForForm<NewModelItem>();
            Type(dlg, "tbName", "Model 2");
            Press(dlg, "OkAction");

            Assert.True(Finish(result));
            Assert.Equal("Model 2", name);
        }

        [Fact]
        public void NewModelItemStaysOpenOnABadNameAndCancelKeepsTheName()
        {
            string name = "Model";
            Task<bool> result = Start(() => NewModelItem.Execute("Rename", ref name, new ModelEditorInfo()));
            NewModelItem dlg = TestApp.WaitForForm<NewModelItem>();
            Type(dlg, "tbName", "");
            // An empty box leaves OK disabled before any click.
            Assert.False(Find(dlg, "OkAction").Enabled);

            Type(dlg, "tbName", "a/b:c");
            Press(dlg, "OkAction");
            // The message lists the refused characters found, here / and :.
            Assert.Equal("The new name contains illegal characters: /:.", CloseMessage());
            // Closes waits only half a second and gives false, showing that the dialog stayed open
            // after the refusal.
            Assert.False(Closes(result));
            Assert.True(TestApp.Run(() => dlg.Visible));

            Press(dlg, "CancelAction");
            Assert.False(Finish(result));
            // Cancel gives false and leaves the ref value as it was passed.
            Assert.Equal("Model", name);
        }

        [Fact]
        public void NewModelItemRefusesAModelWithoutMetaDataOrInTheRootCompartment()
        {
            string name = "Model";
            ModelEditorInfo info = new ModelEditorInfo();
            info.PickInfo.Model = new object();
            // A model that is no ModelMetaData gives false with no form to close, so the call runs
            // through TestApp.Run and not Start.
            Assert.False(TestApp.Run(() => NewModelItem.Execute("Rename", ref name, info)));

            info.PickInfo.Model = new ModelMetaData { Compartment = "Plan" };
            // The root file Plan.rdb matches the compartment "Plan", the case the dialog refuses;
            // the name is set back to null after the check.
            TestApp.Run(() => Elvora.ApplicationPlatform.Core.Environment.CurrentEnvironment.PersistenceVault.RootFileName = "/projects/Plan.rdb");
            Assert.False(TestApp.Run(() => NewModelItem.Execute("Rename", ref name, info)));
            TestApp.Run(() => Elvora.ApplicationPlatform.Core.Environment.CurrentEnvironment.PersistenceVault.RootFileName = null);
        }

        [Fact]
        public void MergeRequestGivesTheChosenRequest()
        {
            MergeRequestDlg dlg = TestApp.Run(() => new MergeRequestDlg());
            Task<DialogResult> result = Start(() => dlg.ShowDialog());
            TestApp.WaitForForm<MergeRequestDlg>();
            // OK stays disabled until one of the radio buttons is checked.
            Assert.False(Find(dlg, "OkAction").Enabled);

            TestApp.Run(() => dlg.rbFetch.Checked = true);
            Press(dlg, "OkAction");

            Assert.Equal(DialogResult.OK, Finish(result));
            Assert.True(dlg.rbFetch.Checked && !dlg.rbPush.Checked && !dlg.rbMerge.Checked);
        }

        [Fact]
        public void PasswordReturnsTheTrimmedText()
        {
            string password = null;
            Task<bool> result = Start(() => PasswordDlg.Execute(out password));
            PasswordDlg dlg = TestApp.WaitForForm<PasswordDlg>();
            // The spaces around the text are trimmed from the password given back.
            Type(dlg, "tbPassword", " secret ");
            Press(dlg, "OkAction");

            Assert.True(Finish(result));
            Assert.Equal("secret", password);
        }

        [Fact]
        public void PasswordRefusesAnEmptyBoxAndCancelGivesNull()
        {
            string password = "old";
            Task<bool> result = Start(() => PasswordDlg.Execute(out password));
            PasswordDlg dlg = TestApp.WaitForForm<PasswordDlg>();
            Assert.False(Find(dlg, "OkAction").Enabled);
            Type(dlg, "tbPassword", "   ");
            // Text of spaces only still leaves OK disabled, as an empty box does.
            Assert.False(Find(dlg, "OkAction").Enabled);

            Press(dlg, "CancelAction");
            Assert.False(Finish(result));
            // Cancel writes null through out, replacing "old".
            Assert.Null(password);
        }

        [Fact]
        public void InputNameShowsTheDescriptionAndReturnsTheTypedName()
        {
            string value = "old";
            Task<bool> result = Start(() => InputNameDialog.Execute("Layer", "Enter new name:", ref value));
            InputNameDialog dlg = TestApp.WaitForForm<InputNameDialog>();
            Assert.Equal("Enter new name:", Find(dlg, "lDescription").Text);
            Assert.Equal("old", Find(dlg, "tbValue").Text);
            Type(dlg, "tbValue", "Plan");
            Press(dlg, "OkAction");

            Assert.True(Finish(result));
            Assert.Equal("Plan", value);
        }

        [Fact]
        public void InputNameRefusesAnEmptyName()
        {
            string value = "old";
            Task<bool> result = Start(() => InputNameDialog.Execute("Layer", "Enter new name:", ref value));
            InputNameDialog dlg = TestApp.WaitForForm<InputNameDialog>();
            Type(dlg, "tbValue", "");
            Press(dlg, "OkAction");

            // The empty name brings up a message box; once it is closed the dialog returns false
            // and value stays "old".
            Assert.Equal("Empty name", CloseMessage());
            Assert.False(Finish(result));
            Assert.Equal("old", value);
        }

        [Fact]
        public void PointerInputSettingsOpensFromTheViewMenuAndOkClosesIt()
        {
            TestApp.Click(TestApp.Menu("View", "Pointer Input Settings..."));
            PointerInputSettingsDlg dlg = TestApp.WaitForForm<PointerInputSettingsDlg>();
            Assert.NotNull(dlg);
            Press(dlg, "OkAction");
            // WaitFor is given null while the dialog is visible and the dialog once it is hidden,
            // so it yields the dialog only after OK closes it.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible) ? null : dlg));
        }

        [Fact]
        public void UpdateShowsBothVersionsAndTheNotesAndUpdateSucceeds()
        {
            Task<UpdateDlg.UpdateResult> result = Start(() => UpdateDlg.Execute("1.0", "2.0", "Faster drawing."));
            UpdateDlg dlg = TestApp.WaitForForm<UpdateDlg>();
            Assert.Equal("Available version: 2.0", Find(dlg, "label2").Text);
            Assert.Equal("Current version: 1.0", Find(dlg, "label3").Text);
            Assert.Equal("Faster drawing.", Find(dlg, "textBox1").Text);
            Press(dlg, "btnUpdate");

            // The update button gives Successfully, and cancel gives Failed.
            Assert.Equal(UpdateDlg.UpdateResult.Successfully, Finish(result));
        }

        [Fact]
        public void UpdateCancelledFails()
        {
            Task<UpdateDlg.UpdateResult> result = Start(() => UpdateDlg.Execute("1.0", "2.0", ""));
            Press(TestApp.WaitForForm<UpdateDlg>(), "CancelAction");

            Assert.Equal(UpdateDlg.UpdateResult.Failed, Finish(result));
        }

        [Fact]
        public void TheMenuItemsOpenTheirDialogs()
        {
            Opens<NewModelItem>("File", Elvora.Robur.Properties.Resources.sRename);
            Opens<MergeRequestDlg>("File", "Merge Request...");
            Opens<PasswordDlg>("File", "Password...");
            Opens<InputNameDialog>("File", Elvora.Robur.Properties.Resources.sInputFileName);
            TestApp.Click(TestApp.Menu("Help", Elvora.Robur.Properties.Resources.mDwlUpdate));
            Label current = (Label)Find(TestApp.WaitForForm<UpdateDlg>(), "label3");
            Assert.Equal("Current version: " + typeof(UpdateDlg).Assembly.GetName().Version.ToString(3), TestApp.Run(() => current.Text));
            Cancel<UpdateDlg>("Help", Elvora.Robur.Properties.Resources.mDwlUpdate);

            // Server Login first asks for a host in InputNameDialog; only after OK does the login
            // and password dialog open.
            TestApp.Click(TestApp.Menu("File", "Server Login..."));
            InputNameDialog server = TestApp.WaitForForm<InputNameDialog>();
            Type(server, "tbValue", "store.example");
            Press(server, "OkAction");
            Cancel<LoginPasswordDlg>("Server Login...");
        }

        private static void Opens<T>(params string[] path) where T : Form
        {
            TestApp.Click(TestApp.Menu(path));
            Cancel<T>(path);
        }

        private static void Cancel<T>(params string[] path) where T : Form
        {
            T dlg = TestApp.WaitForForm<T>();
            // The failure message names the menu path, as "File > Password... opened no
            // PasswordDlg".
            Assert.True(dlg != null, string.Join(" > ", path) + " opened no " + typeof(T).Name);
            Press(dlg, "CancelAction");
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible) ? null : dlg));
        }

        internal static Task<T> Start<T>(Func<T> execute)
        {
            // The completion source carries the dialog's result, or its exception, from the form's
            // thread back to the test thread.
            TaskCompletionSource<T> done = new TaskCompletionSource<T>();
            TestApp.Form.BeginInvoke(new Action(() =>
            {
                try
                {
                    done.SetResult(execute());
                }
                catch (Exception e)
                {
                    // The exception passes to the task, so Finish's result.Result throws it again,
                    // wrapped in an AggregateException.
                    done.SetException(e);
                }
            }));
            return done.Task;
        }

        /// <summary>The result of the dialog, which must close within five seconds.</summary>
        internal static T Finish<T>(Task<T> result)
        {
            // Five thousand milliseconds; a dialog still open after that fails the test rather
            // than hanging it.
            Assert.True(result.Wait(5000), "the dialog did not close");
            return result.Result;
        }

        internal static bool Closes(Task result)
        {
            // Gives false instead of failing, for the checks that a dialog has not closed.
            return result.Wait(500);
        }

        internal static Control Find(Control form, string name)
        {
            // Searches every nested control and takes the first of that name; a name that matches
            // no control throws.
            return TestApp.Run(() => form.Controls.Find(name, true)[0]);
        }

        internal static void Type(Control form, string box, string text)
        {
            Control control = Find(form, box);
            TestApp.Run(() => control.Text = text);
        }

        /// <summary>Clicks without waiting, for buttons whose click may open a modal window.</summary>
        internal static void Press(Control form, string button)
        {
            Button b = (Button)Find(form, button);
            // PerformClick runs later on the form's thread, so a modal window opened by the click
            // cannot block the test thread.
            TestApp.Form.BeginInvoke(new Action(b.PerformClick));
        }

        /// <summary>Waits for a message box, closes it and returns its text.</summary>
        internal static string CloseMessage()
        {
            // The message box is found among the open forms by being visible and by its type name,
            // MessageBoxForm.
            Form box = TestApp.WaitFor(() => TestApp.Run(() =>
                Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm")));
            Assert.True(box != null, "no message box");
            return TestApp.Run(() =>
            {
                // The text is read by reflection from the non-public msgbox_text field before the
                // box is closed.
                string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
                return text;
            });
        }
    }
}
