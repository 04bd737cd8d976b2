/*
 * Shows a fixed-size form with three labelled text boxes, filled from Execute's ref arguments.
 * DoCommit accepts only a trimmed, non-empty name that is not in the forbidden list, and warns
 * otherwise. Execute writes the values back only when the dialog closes with OK.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elvora.ApplicationPlatform;
using Elvora.Controls.Dialogs;

namespace Elvora.Robur.Controls
{
    /// <summary>Asks for a custom model variable's name, value and title; a name left empty or already taken is told and can be corrected.</summary>
    internal class ConstantAttributeDlg : SimpleDlg
    {
        /// <summary>
        /// The caller's list is kept by reference. Contains uses ordinal, case-sensitive
        /// comparison, so "Width" does not collide with "width".
        /// </summary>
        private readonly List<string> forbiddenNames;
        private readonly TextBox tbName = new TextBox { Name = "tbName" };
        private readonly TextBox tbValue = new TextBox { Name = "tbValue" };
        private readonly TextBox tbTitle = new TextBox { Name = "tbTitle" };

        private ConstantAttributeDlg(List<string> forbiddenNames)
        {
            this.forbiddenNames = forbiddenNames;
            Text = "Variable";
            ClientSize = new Size(300, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            string[] labels = { "Name", "Value", "Title" };
            TextBox[] boxes = { tbName, tbValue, tbTitle };
            for (int i = 0; i < boxes.Length; i++)
            {
                // Rows are 30 pixels apart, and each label sits 3 pixels below its box. For
                // example, row 2 puts the label at y 73 and its box at y 70.
                Controls.Add(new Label { Text = labels[i], Location = new Point(10, 13 + 30 * i), AutoSize = true });
                boxes[i].SetBounds(70, 10 + 30 * i, 220, 20);
                Controls.Add(boxes[i]);
            }
        }

        /// <summary>
        /// On anything but OK it returns false and leaves all three ref arguments unchanged. On OK
        /// the name comes back trimmed, while the value and title are returned exactly as typed.
        /// </summary>
        public static bool Execute(List<string> forbiddenNames, ref string name, ref string value, ref string title)
        {
            using (ConstantAttributeDlg dlg = new ConstantAttributeDlg(forbiddenNames))
            {
                dlg.tbName.Text = name;
                dlg.tbValue.Text = value;
                dlg.tbTitle.Text = title;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                name = dlg.tbName.Text.Trim();
                value = dlg.tbValue.Text;
                title = dlg.tbTitle.Text;
                return true;
            }
        }

        protected override bool DoCommit()
        {
            string name = tbName.Text.Trim();
            // The trimmed name is checked, and Execute trims it the same way, so " x " collides
            // with an existing "x" and is stored as "x".
            if (name.Length > 0 && !forbiddenNames.Contains(name))
                return true;
            // An empty name gets the prompt to enter one. Otherwise the name is taken, and the
            // message quotes it.
            PlatformApp.Instance.ShowWarning(Text, name.Length == 0 ? "Enter the variable's name." : string.Format("A variable named '{0}' exists already.", name));
            return false;
        }
    }
}
