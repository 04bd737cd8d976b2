/*
 * Drives Tools > Settings... page by page: each test sets named controls, commits with OK or
 * discards with Cancel, then reopens the page to check what was kept. Some tests also build a new
 * RootDataSave on the settings file, which reads what a restart would read. Open, Close and Text
 * are shared with the other settings test classes. Open clicks the menu, waits for the dialog and
 * selects a tree node by a slash path, and Close presses a button and waits until the dialog
 * hides, so every Open needs a matching Close. The store tests use fresh temporary folders and
 * check parts, strings and a damaged file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.UserSettings;
using ProxySettings;
using SettingsTree;
using Xunit;

namespace Program.Tests
{
    /// <summary>Tools > Settings...: each page through the dialog's own commit path, and the store.</summary>
    public class SettingsTests
    {
        [Fact]
        public void ProxyPageKeepsTheHostAfterOkAndAfterARestartAndCancelDropsAChange()
        {
            SettingsTreeDialog dlg = Open("Proxy");
            DialogTests.Type(dlg, "tbHost", "proxy.local:3128");
            Close(dlg, "m_OkButton");

            // Reopening must show the host committed by OK. The edit to other:80 is then thrown
            // away with Cancel.
            dlg = Open("Proxy");
            Assert.Equal("proxy.local:3128", Text(dlg, "tbHost"));
            DialogTests.Type(dlg, "tbHost", "other:80");
            Close(dlg, "m_CancelButton");

            // A third open proves that Cancel left the OK'd value in place, not the typed one.
            dlg = Open("Proxy");
            Assert.Equal("proxy.local:3128", Text(dlg, "tbHost"));
            Close(dlg, "m_CancelButton");

            // A new store on the same file stands for a restart, so OK must have written the host
            // to disk and not only held it in memory.
            RootDataSave restarted = new RootDataSave(Path.Combine(TestApp.SettingsFolder, "UserSettings.xml"));
            Assert.Equal("proxy.local:3128", restarted.GetPart<ProxyUserSettings>("Proxy").GetProxyHost());
        }

        [Fact]
        public void ProjectPageKeepsTheExportFolders()
        {
            SettingsTreeDialog dlg = Open("Project");
            // The BIM folder box is read-only, so only the two export folder boxes are edited.
            Assert.True(TestApp.Run(() => ((TextBox)DialogTests.Find(dlg, "tbDefaultBimFolderPath")).ReadOnly));
            DialogTests.Type(dlg, "cbDefaultDwgExportFolder", "/exports/dwg");
            DialogTests.Type(dlg, "cbDefaultShtExportFolder", "/exports/sht");
            Close(dlg, "m_OkButton");

            dlg = Open("Project");
            Assert.Equal("/exports/dwg", Text(dlg, "cbDefaultDwgExportFolder"));
            Assert.Equal("/exports/sht", Text(dlg, "cbDefaultShtExportFolder"));
            Close(dlg, "m_CancelButton");
        }

        [Fact]
        public void LayoutPageKeepsAutoSaveAndItsInterval()
        {
            SettingsTreeDialog dlg = Open("Layout");
            // The expected defaults before any change are a checked isMaximized and an AVIsize of
            // 1800.
            Assert.Equal("True", TestApp.Run(() => ((CheckBox)DialogTests.Find(dlg, "isMaximized")).Checked.ToString()));
            Assert.Equal("1800", Text(dlg, "AVIsize"));
            TestApp.Run(() => ((CheckBox)DialogTests.Find(dlg, "isMaximized")).Checked = false);
            // Sets the combo by a boxed int, the form its items are compared in.
            TestApp.Run(() => ((ComboBox)DialogTests.Find(dlg, "AVIsize")).SelectedItem = 600);
            Close(dlg, "m_OkButton");

            dlg = Open("Layout");
            Assert.Equal("False", TestApp.Run(() => ((CheckBox)DialogTests.Find(dlg, "isMaximized")).Checked.ToString()));
            Assert.Equal("600", Text(dlg, "AVIsize"));
            Close(dlg, "m_CancelButton");
        }

        [Fact]
        public void CommonProjectEnvironmentPageKeepsThePathsAndAddsADriveOnce()
        {
            // The path is the tree node's FullPath with its separator written as '/'.
            SettingsTreeDialog dlg = Open("Project/Common");
            DialogTests.Type(dlg, "tbUserTemplatesPath", "/templates");
            DialogTests.Type(dlg, "tbDefaultSettingsPath", "/settings");
            AddDrive(dlg, "/drives/plans", "plans");
            // A second add that differs only in letter case ('/DRIVES' against '/drives') must be
            // refused with a message, so the duplicate check ignores case.
            DialogTests.Press(dlg, "btnAdd");
            InputNameDialog url = TestApp.WaitForForm<InputNameDialog>();
            DialogTests.Type(url, "tbValue", "/DRIVES/plans");
            DialogTests.Press(url, "OkAction");
            Assert.Equal("The drive with path '/DRIVES/plans' is already configured.", DialogTests.CloseMessage());
            Close(dlg, "m_OkButton");

            dlg = Open("Project/Common");
            Assert.Equal("/templates", Text(dlg, "tbUserTemplatesPath"));
            Assert.Equal("/settings", Text(dlg, "tbDefaultSettingsPath"));
            // Each drive is read as its title, a space, then its second column, with drives joined
            // by ';'. A single entry proves the refused duplicate was never added.
            Assert.Equal("plans /drives/plans", TestApp.Run(() => string.Join(";", ((ListView)DialogTests.Find(dlg, "lvDrives")).Items
                .Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text))));
            Close(dlg, "m_CancelButton");
        }

        /// <summary>
        /// Adds a drive through two input dialogs: the first takes the address, and the second
        /// offers a name that must already read title, for example 'plans' for '/drives/plans'.
        /// </summary>
        private static void AddDrive(SettingsTreeDialog dlg, string address, string title)
        {
            DialogTests.Press(dlg, "btnAdd");
            InputNameDialog url = TestApp.WaitForForm<InputNameDialog>();
            DialogTests.Type(url, "tbValue", address);
            DialogTests.Press(url, "OkAction");
            // Skipping url avoids taking the first dialog again while it may still be open.
            InputNameDialog name = TestApp.WaitFor(() => TestApp.Run(() => Application.OpenForms.OfType<InputNameDialog>().FirstOrDefault(f => f.Visible && f != url)));
            Assert.Equal(title, Text(name, "tbValue"));
            DialogTests.Press(name, "OkAction");
            // WaitFor hands back name only once it is hidden, so the assert expects the name
            // dialog to close after OK.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => name.Visible) ? null : name));
        }

        [Fact]
        public void LayerStandardsPageListsTheStandardsAndKeepsAnEditedLayer()
        {
            SettingsTreeDialog dlg = Open("Layer Standards");
            DataGridView grid = (DataGridView)DialogTests.Find(dlg, "pgLayers");
            // Only visible columns are listed, and a read-only one also gets its width and "
            // True". The expected text means one read-only 'Layer description' column 250 wide and
            // one editable 'Layer' column.
            Assert.Equal("Layer description 250 True|Layer", TestApp.Run(() => string.Join("|", grid.Columns.Cast<DataGridViewColumn>()
                .Where(c => c.Visible).Select(c => c.HeaderText + (c.ReadOnly ? " " + c.Width + " True" : "")))));
            Assert.Equal(6, TestApp.Run(() => grid.Rows.Count));
            TestApp.Run(() =>
            {
                // Row 1 is the 'Walls' standard, as the check after reopening shows. The edit is
                // left open with no EndEdit, so OK itself must take the pending cell value.
                grid.CurrentCell = grid.Rows[1].Cells["LayerName"];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "A-WALL";
            });
            Close(dlg, "m_OkButton");

            dlg = Open("Layer Standards");
            grid = (DataGridView)DialogTests.Find(dlg, "pgLayers");
            // Only the first two rows are compared: Axes is unchanged and Walls now has A-WALL.
            Assert.Equal("Axes Axes|Walls A-WALL", TestApp.Run(() => string.Join("|", grid.Rows.Cast<DataGridViewRow>().Take(2)
                .Select(r => r.Cells["Description"].Value + " " + r.Cells["LayerName"].Value))));
            Close(dlg, "m_CancelButton");
        }

        [Fact]
        public void DisplayPageKeepsItsChoicesAndNoControlOverlapsOrIsClipped()
        {
            SettingsTreeDialog dlg = Open("Display");
            // The page is the parent of the display group box, so Overlaps checks the whole page
            // and everything nested in it.
            Control page = TestApp.Run(() => DialogTests.Find(dlg, "groupBoxDisplay").Parent);
            // An empty string means that no control sticks out of its parent and no two siblings
            // overlap.
            Assert.Equal("", TestApp.Run(() => string.Join(" ", Overlaps(page))));
            TestApp.Run(() =>
            {
                ((RadioButton)page.Controls.Find("rbModelsAsFills", true)[0]).Checked = true;
                ((ComboBox)page.Controls.Find("cbFillColor", true)[0]).SelectedIndex = 4;
                ((RadioButton)page.Controls.Find("rbWithPattern", true)[0]).Checked = true;
                // After reopening, fill colour index 4 reads back as '0, 0, 255', and picking
                // rbWithPattern must leave rbCrossHatch unchecked.
                page.Controls.Find("tbScaleFactor", true)[0].Text = "5";
            });
            Close(dlg, "m_OkButton");

            dlg = Open("Display");
            Assert.Equal("True 0, 0, 255 True False 5", TestApp.Run(() => string.Join(" ", new object[] {
                ((RadioButton)DialogTests.Find(dlg, "rbModelsAsFills")).Checked, ((ComboBox)DialogTests.Find(dlg, "cbFillColor")).SelectedItem,
                ((RadioButton)DialogTests.Find(dlg, "rbWithPattern")).Checked, ((RadioButton)DialogTests.Find(dlg, "rbCrossHatch")).Checked,
                DialogTests.Find(dlg, "tbScaleFactor").Text })));
            Close(dlg, "m_CancelButton");
        }

        [Fact]
        public void DisplayPageAutoAdjustUncheckedWithAFactorNotListedCanBeCheckedAgain()
        {
            SettingsTreeDialog dlg = Open("Display");
            CheckBox auto = (CheckBox)DialogTests.Find(dlg, "chkAutoAdjustScale");
            // A factor of 3 is typed in, a value that the test name says is not in the list.
            DialogTests.Type(dlg, "tbScaleFactor", "3");
            TestApp.Run(() =>
            {
                // Focus is moved in and out around the uncheck so that focus handlers run as they
                // would for a user. Afterwards the factor list must be disabled and the box still
                // enabled, so it can be checked again.
                auto.Focus();
                auto.Checked = false;
                DialogTests.Find(dlg, "tbCustomScale").Focus();
            });
            Assert.Equal("False True", TestApp.Run(() => DialogTests.Find(dlg, "cbScaleFactors").Enabled + " " + auto.Enabled));
            Close(dlg, "m_CancelButton");
        }

        /// <summary>Controls that stick out of their parent or overlap a sibling, by name.</summary>
        private static System.Collections.Generic.IEnumerable<string> Overlaps(Control parent)
        {
            // Three checks are chained. An undocked child whose bounds are not wholly inside (0,
            // 0, parent.Size) gives "name out"; for example, a child at X 90 and 20 wide in a
            // 100-wide parent ends at 110. Each pair of siblings is tested once, because the
            // ordinal name order keeps only c < d, so a control is never paired with itself.
            // Finally the check recurses into every child.
            Control[] children = parent.Controls.Cast<Control>().ToArray();
            return children.Where(c => c.Dock == DockStyle.None && !new System.Drawing.Rectangle(System.Drawing.Point.Empty, parent.Size).Contains(c.Bounds))
                .Select(c => c.Name + " out")
                .Concat(children.SelectMany(c => children.Where(d => string.CompareOrdinal(c.Name, d.Name) < 0 && c.Bounds.IntersectsWith(d.Bounds))
                    .Select(d => c.Name + "/" + d.Name)))
                .Concat(children.SelectMany(Overlaps));
        }

        [Fact]
        public void StoreKeepsPartsAndStringsAcrossSaveAndLoad()
        {
            // The 'sub' folder does not exist yet, so reading the file back after Save shows the
            // store created it.
            string file = Path.Combine(NewFolder(), "sub", "UserSettings.xml");
            RootDataSave store = new RootDataSave(file);
            // With no file present, the part exists but holds no host.
            Assert.Null(store.GetPart<ProxyUserSettings>("Proxy").GetProxyHost());
            // The host holds &, <, > and ", so the round trip checks that they are escaped on
            // save.
            store.GetPart<ProxyUserSettings>("Proxy").SetProxyHost("a&b<c>\"");
            // Registering a name that already exists returns the existing part, not the new
            // instance.
            Assert.Same(store.GetPart<ProxyUserSettings>("Proxy"), store.Register("Proxy", new ProxyUserSettings()));
            store.SetString("key/+=", "value");
            store.SetString("gone", "x");
            // A removed key must not be written, and TryGetString then gives false and a null
            // value.
            store.RemoveString("gone");
            store.Save();

            RootDataSave loaded = new RootDataSave(file);
            string value;
            Assert.Equal("a&b<c>\"", loaded.GetPart<ProxyUserSettings>("Proxy").GetProxyHost());
            Assert.True(loaded.TryGetString("key/+=", out value));
            Assert.Equal("value", value);
            Assert.False(loaded.TryGetString("gone", out value));
            Assert.Null(value);
        }

        [Fact]
        public void DamagedFileGivesEmptySettingsAndIsKeptAside()
        {
            string file = Path.Combine(NewFolder(), "UserSettings.xml");
            // The file is cut off with open nodes, which cannot be parsed.
            File.WriteAllText(file, "<node name=\"UserSettings\"><node name=\"Proxy\">");
            RootDataSave store = new RootDataSave(file);
            Assert.Null(store.GetPart<ProxyUserSettings>("Proxy").GetProxyHost());
            // The unreadable file is copied aside with '.damaged' added to its name, and the store
            // starts empty.
            Assert.True(File.Exists(file + ".damaged"));

            // The store is still usable after the damage, and Save replaces the bad file with a
            // readable one.
            store.GetPart<ProxyUserSettings>("Proxy").SetProxyHost("host");
            store.Save();
            Assert.Equal("host", new RootDataSave(file).GetPart<ProxyUserSettings>("Proxy").GetProxyHost());

            // Well-formed XML with a different root also yields empty settings.
            File.WriteAllText(file, "<other/>");
            Assert.Null(new RootDataSave(file).GetPart<ProxyUserSettings>("Proxy").GetProxyHost());
        }

        private static string NewFolder()
        {
            // A new GUID in "N" form makes each folder unique, so tests never share a settings
            // file.
            string folder = Path.Combine(Path.GetTempPath(), "robur-store-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Opens Tools > Settings... and selects the page at the path.</summary>
        internal static SettingsTreeDialog Open(string page)
        {
            // Opens the dialog the way a user does, through the main menu, and then waits for the
            // dialog form.
            TestApp.Click(TestApp.Menu("Tools", "Settings..."));
            SettingsTreeDialog dlg = TestApp.WaitForForm<SettingsTreeDialog>();
            Assert.True(dlg != null, "Tools > Settings... opened no dialog");
            TestApp.Run(() =>
            {
                TreeView tree = (TreeView)dlg.Controls.Find("m_Tree", true)[0];
                // Searches every node depth-first. The node's own path separator is turned into
                // '/', so callers always write paths such as 'CAD View/Driver', and First throws
                // when no node matches.
                tree.SelectedNode = Nodes(tree.Nodes).First(n => n.FullPath.Replace(tree.PathSeparator, "/") == page);
            });
            return dlg;
        }

        internal static void Close(SettingsTreeDialog dlg, string button)
        {
            // Returns only once the dialog is hidden, so the next Open finds a new dialog and not
            // this one.
            DialogTests.Press(dlg, button);
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible) ? null : dlg));
        }

        internal static string Text(Control dlg, string name)
        {
            // Reads the Text of a named control inside TestApp.Run, as every control access in
            // these tests does.
            return TestApp.Run(() => DialogTests.Find(dlg, name).Text);
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Lists the nodes in pre-order: each node comes first, then all of its descendants.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }
    }
}
