/*
 * Exercises project handling from the main window: the Start page list and its context menu,
 * recent projects, store sign-in, news, New project, Save as and templates. Each test builds its
 * own folders under the projects folder with names that end in a per-instance id, so tests do not
 * see each other's projects. Folder and Project write a plan.drw drawing and a project model, and
 * Project also records master signatures when a master is given. The page's private fields and
 * handlers are reached by reflection, and actions that open dialogs or message boxes are posted to
 * the form so the test thread can answer them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Templates;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Controls.Common;
using Elvora.FoundationClasses;
using Elvora.Robur;
using Elvora.Robur.Controls;
using Elvora.Robur.UserSettings;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Program.Tests
{
    /// <summary>Projects: the Start page, New project, Save as and templates, driven from the main window.</summary>
    public class ProjectTests
    {
        /// <summary>
        /// Six hex characters from a new GUID. xUnit creates a new instance for every test, so each
        /// test gets its own suffix.
        /// </summary>
        private readonly string id = Guid.NewGuid().ToString("N").Substring(0, 6);

        public ProjectTests()
        {
            // The main window must already exist, since every test drives it.
            Assert.NotNull(TestApp.Form);
        }

        [Fact]
        public void StartPageListsTheProjectsFolderAndConvertsOpensAndReopensAProject()
        {
            Assert.Equal(new[] { "New Project...", "Open Project...", "Save Project As...", "Export as Template..." },
                TestApp.Run(() => TestApp.Form.FileMenu.DropDownItems.Cast<ToolStripItem>().Take(4).Select(i => i.Text).ToArray()));
            // The Start page sits in the document area and is visible exactly when no document is
            // active.
            Assert.True(TestApp.Run(() => TestApp.Form.StartPage.Parent == TestApp.Form.DocumentArea
                && TestApp.Form.StartPage.Visible == (Elvora.Robur.Environment.Environment.App.ActiveDocument == null)));
            // A folder with only a drawing is listed as an old project, and an empty folder as a
            // plain folder.
            string old = Folder("Old" + id, "LINE 0 0 0 1 1");
            Folder("Plain" + id);
            StartPage page = TestApp.Form.StartPage;
            TestApp.Run(() => page.RefreshList(true));
            Assert.Equal("Projects", TestApp.Run(() => Field<ListView>(page, "lvDrives").Items[0].Text));
            Assert.Equal("Old Project", Row(page, "Old" + id)[3]);
            Assert.Equal("Folder", Row(page, "Plain" + id)[3]);
            // The feed cannot load, so the news area shows the error resource with each <br>
            // turned into a line break. The test waits until that error is set.
            Assert.Equal(Elvora.Robur.Properties.Resources.eRssError.Replace("<br>", System.Environment.NewLine), TestApp.WaitFor(() => TestApp.Run(() => Field<Rss>(page, "rss").Error)));

            // Converting turns the old folder into a project, and the row's type column changes to
            // match.
            ProjectMenu(page, "Old" + id, "Convert Old Project");
            Assert.Equal("Robur Project", Row(page, "Old" + id)[3]);
            Select(page, "Old" + id);
            Handler(page, "lvProjects_DoubleClick", EventArgs.Empty);
            Assert.Equal("Old" + id, TestApp.Run(() => AppCommon.CurrentProject.Project.Name));

            // The recent link is kept in the settings file for the next start, and opens the project.
            TestApp.Run(() => RootDataSave.Current.Save());
            Assert.Equal(Path.Combine(old, "Old" + id + ".rbprojx"), new RootDataSave(RootDataSave.DefaultFileName).GetPart<RecentProjects>("RecentProjects").Items.First().LocalPath);
            // Opening another project first means the recent link really has to reopen the old
            // one.
            Open(Project("Other" + id));
            Control link = TestApp.Run(() => Field<Control>(page, "gpRecentProjects").Controls.Cast<Control>().First(c => c.Text == "Old" + id));
            // The link's protected OnClick is raised by reflection, as a user's click would be.
            TestApp.Run(() => link.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { EventArgs.Empty }));
            Assert.Equal("Old" + id, TestApp.Run(() => AppCommon.CurrentProject.Project.Name));
        }

        [Fact]
        public void StartPageEnterSignsInToTheStoreOfTheSettingAndShowsTheLogin()
        {
            StartPage page = TestApp.Form.StartPage;
            // The store address gets a unique host, so the label text can tell this sign-in from
            // one made by an earlier test.
            TestApp.Run(() => RootDataSave.Current.SetString(StartPage.StoreAddressSetting, "http://store-" + id + ".example/"));
            // The Enter handler opens a modal login dialog, so it is posted rather than run,
            // leaving the test free to fill that dialog.
            TestApp.Form.BeginInvoke(new Action(() => Handler(page, "BtnEnter_Click", EventArgs.Empty)));
            LoginPasswordDlg dlg = TestApp.WaitForForm<LoginPasswordDlg>();
            DialogTests.Type(dlg, "tbLogin", "ann");
            DialogTests.Type(dlg, "tbPassword", "pw");
            DialogTests.Press(dlg, "OkAction");
            Label name = TestApp.Run(() => Field<Label>(page, "tbName")), store = TestApp.Run(() => Field<Label>(page, "tbId"));
            // An earlier sign-in may have shown the same login: the store's name tells this one.
            TestApp.WaitFor(() => TestApp.Run(() => store.Text) == "store-" + id + ".example" ? store : null);
            Assert.Equal("ann", TestApp.Run(() => name.Text));
            Assert.Equal("store-" + id + ".example", TestApp.Run(() => store.Text));
            // Once signed in, the Enter link is hidden. The store setting is removed afterwards so
            // it does not carry over to other tests.
            Assert.False(TestApp.Run(() => Field<LinkLabel>(page, "lnkEnter").Visible));
            TestApp.Run(() => RootDataSave.Current.RemoveString(StartPage.StoreAddressSetting));
        }

        [Fact]
        public void NewsReadBeforeThePanelIsShownAreMeasuredOnceItIs()
        {
            string feed = Path.Combine(Path.GetTempPath(), "feed-" + id + ".xml");
            // A feed of two items: the first has a title and a description, the second only a
            // title.
            File.WriteAllText(feed, "<rss><channel><item><title>One</title><description>First news</description></item><item><title>Two</title></item></channel></rss>");
            Rss rss = new Rss { Dock = DockStyle.Fill };
            bool loaded = false;
            rss.Loaded += delegate { loaded = true; };
            // The feed is loaded before the control is on any form. The test waits until both
            // items are read.
            rss.LoadFeed(feed, "none");
            Assert.NotNull(TestApp.WaitFor(() => rss.Items.Count == 2 ? rss : null));

            // Only once the control is shown in a form must it report loaded and a content height
            // above zero.
            Form form = TestApp.Run(() => { Form shown = new Form(); shown.Controls.Add(rss); shown.Show(); return shown; });
            Assert.True(loaded && rss.ContentHeight > 0);
            TestApp.Run(() => form.Close());
        }

        [Fact]
        public void StartPageClonesSendsChangedFilesToTheMasterAndDeletes()
        {
            string master = Project("Master" + id);
            // The working project names the master's project file as its master, so its signatures
            // are recorded when it is created.
            string working = Project("Working" + id, Path.Combine(master, "Master" + id + ".rbprojx"));
            StartPage page = TestApp.Form.StartPage;
            TestApp.Run(() => page.RefreshList(true));
            Assert.Equal("Working Project", Row(page, "Working" + id)[3]);

            ProjectMenu(page, "Working" + id, "Clone...");
            InputNameDialog name = TestApp.WaitForForm<InputNameDialog>();
            // The clone dialog suggests "Copy 1 of" plus the source name before the new name is
            // typed.
            Assert.Equal("Copy 1 of Working" + id, SettingsTests.Text(name, "tbValue"));
            DialogTests.Type(name, "tbValue", "Clone" + id);
            DialogTests.Press(name, "OkAction");
            string clone = Path.Combine(KnownFolderAPI.FolderProjects, "Clone" + id);
            Assert.NotNull(TestApp.WaitFor(() => File.Exists(Path.Combine(clone, "Clone" + id + ".rbprojx")) ? clone : null));
            // The clone's project file takes the new name, and no file keeps the old one.
            Assert.False(File.Exists(Path.Combine(clone, "Working" + id + ".rbprojx")));

            // One appended line makes plan.drw differ from its recorded signature, so Send copies
            // exactly that file to the master.
            File.AppendAllText(Path.Combine(working, "plan.drw"), "LINE 0 5 5 6 6\n");
            ProjectMenu(page, "Working" + id, "Master Project Send");
            Assert.Equal("1 files sent to " + master + ".", DialogTests.CloseMessage());
            Assert.Equal(File.ReadAllText(Path.Combine(working, "plan.drw")), File.ReadAllText(Path.Combine(master, "plan.drw")));
            // A second Send finds no changes, which shows the signatures were updated by the first
            // send.
            ProjectMenu(page, "Working" + id, "Master Project Send");
            Assert.Equal("0 files sent to " + master + ".", DialogTests.CloseMessage());

            ProjectMenu(page, "Clone" + id, "Delete Project");
            // Delete asks for confirmation, and the folder disappears only after Yes.
            Answer("Yes");
            Assert.NotNull(TestApp.WaitFor(() => Directory.Exists(clone) ? null : clone));
        }

        [Fact]
        public void NewProjectIsMadeFromATemplateWithItsMasterAndAnExistingNameIsTold()
        {
            string source = Project("Source" + id);
            // Exports Source as a template so the New project dialog can offer it by name.
            TestApp.Run(() => TemplateUtilities.ExportTemplate(new Elvora.ApplicationPlatform.Project(URI.Parse(Path.Combine(source, "Source" + id + ".rbprojx")))));

            CreateNewRoburProjectDlg dlg = NewProjectDialog("Road" + id, "Source" + id);
            DialogTests.Type(dlg, "tbComments", "First road");
            DialogTests.Press(dlg, "OkAction");
            // Waits until the new project is open under its name, which shows the dialog's OK has
            // finished.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => AppCommon.CurrentProject != null && AppCommon.CurrentProject.Project.Name == "Road" + id) ? dlg : null));
            string road = Path.Combine(KnownFolderAPI.FolderProjects, "Road" + id);
            RoburProjectModel model = RoburProjectModel.Load(URI.Parse(Path.Combine(road, "Road" + id + ".rbprojx")));
            Assert.Equal(Path.Combine(source, "Source" + id + ".rbprojx"), model.MasterPath);
            Assert.Equal("First road", model.Comments);
            // The template's drawing text held {name}, which the new project fills with its own
            // name.
            Assert.Contains("TEXT 0 1 1 Road" + id, File.ReadAllText(Path.Combine(road, "plan.drw")));

            dlg = NewProjectDialog("Road" + id, "Source" + id);
            DialogTests.Press(dlg, "OkAction");
            // A second project with the same name is refused with this message, and the dialog
            // stays open with no result set.
            Assert.Equal("Ошибка при проверке проекта.\nПроект Road" + id + " существует.", DialogTests.CloseMessage());
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible && dlg.DialogResult == DialogResult.None) ? dlg : null));
            DialogTests.Press(dlg, "CancelAction");
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible) ? null : dlg));
        }

        [Fact]
        public void SaveProjectAsWritesTheProjectUnderItsNewNameAndOpensIt()
        {
            Open(Project("Before" + id));
            TestApp.Click(TestApp.Menu("File", "Save Project As..."));
            CreateNewRoburProjectDlg dlg = TestApp.WaitForForm<CreateNewRoburProjectDlg>();
            // Save as starts with the current project's name already filled in.
            Assert.Equal("Before" + id, SettingsTests.Text(dlg, "tbName"));
            DialogTests.Type(dlg, "tbName", "After" + id);
            DialogTests.Type(dlg, "tbComments", "renamed");
            DialogTests.Press(dlg, "OkAction");
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => AppCommon.CurrentProject.Project.Name == "After" + id) ? dlg : null));
            string after = Path.Combine(KnownFolderAPI.FolderProjects, "After" + id);
            // The new folder holds only the renamed project file and the drawing, compared in
            // ordinal order.
            Assert.Equal(new[] { "After" + id + ".rbprojx", "plan.drw" }, Directory.GetFiles(after).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            Assert.Equal("renamed", RoburProjectModel.Load(URI.Parse(Path.Combine(after, "After" + id + ".rbprojx"))).Comments);
        }

        [Fact]
        public void ExportAsTemplatePacksTheOpenProjectAndFindTemplateReadsOnlyTemplates()
        {
            string project = Project("Packed" + id);
            Open(project);
            TestApp.Click(TestApp.Menu("File", "Export as Template..."));
            string folder = Path.Combine(KnownFolderAPI.FolderTemplates, "Packed" + id);
            // The template is written to a folder named after the project, inside the templates
            // folder.
            Assert.Equal("The template is written to " + folder + ".", DialogTests.CloseMessage());
            Elvora.ApplicationPlatform.Templates.Template template = TemplateUtilities.FindTemplate(Path.Combine(folder, "Packed" + id + ".rbtemplate"));
            Assert.Equal("Packed" + id, template.Name);
            Assert.Equal(Path.Combine(project, "Packed" + id + ".rbprojx"), template.MasterModelURI);

            string text = Path.Combine(folder, "not-a-template.rbtemplate");
            File.WriteAllText(text, "text");
            // A file that is not an archive is not a template.
            Assert.Null(TemplateUtilities.FindTemplate(text));
            string zip = Path.Combine(folder, "no-project.rbtemplate");
            // A zip holding only the drawing, with no project file, must also be rejected.
            using (ZipFile file = ZipFile.Create(zip))
            {
                file.BeginUpdate();
                file.Add(Path.Combine(project, "plan.drw"), "plan.drw");
                file.CommitUpdate();
            }

            Assert.Null(TemplateUtilities.FindTemplate(zip));
        }

        [Fact]
        public void TemplateParametersFillKnownNamesInTextFilesOnly()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string> { { "name", "Road" } };
            // Known names in braces are replaced and unknown ones stay as written. {{name}}
            // becomes {Road}: the inner braces are filled and the outer pair is kept.
            Assert.Equal("Road {date} {Road}", TemplateUtilities.RenderTemplate("{name} {date} {{name}}", parameters));

            string folder = Folder("Params" + id);
            File.WriteAllText(Path.Combine(folder, "a.drw"), "TEXT 0 0 0 {name}");
            File.WriteAllBytes(Path.Combine(folder, "b.bin"), new byte[] { 123, 0, 125 });
            // The "folder" entry names the folder ApplyParameters works on, next to the values it
            // fills in.
            parameters["folder"] = folder;
            TemplateUtilities.ApplyParameters(parameters);
            Assert.Equal("TEXT 0 0 0 Road", File.ReadAllText(Path.Combine(folder, "a.drw")));
            // The binary file's bytes must stay exactly as written, and ReadTemplateText returns
            // null for it.
            Assert.Equal(new byte[] { 123, 0, 125 }, File.ReadAllBytes(Path.Combine(folder, "b.bin")));
            Assert.Null(TemplateUtilities.ReadTemplateText(Path.Combine(folder, "b.bin")));
        }

        [Fact]
        public void SignaturesTellTheChangedFilesAndLeaveOutTheProjectFileAndThemselves()
        {
            string folder = Project("Signed" + id);
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "b.drw"), "LINE 0 0 0 1 1");
            URI root = URI.Parse(folder);
            MasterSignatures before = new MasterSignatures();
            // Signatures are keyed by path relative to the root, with forward slashes, and they
            // leave out the project file and the signatures file.
            StartPage.FetchSignatures(root, root, before.Files);
            before.Save(root);
            Assert.Equal(new[] { "plan.drw", "sub/b.drw" }, before.Files.Keys.OrderBy(k => k, StringComparer.Ordinal));

            File.AppendAllText(Path.Combine(folder, "sub", "b.drw"), "\nLINE 0 2 2 3 3");
            Dictionary<string, string> after = new Dictionary<string, string>();
            StartPage.FetchSignatures(root, root, after);
            // Compares fresh signatures with the saved ones, so only the file changed since the
            // save is reported.
            Assert.Equal(new[] { "sub/b.drw" }, after.Where(file => MasterSignatures.Load(root).Files[file.Key] != file.Value).Select(file => file.Key));
        }

        /// <summary>A folder in the projects folder, with a drawing of the lines given.</summary>
        private static string Folder(string name, string drawing = null)
        {
            // Creates the folder under the projects folder. An existing folder is reused.
            string folder = Path.Combine(KnownFolderAPI.FolderProjects, name);
            Directory.CreateDirectory(folder);
            if (drawing != null)
                File.WriteAllText(Path.Combine(folder, "plan.drw"), drawing + "\n");
            return folder;
        }

        /// <summary>A project of one drawing whose text is the {name} parameter.</summary>
        internal static string Project(string name, string master = null)
        {
            // The drawing's text is {name}, so a template made from this project fills it in.
            string folder = Folder(name, "TEXT 0 1 1 {name}");
            // The project model is saved under the folder name plus .rbprojx, and the same name is
            // used to open it later.
            new RoburProjectModel { Name = name + ".rbprojx", MasterPath = master }.Save(URI.Parse(Path.Combine(folder, name + ".rbprojx")));
            if (master != null)
            {
                MasterSignatures signatures = new MasterSignatures();
                // With a master, the current files are recorded as signatures at once, so nothing
                // counts as changed until a file is edited.
                StartPage.FetchSignatures(URI.Parse(folder), URI.Parse(folder), signatures.Files);
                signatures.Save(URI.Parse(folder));
            }

            return folder;
        }

        private static void Open(string folder)
        {
            // Opens the project file named after its folder and asserts the open succeeded.
            Assert.True(TestApp.Run(() => AppCommon.OpenProject(URI.Parse(Path.Combine(folder, Path.GetFileName(folder) + ".rbprojx")), false)));
        }

        /// <summary>Opens New project from the File menu, waits for the template and names the project.</summary>
        internal static CreateNewRoburProjectDlg NewProjectDialog(string name, string template)
        {
            TestApp.Click(TestApp.Menu("File", "New Project..."));
            CreateNewRoburProjectDlg dlg = TestApp.WaitForForm<CreateNewRoburProjectDlg>();
            ComboBox templates = (ComboBox)DialogTests.Find(dlg, "cbTemplates");
            // Waits until the combo box lists an item whose text equals the template name, then
            // selects it.
            object item = TestApp.WaitFor(() => TestApp.Run(() => templates.Items.Cast<object>().FirstOrDefault(t => t.ToString() == template)));
            Assert.NotNull(item);
            TestApp.Run(() => templates.SelectedItem = item);
            DialogTests.Type(dlg, "tbName", name);
            return dlg;
        }

        /// <summary>Runs the page's handler of a user's action as the action would.</summary>
        internal static void Handler(StartPage page, string name, EventArgs e)
        {
            // Handlers are invoked with a null sender, so they must not depend on it.
            TestApp.Run(() => page.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, e }));
        }

        internal static T Field<T>(object owner, string name)
        {
            // Reads a private instance field declared on the object's own type.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>The texts of the projects list's row of the title.</summary>
        private static string[] Row(StartPage page, string title)
        {
            // Returns the row's subitem texts. Index 3 is the column the tests read as the project
            // type.
            return TestApp.Run(() => Field<ListView>(page, "lvProjects").Items.Cast<ListViewItem>().First(i => i.Text == title)
                .SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
        }

        private static void Select(StartPage page, string title)
        {
            TestApp.Run(() => Field<ListView>(page, "lvProjects").Items.Cast<ListViewItem>().First(i => i.Text == title).Selected = true);
        }

        /// <summary>
        /// Once the message boxes of the last action are closed, right-clicks the row and clicks
        /// the item of the menu that shows, all in one turn of the user interface.
        /// </summary>
        internal static void ProjectMenu(StartPage page, string title, string text)
        {
            // Waits until no message box from an earlier action is open, because the context menu
            // is driven through the page, which those boxes would block.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")) ? null : page));
            TestApp.Form.BeginInvoke(new Action(() =>
            {
                Field<ListView>(page, "lvProjects").Items.Cast<ListViewItem>().First(i => i.Text == title).Selected = true;
                // The right-click handler is called directly with a press at (10, 10) on the
                // selected row, and it fills the page's context menu.
                page.GetType().GetMethod("lvProjects_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0) });
                ContextMenuStrip menu = Field<ContextMenuStrip>(page, "contextMenuStrip1");
                // The menu is closed before its item is clicked, so the item's action, which may
                // open a dialog, runs with no menu open.
                menu.Close();
                menu.Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();
            }));
        }

        /// <summary>Waits for a message box and presses its button of the text.</summary>
        internal static void Answer(string button)
        {
            Form box = TestApp.WaitFor(() => TestApp.Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm")));
            Assert.NotNull(box);
            // Mnemonic ampersands are removed so a button like "&Yes" matches "Yes".
            TestApp.Run(() => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());
        }
    }
}
