/*
 * Exercises LoginPasswordDlg through LogIn, which runs Execute on a task, reads the login and
 * password the dialog offers, then either cancels it or saves a new login. The tests also read and
 * write the default entry in the user settings store directly. Each test uses its own server url
 * with a new Guid, so logins saved by earlier runs cannot answer for it.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.Controls;
using Xunit;
using static Program.Tests.DialogTests;

namespace Program.Tests
{
    /// <summary>The server login dialog and the entries it keeps in the user settings store.</summary>
    public class LoginTests
    {
        /// <summary>
        /// Settings key of the dialog's default saved entry.
        /// </summary>
        private const string DefaultEntry = "Elvora.Rober.Login.Default";

        [Fact]
        public void ASavedLoginIsKeptEncryptedAndOfferedAgain()
        {
            string url = "http://store-" + Guid.NewGuid().ToString("N") + ".example/projects";
            // A new url has nothing saved, so the dialog offers empty fields. The password is
            // typed with spaces around it, which LogIn expects to be trimmed.
            Assert.Equal(new[] { "", "" }, LogIn(url, "ann", " pw§1 "));

            Assert.Equal(new[] { "ann", "pw§1" }, LogIn(url, null, null));
            // The stored value must be Base64, since FromBase64String throws otherwise. Its
            // decoded bytes must not hold the plain password.
            string stored = TestApp.Run(() => { string value; RootDataSave.Current.TryGetString(DefaultEntry, out value); return value; });
            Assert.DoesNotContain("pw§1", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(stored)));
        }

        [Fact]
        public void RemoveForgetsTheServersOwnEntry()
        {
            string first = "http://first-" + Guid.NewGuid().ToString("N") + ".example/";
            string second = "http://second-" + Guid.NewGuid().ToString("N") + ".example/";
            LogIn(first, "ann", "pw1");
            LogIn(second, "bob", "pw2");
            Assert.Equal(new[] { "ann", "pw1" }, LogIn(first, null, null));

            TestApp.Run(() => LoginPasswordDlg.RemovePasswordStore(first));
            // Once the first server's entry is removed, its dialog offers the login saved last,
            // which belongs to the second server.
            Assert.Equal(new[] { "bob", "pw2" }, LogIn(first, null, null));
        }

        [Fact]
        public void ADamagedEntryStillShowsTheDialog()
        {
            // Puts text that is not Base64 into the default entry. The dialog must still open with
            // empty fields, and the finally removes the entry so later tests do not see it.
            TestApp.Run(() => RootDataSave.Current.SetString(DefaultEntry, "not base64!"));
            try
            {
                Assert.Equal(new[] { "", "" }, LogIn("http://damaged-" + Guid.NewGuid().ToString("N") + ".example/", null, null));
            }
            finally
            {
                TestApp.Run(() => RootDataSave.Current.RemoveString(DefaultEntry));
            }
        }

        /// <summary>
        /// Opens the login dialog for the url and returns the login and password it offers; then
        /// types the given ones, ticks Save and presses OK, or cancels when login is null.
        /// </summary>
        private static string[] LogIn(string url, string login, string password)
        {
            string[] returned = new string[2];
            // Execute blocks while the dialog is shown, so Start runs it as a task. The out values
            // are copied into returned for the checks after OK.
            Task<bool> result = Start(() =>
            {
                string l, p;
                bool ok = LoginPasswordDlg.Execute(url, out l, out p);
                returned[0] = l;
                returned[1] = p;
                return ok;
            });
            LoginPasswordDlg dlg = TestApp.WaitForForm<LoginPasswordDlg>();
            Assert.True(dlg != null, "the login dialog did not show");
            string[] offered = { Find(dlg, "tbLogin").Text, Find(dlg, "tbPassword").Text };
            if (login == null)
            {
                // Cancel must make Execute return false. The offered values are still returned to
                // the caller.
                Press(dlg, "CancelAction");
                Assert.False(Finish(result));
                return offered;
            }

            Type(dlg, "tbLogin", login);
            Type(dlg, "tbPassword", password);
            TestApp.Run(() => ((CheckBox)dlg.Controls.Find("cbSavePassword", true)[0]).Checked = true);
            Press(dlg, "OkAction");
            Assert.True(Finish(result));
            // Execute must hand back the trimmed values, not the raw typed ones.
            Assert.Equal(new[] { login.Trim(), password.Trim() }, returned);
            return offered;
        }
    }
}
