/*
 * Tests the Project explorer and the project dialogs by building projects in the projects folder
 * and driving menus and tree nodes as a user would. Project creates a project named with this
 * instance's id, adds two drawings and opens it: plan, with a hidden marks layer, and site.
 * Explorer shows the explorer panel and reads its tree through reflection. Node, Click and Menu
 * wait for a node, send mouse events to its row and pick context menu items. Results are read back
 * from the files the dialogs save, and Dispose closes the project and the explorer after each
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.Core.ModelAttributes;
using Elvora.ApplicationPlatform.UserSettings.ProjectConfigurationSettings;
using Elvora.Cad.Layer;
using Elvora.Cad.View;
using Elvora.FoundationClasses;
using Elvora.Robur;
using Elvora.Robur.Controls;
using ProjectTreeControls;
using PropertyModel;
using Xunit;
using Env = Elvora.Robur.Environment.Environment;

namespace Program.Tests
{
    /// <summary>The Project explorer and the project dialogs, reached from the main window's menus and the explorer's.</summary>
    public class ExplorerTests : IDisposable
    {
        /// <summary>
        /// Six hex characters of a fresh GUID make each instance's project names unique, so
        /// projects left in the shared folder by other runs do not collide.
        /// </summary>
        private readonly string id = Guid.NewGuid().ToString("N").Substring(0, 6);

        public ExplorerTests()
        {
            // Every test needs the shared main window to exist.
            Assert.NotNull(TestApp.Form);
        }

        /// <summary>The project's windows and the explorer close, so the tabs of other tests have room.</summary>
        public void Dispose()
        {
            // The assignment sits inside the expression so that the lambda returns a value; the &&
            // runs it only when Close returns true.
            TestApp.Run(() => Env.App.Project.Close() && !(TestApp.Form.Windows["ProjectExplorer"].IsVisible = false));
        }

        [Fact]
        public void ExplorerOpensAModelFollowsANewOneAndMakesAConfigurationActive()
        {
            string folder = Project("Explorer");
            TreeControl tree = Explorer();
            // The root shows the model count: plan and site give (2).
            Assert.Equal("Explorer" + id + " (2)", TestApp.Run(() => tree.Nodes[0].Text));
            Click(tree, Node(tree, "site"), MouseButtons.Left);
            // Clicking site opens site.drw and makes its node the hot one.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => ActiveDrawing() == "site.drw" && tree.HotNode.Text == "site" ? tree : null)));

            // A drawing written into the folder after opening appears in the tree without a
            // reload, and the count rises to (3).
            File.WriteAllText(Path.Combine(folder, "bridge.drw"), "LINE deck 0 0 5 0\n");
            Assert.NotNull(Node(tree, "bridge"));
            Assert.Equal("Explorer" + id + " (3)", TestApp.Run(() => tree.Nodes[0].Text));

            // New under All Models adds Configuration 2; choosing its own item makes it active,
            // which shows as a font on its node and is recorded in the configurations file.
            Menu(tree, Node(tree, "All Models"), "New");
            Menu(tree, Node(tree, "Configuration 2"), "Configuration 2");
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => Node(tree, "Configuration 2").Font) != null ? tree : null));
            Assert.Equal("Configuration 2", ProjectConfigurationInfo.Load(Path.Combine(folder, RoburProject.ConfigurationsFile)).Single(c => c.Active).Name);
        }

        [Fact]
        public void StartPagePropertiesKeepTheCommentsAndDetachCutsTheProjectFromItsMaster()
        {
            // Two unopened projects, Copy having Main's project file as its master.
            string master = Project("Main", null, false);
            string working = Project("Copy", Path.Combine(master, "Main" + id + ".rbprojx"), false);
            StartPage page = TestApp.Form.StartPage;
            TestApp.Run(() => page.RefreshList(true));
            ProjectTests.ProjectMenu(page, "Copy" + id, "Properties");
            ProjectProperties dlg = TestApp.WaitForForm<ProjectProperties>();
            Assert.Equal("Master project: " + Path.Combine(master, "Main" + id + ".rbprojx"), DialogTests.Find(dlg, "cbIsMasterProject").Text);
            DialogTests.Type(dlg, "tbComments", "Second copy");
            // Detach asks for confirmation; after Yes, the master box is checked and Detach is
            // disabled.
            DialogTests.Press(dlg, "btnDetach");
            ProjectTests.Answer("Yes");
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => ((CheckBox)DialogTests.Find(dlg, "cbIsMasterProject")).Checked && !DialogTests.Find(dlg, "btnDetach").Enabled) ? dlg : null));
            DialogTests.Press(dlg, "OkAction");

            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible) ? null : dlg));
            // Reads the saved project: no master, the typed comments, and no master signatures
            // file left in the folder.
            RoburProjectModel model = RoburProjectModel.Load(URI.Parse(Path.Combine(working, "Copy" + id + ".rbprojx")));
            Assert.Null(model.MasterPath);
            Assert.Equal("Second copy", model.Comments);
            Assert.False(File.Exists(Path.Combine(working, MasterSignatures.FileName)));
        }

        [Fact]
        public void ModelsViewHidesUncheckedModelsUntilCheckedAgainAndTheSinglePickTakesOneModel()
        {
            Project("Models");
            TreeControl tree = Explorer();
            ModelsViewDlg dlg = ModelsView();
            // The rows are the project, its Robur.mdb, then the two drawings, all checked at
            // first.
            Assert.Equal(new[] { "Models" + id, "Robur.mdb", "plan", "site" }, TestApp.Run(() => Rows(dlg).Select(i => i.Text).ToArray()));
            Assert.True(TestApp.Run(() => Rows(dlg).All(i => i.Checked)));
            TestApp.Run(() => Rows(dlg).First(i => i.Text == "plan").Checked = false);
            DialogTests.Press(dlg, "OkAction");
            // OK removes the unchecked plan from the tree; the dialog lists it unchecked when
            // opened again.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => tree.Nodes[0].Nodes.Any(n => n.Text == "plan")) ? null : tree));

            dlg = ModelsView();
            Assert.Equal(new[] { "plan" }, TestApp.Run(() => Rows(dlg).Where(i => !i.Checked).Select(i => i.Text).ToArray()));
            TestApp.Run(() => Rows(dlg).First(i => i.Text == "plan").Checked = true);
            DialogTests.Press(dlg, "OkAction");
            Assert.NotNull(Node(tree, "plan"));

            IProjectModel[] models = TestApp.Run(() => AppCommon.CurrentProject.Models.ToArray());
            // The modal Execute runs through DialogTests.Start so the test can keep driving the
            // dialog; Finish yields the model it returns.
            Task<IProjectModel> picked = DialogTests.Start(() => { IProjectModel m = null; return ModelsViewDlg.Execute(model => true, models, ref m) ? m : null; });
            dlg = TestApp.WaitForForm<ModelsViewDlg>();
            // Checking both drawings, plan and site, is refused with the layers count message;
            // unchecking site then leaves plan, which is returned.
            TestApp.Run(() => { foreach (ListViewItem item in Rows(dlg)) item.Checked = item.Text != "Robur.mdb" && item.Text != "Models" + id; });
            DialogTests.Press(dlg, "OkAction");
            Assert.Equal(Elvora.ApplicationEnvironment.TtkStrings.DisableLayersCountErrorMessage, DialogTests.CloseMessage());
            Refused(dlg);
            TestApp.Run(() => Rows(dlg).First(i => i.Text == "site").Checked = false);
            DialogTests.Press(dlg, "OkAction");
            Assert.Equal("plan", DialogTests.Finish(picked).Name);
        }

        [Fact]
        public void ConfigurationLayerStatesAreKeptOnOkAppliedAndDroppedOnCancel()
        {
            string folder = Project("Config");
            TreeControl tree = Explorer();
            string file = Path.Combine(folder, RoburProject.ConfigurationsFile);
            // Cancel first, so the configurations file must not exist yet; then OK, which writes
            // it.
            foreach (bool ok in new[] { false, true })
            {
                Menu(tree, Node(tree, "All Models"), "Edit...");
                ModifyProjectConfigurationDlg dlg = TestApp.WaitForForm<ModifyProjectConfigurationDlg>();
                TreeControl models = (TreeControl)DialogTests.Find(dlg, "projectConfigurationTreeView");
                TestApp.Run(() => models.Nodes.First(n => n.Text == "plan").Expanded = true);
                Click(models, TestApp.Run(() => models.Nodes.First(n => n.Text == "plan").Nodes[0]), MouseButtons.Left);
                var grid = (Elvora.Controls.ObjectInspection.PropertyGrid.PropertyGrid)DialogTests.Find(dlg, "propertyGrid");
                // The layers of plan with their visibility; marks is hidden in plan.drw.
                Assert.Equal(new[] { "axis True", "marks False" }, TestApp.Run(() => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value).ToArray()));
                // Hides axis, the first layer state.
                TestApp.Run(() => ((ProjectConfigurationInfo.LayerStates)grid.InspectionObjects)[0].Visible = false);
                DialogTests.Type(dlg, "tbDescription", "Marks only");
                DialogTests.Press(dlg, ok ? "OkAction" : "CancelAction");
                // Waits until the dialog is hidden and its tree is disposed.
                Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible || !models.IsDisposed) ? null : dlg));
                Assert.Equal(ok, File.Exists(file));
            }

            ProjectConfigurationInfo kept = ProjectConfigurationInfo.Load(file).Single();
            Assert.Equal("Marks only", kept.Description);
            Assert.False(kept.Find("plan").LayerStatesType.Single(s => s.Layer == "axis").Visible);
            Click(tree, Node(tree, "plan"), MouseButtons.Left);
            // Opening plan applies the kept configuration, so axis becomes hidden in the view.
            Assert.Equal(VisibilityMode.Hidden, TestApp.Run(() => ((CadView)Env.App.ActiveDocument).Document.GetLayer("axis").Visibility));
        }

        [Fact]
        public void ModelVariablesListTheCustomOnesAndKeepAddedEditedAndDeletedOnes()
        {
            string folder = Project("Vars");
            string file = Path.Combine(folder, "plan.drw.variables");
            // Saved before the explorer opens: a stamp variable, txtBlock1, and a constant,
            // Author. Only the constant is listed, and the stamp shows in its own field.
            ModelAttribute.Save(file, new Dictionary<string, ModelAttribute>
            {
                { "txtBlock1", new StampModelAttribute("txtBlock1", new System.Drawing.Point(2, 3), new System.Drawing.PointF(0.5f, 1), 4, "Sheet 1") },
                { "Author", new ConstantModelAttribute("Author", "Ann", "Drawn by") }
            });
            TreeControl tree = Explorer();
            Click(tree, Node(tree, "plan"), MouseButtons.Right);
            ContextMenuStrip menu = ExplorerField<ContextMenuStrip>("contextMenu");
            // Queued with BeginInvoke so the test thread does not wait on the modal dialog that
            // the item opens.
            TestApp.Form.BeginInvoke(new Action(() => menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Variables...").PerformClick()));
            ModelVariablesDlg dlg = TestApp.WaitForForm<ModelVariablesDlg>();
            Assert.Equal("Sheet 1", SettingsTests.Text(dlg, "txtBlock1"));
            ListView list = (ListView)DialogTests.Find(dlg, "lvVariables");
            Assert.Equal(new[] { "Author Ann Drawn by" }, TestApp.Run(() => list.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray()));

            // The list sits on the second tab; Author is selected there and then removed.
            TestApp.Run(() => { ((TabControl)list.Parent.Parent).SelectedIndex = 1; list.Items[0].Selected = true; });
            DialogTests.Press(dlg, "btRemove");
            DialogTests.Press(dlg, "btAdd");
            ConstantAttributeDlg add = TestApp.WaitForForm<ConstantAttributeDlg>();
            DialogTests.Type(add, "tbName", "txtBlock2");
            DialogTests.Press(add, "OkAction");
            // The name txtBlock2 is refused as taken, and the add dialog stays open.
            Assert.Equal("A variable named 'txtBlock2' exists already.", DialogTests.CloseMessage());
            Refused(add);
            DialogTests.Type(add, "tbName", "Checker");
            DialogTests.Type(add, "tbValue", "Bob");
            DialogTests.Press(add, "OkAction");
            DialogTests.Type(dlg, "txtBlock1", "Sheet 2");
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => list.Items.Count == 1 && list.Items[0].Text == "Checker") ? list : null));
            DialogTests.Press(dlg, "OkAction");

            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible) ? null : dlg));
            Dictionary<string, ModelAttribute> kept = ModelAttribute.Load(file);
            Assert.False(kept.ContainsKey("Author"));
            Assert.Equal("Bob", ((ConstantModelAttribute)kept["Checker"]).ValueAsString);
            StampModelAttribute stamp = (StampModelAttribute)kept["txtBlock1"];
            // The point prints as {X=2,Y=3}; the cell and style 4 are kept from the saved stamp,
            // and only the value changes.
            Assert.Equal("Sheet 2 {X=2,Y=3} 4", stamp.ValueAsString + " " + stamp.Cell + " " + stamp.Style);
        }

        [Fact]
        public void OpenModelPicksAModelFromTheProjectListAndOpensIt()
        {
            string folder = Project("List");
            // The file of plan is made a day older, and the list is expected as site then plan, so
            // Items[1] is plan.
            File.SetLastWriteTimeUtc(Path.Combine(folder, "plan.drw"), DateTime.UtcNow.AddDays(-1));
            TestApp.Click(TestApp.Menu("File", "Open Model..."));
            ProjectDialogs.ProjectListDlg dlg = TestApp.WaitForForm<ProjectDialogs.ProjectListDlg>();
            ListView list = (ListView)DialogTests.Find(dlg, "lvProjects");
            Assert.Equal(new[] { "site", "plan" }, TestApp.Run(() => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
            TestApp.Run(() => list.Items[1].Selected = true);
            DialogTests.Press(dlg, "OkAction");
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => ActiveDrawing() == "plan.drw" && !dlg.Visible) ? dlg : null));
        }

        [Fact]
        public void DieselExpressionsReachTheProjectFunctions()
        {
            Project("Diesel");
            DateTime now = DateTime.Now;
            // The expected result: Year and Month as numbers, MonthOfYear and dayofweek as names,
            // n=2, the process session id as s, a quoted format applied to the date, and the
            // unknown Nope left as $(Nope)??.
            string text = TestApp.Run(() => Projects.DieselScopeHost.CreateEngine().Evaluate("$(Year)-$(Month) $(Date,$(Year)) $(MonthOfYear)/$(dayofweek) n=$(Number) s=$(SessionNumber) $(Date,\"yyyy,MM\") $(Nope,1)"));
            Assert.Equal(string.Format("{0}-{1} {0} {2}/{3} n=2 s={4} {0},{5:MM} $(Nope)??", now.Year, now.Month, now.ToString("MMMM"), now.ToString("dddd"),
                System.Diagnostics.Process.GetCurrentProcess().SessionId, now), text);
        }

        [Fact]
        public void ExportWritesTheProjectUnderItsNameOrAGoogleEarthFileAndTellsATakenName()
        {
            string folder = Project("Export"), target = Path.GetDirectoryName(folder);
            // The expected message for each try: the first export writes an Out folder, the second
            // under the same name is refused as taken, and the third writes a .kml file.
            string[] told = { "The project is exported to " + Path.Combine(target, "Out" + id) + ".", string.Format(Elvora.Robur.Properties.Resources.sErrorProjectExists, "Out" + id),
                "The project is exported to " + Path.Combine(target, "Out" + id + ".kml") + "." };
            for (int i = 0; i < told.Length; i++)
            {
                // i / 2 maps tries 0 and 1 to format 0, the project, and try 2 to format 1, the
                // KML file.
                int format = i / 2;
                TestApp.Click(TestApp.Menu("File", "Export Project..."));
                ExportProjectDlg dlg = TestApp.WaitForForm<ExportProjectDlg>();
                // The path starts as the folder that holds the project folder.
                Assert.Equal(target, SettingsTests.Text(dlg, "tbPath"));
                DialogTests.Type(dlg, "tbName", "Out" + id);
                TestApp.Run(() => ((ComboBox)DialogTests.Find(dlg, "cbFormat")).SelectedIndex = format);
                DialogTests.Press(dlg, "OkAction");
                Assert.Equal(told[i], DialogTests.CloseMessage());
            }

            // The exported project file carries the new name.
            Assert.Equal("Out" + id + ".rbprojx", RoburProjectModel.Load(URI.Parse(Path.Combine(target, "Out" + id, "Out" + id + ".rbprojx"))).Name);
            XNamespace kml = "http://www.opengis.net/kml/2.2";
            XElement plan = XDocument.Load(Path.Combine(target, "Out" + id + ".kml")).Descendants(kml + "Folder").First(f => f.Element(kml + "name").Value == "plan");
            // Each placemark of plan as its geometry element and coordinates: the axis line, the
            // point, and the text Start. The point and Start sit on the hidden marks layer yet are
            // still exported.
            Assert.Equal(new[] { "LineString 0,0,0 10,10,0", "Point 5,5,0", "Point 1,1,0 Start" }, plan.Elements(kml + "Placemark").Select(p =>
                p.Elements().Last().Name.LocalName + " " + p.Elements().Last().Value + (p.Element(kml + "name").Value == "Start" ? " Start" : "")).ToArray());
        }

        /// <summary>A project of two drawings in the projects folder, opened unless asked not to.</summary>
        private string Project(string name, string master = null, bool open = true)
        {
            // ProjectTests.Project makes the project folder, tied to a master project file when
            // one is given.
            string folder = ProjectTests.Project(name + id, master);
            File.WriteAllText(Path.Combine(folder, "plan.drw"), "LAYER axis\nLAYER marks hidden\nLINE axis 0 0 10 10\nPOINT marks 5 5\nTEXT marks 1 1 Start\n");
            File.WriteAllText(Path.Combine(folder, "site.drw"), "LINE ground 0 0 20 0\n");
            if (open)
                Assert.True(TestApp.Run(() => AppCommon.OpenProject(URI.Parse(Path.Combine(folder, name + id + ".rbprojx")), false)));
            return folder;
        }

        private static TreeControl Explorer()
        {
            TestApp.Run(() => TestApp.Menu("View", "Project Explorer").PerformClick());
            return ExplorerField<TreeControl>("treeview");
        }

        private static T ExplorerField<T>(string name)
        {
            // Reads a private instance field of the main window's explorer.
            return (T)typeof(ProjectExplorer).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(TestApp.Form.ProjectPanels.Explorer);
        }

        /// <summary>Waits for the node of the text in the tree.</summary>
        private static PropertyNode Node(TreeControl tree, string text)
        {
            // Null until a node anywhere in the tree has this text, so a node added later is
            // waited for.
            return TestApp.WaitFor(() => TestApp.Run(() => Flatten(tree.Nodes).FirstOrDefault(n => n.Text == text)));
        }

        private static IEnumerable<PropertyNode> Flatten(IEnumerable<PropertyNode> nodes)
        {
            // Depth first, each node before its children.
            return nodes.SelectMany(n => new[] { n }.Concat(Flatten(n.Nodes)));
        }

        /// <summary>Presses and releases the button on the node's row, as the user's click.</summary>
        private static void Click(TreeControl tree, PropertyNode node, MouseButtons button)
        {
            TestApp.Run(() =>
            {
                // Lays the tree out first so the node's bounds are current.
                tree.PerformLayout();
                System.Drawing.Rectangle bounds = tree.GetNodeBounds(node);
                // A point inside the row, offset from its left edge, with a click count of one.
                MouseEventArgs e = new MouseEventArgs(button, 1, bounds.X + 20, bounds.Y + 5, 0);
                // Calls the protected handlers in the order of a real click: down, up, click.
                foreach (string handler in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { e });
            });
        }

        /// <summary>Right-clicks the node and chooses the item of the menu that shows.</summary>
        private static void Menu(TreeControl tree, PropertyNode node, string text)
        {
            Click(tree, node, MouseButtons.Right);
            ContextMenuStrip menu = ExplorerField<ContextMenuStrip>("contextMenu");
            TestApp.Form.BeginInvoke(new Action(() =>
            {
                // The menu opened by the right click is closed before its item is clicked.
                menu.Close();
                menu.Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();
            }));
        }

        /// <summary>Waits until the dialog, whose OK was refused, is open for another try.</summary>
        private static void Refused(Form dlg)
        {
            // A DialogResult of None while the form is still visible means OK was rejected.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible && dlg.DialogResult == DialogResult.None) ? dlg : null));
        }

        private static ModelsViewDlg ModelsView()
        {
            TestApp.Click(TestApp.Menu("View", "Models..."));
            return TestApp.WaitForForm<ModelsViewDlg>();
        }

        private static ListViewItem[] Rows(ModelsViewDlg dlg)
        {
            // Searches all nested child controls, since the list view is not a direct child.
            return ((ListView)dlg.Controls.Find("_view", true)[0]).Items.Cast<ListViewItem>().ToArray();
        }

        private static string ActiveDrawing()
        {
            CadView view = Env.App.ActiveDocument as CadView;
            // The active drawing's name, or null when the active document is not a drawing.
            return view == null ? null : view.Document.Name;
        }
    }
}
