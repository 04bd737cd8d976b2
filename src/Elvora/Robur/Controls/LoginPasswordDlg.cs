/*
 * Prompts for a login and password for a URL. It fills them in from an encrypted entry in the user
 * settings store, and on OK with the save box checked it writes a new one. The saved text is
 * "login§password", encrypted with DPAPI for the current Windows user and stored as Base64 under
 * two keys: one that GetUrlId derives from the URL, and one shared default key. Execute reads the
 * URL key first and falls back to the default, so the login saved last fills in any server that
 * has no entry of its own. RemovePasswordStore deletes only the URL key. Without a store the
 * dialog still works, with nothing filled in and nothing saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;

namespace Elvora.Robur.Controls
{
    internal class LoginPasswordDlg : Elvora.Controls.Dialogs.StoredDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TextBox tbLogin;
        private TextBox tbPassword;
        private Label label1;
        private Label label2;
        private CheckBox cbSavePassword;
        /// <summary>
        /// Passed to both Protect and Unprotect. Changing it makes every saved entry fail to
        /// decrypt, and Execute then shows the dialog empty.
        /// </summary>
        private static byte[] AditionalEntropy = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Private: only Execute creates instances, and it also disposes them.
        /// </summary>
        private LoginPasswordDlg()
        {
            InitializeComponent();
        }

        private static string GetUrlId(string url)
        {
            Uri uri = new Uri(url);

            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] hash = SHA256.Create().ComputeHash(encoding.GetBytes(uri.GetLeftPart(UriPartial.Authority).Replace("\\", "/").ToLower()));

            // A SHA-256 digest is 32 bytes, so the key is always 44 Base64 characters.
            return Convert.ToBase64String(hash);
        }

        /// <summary>
        /// Every failure is swallowed, including a URL that new Uri rejects. The default entry
        /// stays in place, so Execute can still fill this URL in from it.
        /// </summary>
        public static void RemovePasswordStore(string url)
        {
            try
            {
                ApplicationPlatform.UserSettings.RootDataSave rds = (ApplicationPlatform.UserSettings.RootDataSave)
                    ApplicationPlatform.Core.Environment.CurrentEnvironment.UserInterfaceManager.SaveBag.Get(
                    typeof(ApplicationPlatform.UserSettings.IUserSettings).GUID);

                if (rds != null)
                    rds.RemoveString(GetUrlId(url));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false on cancel. A saved entry that is not valid Base64 or fails to decrypt is
        /// reported and the dialog shows empty. login and password are null whenever false is
        /// returned.
        /// </summary>
        public static bool Execute(string url, out string login, out string password)
        {
            // Set first so both outs are assigned on every return path.
            login = null;
            password = null;

            ApplicationPlatform.UserSettings.RootDataSave rds = (ApplicationPlatform.UserSettings.RootDataSave)
                ApplicationPlatform.Core.Environment.CurrentEnvironment.UserInterfaceManager.SaveBag.
                Get(typeof(ApplicationPlatform.UserSettings.IUserSettings).GUID);
            const string DEFAULT_IDENTIFIER = "Elvora.Rober.Login.Default";
            // This runs before the dialog exists, so a URL that new Uri rejects throws out of
            // Execute without showing anything.
            string uniqueIdentifier = GetUrlId(url);

            using (LoginPasswordDlg dlg = new LoginPasswordDlg())
            {
                // Try to get previously stored password
                if (null != rds)
                {
                    string storedString = null;
                    // The URL's own entry wins; the default entry is read only when the URL has
                    // none.
                    bool foundStore = rds.TryGetString(uniqueIdentifier, out storedString);
                    if (!foundStore)
                    {
                        // Try to get previously stored "default" password
                        foundStore = rds.TryGetString(DEFAULT_IDENTIFIER, out storedString);
                    }

                    if (foundStore)
                    {
                        try
                        {
                            // Text that is not Base64 throws FormatException, which the outer
                            // handler catches.
                            byte[] savedPasswordBytes = System.Convert.FromBase64String(storedString);
                            try
                            {
                                // With CurrentUser scope only the same Windows user can decrypt;
                                // in any other case this throws CryptographicException.
                                byte[] passwordBytes = ProtectedData.Unprotect(savedPasswordBytes, AditionalEntropy,
                                    DataProtectionScope.CurrentUser);
                                dlg.tbPassword.Text = System.Text.UTF8Encoding.UTF8.GetString(passwordBytes);
                                // The save box starts checked, so accepting again keeps the entry
                                // saved.
                                dlg.cbSavePassword.Checked = true;

                                // Saved text is "login§password", split at the first '§'. The password
                                // box set above is replaced only when the split gives two parts.
                                System.Collections.Generic.List<string> vals = new System.Collections.Generic.List<string>
                                    (System.Text.UTF8Encoding.UTF8.GetString(passwordBytes).Split(new[] { '§' }, 2));

                                if (vals.Count >= 1)
                                    dlg.tbLogin.Text = vals[0];
                                // Split with a count of 2 keeps any later '§' in the password:
                                // "ann§pa§ss" gives login "ann" and password "pa§ss".
                                if (vals.Count == 2)
                                    dlg.tbPassword.Text = vals[1];
                            }
                            catch (CryptographicException ex)
                            {
                                // Could not decrypt
                                ExceptionHandler.Report(ex, false);
                            }
                        }
                        catch (FormatException fe)
                        {
                            // Could not convert from Base64 string
                            ExceptionHandler.Report(fe, false);
                        }
                    }
                }

                // Show dialog
                if (!(dlg.ShowDialog() == DialogResult.OK))
                {
                    // Dialog was cancelled
                    login = null;
                    password = null;
                    return false;
                }
                else
                {
                    // Update login and password and
                    // save password in rds if requested
                    login = dlg.tbLogin.Text.Trim();
                    password = dlg.tbPassword.Text.Trim();

                    // Saving needs a store and a checked box. An unchecked box writes nothing and
                    // leaves any existing entry as it was.
                    if (null != rds && dlg.cbSavePassword.Checked)
                    {
                        List<string> vals = new List<string>();
                        vals.Add(login);
                        vals.Add(password);

                        string val = "";
                        // Joins with '§': login "ann" and password "secret" give "ann§secret".
                        for (int i = 0; i < vals.Count; i++)
                        {
                            if (i > 0)
                                val += "§";
                            val += vals[i];
                        }

                        byte[] clearTextPasswordBytes = System.Text.UTF8Encoding.UTF8.GetBytes(val);
                        byte[] protectedPasswordBytes = ProtectedData.Protect(clearTextPasswordBytes, AditionalEntropy,
                            DataProtectionScope.CurrentUser);
                        // Encrypt, save to safe and set as "Default" as well
                        rds.SetString(uniqueIdentifier, System.Convert.ToBase64String(protectedPasswordBytes));
                        // The same encrypted text goes under both keys, so this login becomes the
                        // default for URLs without their own entry.
                        rds.SetString(DEFAULT_IDENTIFIER, System.Convert.ToBase64String(protectedPasswordBytes));
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginPasswordDlg));
            this.tbLogin = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbSavePassword = new System.Windows.Forms.CheckBox();
            this.bInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // bInfo
            // 
            this.bInfo.Controls.Add(this.cbSavePassword);
            this.bInfo.Controls.Add(this.tbPassword);
            this.bInfo.Controls.Add(this.label2);
            this.bInfo.Controls.Add(this.label1);
            this.bInfo.Controls.Add(this.tbLogin);
            this.bInfo.Location = new System.Drawing.Point(0, 0);
            this.bInfo.Size = new System.Drawing.Size(242, 95);
            this.bInfo.TabIndex = 3;
            this.bInfo.Controls.SetChildIndex(this.label1, 0);
            this.bInfo.Controls.SetChildIndex(this.label2, 0);
            this.bInfo.Controls.SetChildIndex(this.tbLogin, 0);
            this.bInfo.Controls.SetChildIndex(this.tbPassword, 0);
            this.bInfo.Controls.SetChildIndex(this.cbSavePassword, 0);
            // 
            // bAction
            // 
            this.bAction.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bAction.Location = new System.Drawing.Point(15, 101);
            this.bAction.Size = new System.Drawing.Size(88, 24);
            this.bAction.TabIndex = 1;
            // 
            // bAlternate
            // 
            this.bAlternate.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAlternate.Location = new System.Drawing.Point(130, 101);
            this.bAlternate.Size = new System.Drawing.Size(88, 24);
            this.bAlternate.TabIndex = 2;
            // 
            // tbLogin
            // 
            this.tbLogin.Location = new System.Drawing.Point(118, 10);
            this.tbLogin.Name = "tbLogin";
            this.tbLogin.Size = new System.Drawing.Size(114, 20);
            this.tbLogin.TabIndex = 8;
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(118, 36);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(114, 20);
            this.tbPassword.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Login:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Password:";
            // 
            // cbSavePassword
            // 
            this.cbSavePassword.AutoSize = true;
            this.cbSavePassword.Location = new System.Drawing.Point(10, 66);
            this.cbSavePassword.Name = "cbSavePassword";
            this.cbSavePassword.Size = new System.Drawing.Size(170, 17);
            this.cbSavePassword.TabIndex = 12;
            this.cbSavePassword.Text = "Save Password on this Computer";
            this.cbSavePassword.UseVisualStyleBackColor = true;
            // 
            // LoginPasswordDlg
            // 
            this.AcceptButton = this.bAction;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bAlternate;
            this.CheckPixelFormat = global::Elvora.Controls.Dialogs.PixelFormatOptions.UIElementStyle24bpp;
            this.ClientSize = new System.Drawing.Size(242, 132);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LoginPasswordDlg";
            this.Text = "Username and Password";
            this.Controls.SetChildIndex(this.bInfo, 0);
            this.Controls.SetChildIndex(this.bAction, 0);
            this.Controls.SetChildIndex(this.bAlternate, 0);
            this.bInfo.ResumeLayout(false);
            this.bInfo.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
