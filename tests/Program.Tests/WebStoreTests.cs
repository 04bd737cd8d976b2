/*
 * Runs the web file store end to end: each test starts its own store server in a temporary folder
 * on a free loopback port and points the Start page at it through a saved setting, which Dispose
 * removes again. The tests drive real dialogs and menus on the UI thread and answer the login
 * dialog. A second login, sent over plain HTTP, locks and unlocks paths and reads the store's
 * status codes. Two tests call the private index reader and the rolling-hash patch writer and
 * reader by reflection, and one drives the script object behind the cloud panel's browser.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using App.Templates;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.FoundationClasses;
using Elvora.Robur;
using Elvora.Robur.Controls;
using WebFileSystem;
using Xunit;

namespace Program.Tests
{
    /// <summary>The web file store on the Start page, in the project dialogs and its rules, against the store's stand-in; the cloud panel.</summary>
    public class WebStoreTests : IDisposable
    {
        /// <summary>
        /// A short random suffix keeps the project names of separate tests from clashing in the
        /// shared projects folder and on the store.
        /// </summary>
        private readonly string id = Guid.NewGuid().ToString("N").Substring(0, 6);
        private readonly string folder = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N"));
        private readonly WebStoreServer server;
        private readonly string address;

        /// <summary>A store of its own for each test, at a free port, with ann and bob and a folder Shared.</summary>
        public WebStoreTests()
        {
            Assert.NotNull(TestApp.Form);
            Directory.CreateDirectory(Path.Combine(folder, "Shared"));
            // Binding port 0 lets the system pick a free port; the probe is stopped so the store
            // can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The store accepts two logins, each given as name:password; the second plays another
            // user who holds locks.
            server = new WebStoreServer(folder, port, new[] { "ann:pw", "bob:pw2" });
            server.Start();
            address = "http://127.0.0.1:" + port + "/";
            // With the address saved, the Start page lists the store among its places.
            TestApp.Run(() => RootDataSave.Current.SetString(StartPage.StoreAddressSetting, address));
        }

        /// <summary>The store goes; the Start page shows the projects folder, and no project waits to send its changes.</summary>
        public void Dispose()
        {
            server.Dispose();
            TestApp.Run(delegate
            {
                RootDataSave.Current.RemoveString(StartPage.StoreAddressSetting);
                // Clearing Store keeps a project left open from sending its changes to a store
                // that is gone.
                if (AppCommon.CurrentProject != null)
                    AppCommon.CurrentProject.Store = null;
                // The selected path is reset so that the list shows the projects folder again
                // after refreshing.
                ProjectTests.Field<System.Collections.IList>(TestApp.Form.StartPage, "m_SelectedPath").Clear();
                TestApp.Form.StartPage.RefreshList(true);
            });
        }

        [Fact]
        public void TheStoreIsListedAndAProjectMadeThereIsOpenedLockedSavedAndOpenedOfflineFromTheCache()
        {
            StartPage page = TestApp.Form.StartPage;
            TestApp.Run(() => page.RefreshList(true));
            ListView drives = ProjectTests.Field<ListView>(page, "lvDrives");
            // The store is the last entry of the places list; selecting it here is what lets the
            // double-click below open it.
            Assert.Equal("Web store " + new Uri(address).Authority, TestApp.Run(() => { drives.Items[drives.Items.Count - 1].Selected = true; return drives.Items[drives.Items.Count - 1].Text; }));
            // BeginInvoke leaves the UI thread free so the test can answer the login dialog that
            // opening raises.
            TestApp.Form.BeginInvoke(new Action(() => ProjectTests.Handler(page, "LvDrives_DoubleClick", EventArgs.Empty)));
            LogIn("ann", "wrong");
            // A wrong password yields this message, and after it closes the login is asked for
            // again.
            Assert.Equal("The web store " + address + " refused the login.", DialogTests.CloseMessage());
            LogIn("ann", "pw");
            ListView projects = ProjectTests.Field<ListView>(page, "lvProjects");
            // Sub-item 3 holds the kind, so the check finds the store's Shared folder listed as a
            // folder.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => projects.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == "Shared" && i.SubItems[3].Text == "Folder"))));

            string source = ProjectTests.Project("Source" + id);
            // The source project is exported as a template so the new-project dialog can base the
            // new project on it.
            TestApp.Run(() => TemplateUtilities.ExportTemplate(new Elvora.ApplicationPlatform.Project(URI.Parse(Path.Combine(source, "Source" + id + ".rbprojx")))));
            CreateNewRoburProjectDlg dlg = ProjectTests.NewProjectDialog("Bridge" + id, "Source" + id);
            ChooseStore(dlg);
            DialogTests.Press(dlg, "OkAction");
            string stored = Path.Combine(folder, "Bridge" + id);
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => AppCommon.CurrentProject != null && AppCommon.CurrentProject.Project.Name == "Bridge" + id && AppCommon.CurrentProject.IsRemote) ? dlg : null));
            // The drawing file comes from the template with the project name written in, and is
            // already on the store.
            Assert.Equal("TEXT 0 1 1 Bridge" + id + "\n", File.ReadAllText(Path.Combine(stored, "plan.drw")));
            // 423 means the path is locked, here by the first login, which has the new project
            // open, so the second login cannot take it.
            Assert.Equal(423, Post("lock", "/Bridge" + id, "bob:pw2"));

            // A line drawn in the cache's copy goes to the store with Save as, the comments too.
            RoburProject created = TestApp.Run(() => AppCommon.CurrentProject);
            // The change is written to the local cache copy only; the store gets it with the next
            // save.
            File.AppendAllText(Path.Combine(created.URI.LocalPath, "plan.drw"), "LINE 0 5 5 6 6\n");
            TestApp.Click(TestApp.Menu("File", "Save Project As..."));
            dlg = TestApp.WaitForForm<CreateNewRoburProjectDlg>();
            ChooseStore(dlg);
            DialogTests.Type(dlg, "tbComments", "Widened");
            DialogTests.Press(dlg, "OkAction");
            // Save As opens a new project object, so waiting until the current one differs from
            // created shows the save has finished.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => AppCommon.CurrentProject != created && AppCommon.CurrentProject.Store != null) ? dlg : null));
            Assert.EndsWith("LINE 0 5 5 6 6\n", File.ReadAllText(Path.Combine(stored, "plan.drw")));
            Assert.Equal("Widened", RoburProjectModel.Load(URI.Parse(Path.Combine(stored, "Bridge" + id + ".rbprojx"))).Comments);
            Assert.Equal(423, Post("lock", "/Bridge" + id, "bob:pw2"));

            // The project's own file changed in the cache goes to the store when the project closes.
            TestApp.Click(TestApp.Menu("File", "Project Properties..."));
            ProjectProperties properties = TestApp.WaitForForm<ProjectProperties>();
            DialogTests.Type(properties, "tbComments", "Narrowed");
            DialogTests.Press(properties, "OkAction");
            // The wait ends only once the properties form is no longer visible.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => properties.Visible) ? null : properties));
            // Closing sends the changed project file to the store and releases the lock, which is
            // why the second login can then lock (200) and unlock again.
            Assert.True(TestApp.Run(() => AppCommon.CloseProject()));
            Assert.Equal("Narrowed", RoburProjectModel.Load(URI.Parse(Path.Combine(stored, "Bridge" + id + ".rbprojx"))).Comments);
            Assert.Equal(200, Post("lock", "/Bridge" + id, "bob:pw2"));
            Assert.Equal(200, Post("unlock", "/Bridge" + id, "bob:pw2"));
            // With the store down, opening read-only must succeed from the cached copy alone and
            // still carry the last comments.
            server.Dispose();
            Assert.True(TestApp.Run(() => AppCommon.OpenProject(URI.Parse(address + "Bridge" + id + "/Bridge" + id + ".rbprojx"), true)));
            Assert.Equal("Bridge" + id, TestApp.Run(() => AppCommon.CurrentProject.Project.Name));
            Assert.Equal("Narrowed", RoburProjectModel.Load(TestApp.Run(() => AppCommon.CurrentProject.Project.URI)).Comments);
        }

        [Fact]
        public void AnotherUsersLockKeepsAProjectFromOpeningForWritingButNotReadOnly()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Dam" + id));
            // A project is put straight into the store's folder, then locked by the second login
            // before the app tries to open it.
            new RoburProjectModel { Name = "Dam" + id + ".rbprojx" }.Save(URI.Parse(Path.Combine(folder, "Dam" + id, "Dam" + id + ".rbprojx")));
            Assert.Equal(200, Post("lock", "/Dam" + id, "bob:pw2"));
            URI project = URI.Parse(address + "Dam" + id + "/Dam" + id + ".rbprojx");

            // Opening for writing runs into the lock; it runs via BeginInvoke so the test can
            // answer the login and the message.
            TestApp.Form.BeginInvoke(new Action(() => AppCommon.OpenProject(project, false)));
            LogIn("ann", "pw");
            // The message names the lock holder and its client header, which Post sets to the same
            // text the app uses.
            Assert.Contains("/Dam" + id + " is locked by bob (Robur on " + Environment.MachineName + ").", DialogTests.CloseMessage());
            Assert.True(TestApp.Run(() => AppCommon.OpenProject(project, true)));
            // Read-only opening attaches no store, so nothing will be sent back.
            Assert.Null(TestApp.Run(() => AppCommon.CurrentProject.Store));
            Assert.Equal("Dam" + id, TestApp.Run(() => AppCommon.CurrentProject.Project.Name));
        }

        [Fact]
        public void TheIndexReadsEachNodeWithItsRecordsAndManifestSkippingWhatItDoesNotKnowAndIncompleteNodes()
        {
            // The first node carries an unknown nested key, a record, records and info; the second
            // lacks the fields a complete node needs; the third is a directory with a null record
            // and empty records.
            string json = "[{\"name\":\"plan.drw\",\"path\":\"/P/plan.drw\",\"extra\":{\"a\":[1,{\"b\":2}]},\"hash2\":\"ab\",\"depth\":1,\"modified\":\"2026-01-02T03:04:05\","
                + "\"record\":{\"length\":12,\"checksum\":\"ab\",\"offset\":4},\"records\":[{\"checksum\":\"aa\",\"length\":10},{\"checksum\":\"ab\"}],"
                + "\"info\":{\"revision\":2,\"author\":\"ann\",\"comment\":\"wider\",\"timestamp\":\"2026-01-02T03:04:05\"},\"isDirectory\":false},"
                + "{\"name\":\"no-hash.drw\",\"path\":\"/P/no-hash.drw\"},{\"name\":\"P\",\"path\":\"/P\",\"isDirectory\":true,\"record\":null,\"records\":[]}]";
            // ReadIndex has an out parameter, which reflection hands back in the second slot of
            // this array.
            object[] arguments = { new MemoryStream(Encoding.UTF8.GetBytes(json)), null };
            WebFileScheme.ResourceNode first = (WebFileScheme.ResourceNode)typeof(WebFileScheme.ResourceNode).GetMethod("ReadIndex", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, arguments);
            WebFileScheme.ResourceNode[] nodes = (WebFileScheme.ResourceNode[])arguments[1];

            // The incomplete no-hash.drw node is dropped, so only two nodes come back, in input
            // order.
            Assert.Equal(new[] { "/P/plan.drw", "/P" }, nodes.Select(n => n.Path));
            Assert.Same(nodes[0], first);
            Assert.Equal(new object[] { "ab", 1, new DateTime(2026, 1, 2, 3, 4, 5), false }, new object[] { first.Hash2, first.Depth, first.Modified, first.IsDirectory });
            Assert.Equal(new object[] { 12L, 4L, "ab" }, new object[] { first.Record.Length, first.Record.Offset, first.Record.Checksum });
            // A record without a length reads as length 0.
            Assert.Equal(new[] { "aa:10", "ab:0" }, first.Records.Select(r => r.Checksum + ":" + r.Length));
            // Info's string form is its comment.
            Assert.Equal(new object[] { 2, "ann", "wider" }, new object[] { first.Info.Revision, first.Info.Author, first.Info.ToString() });
            Assert.True(nodes[1].IsDirectory);
            Assert.Null(nodes[1].Record);
            Assert.Empty(nodes[1].Records);
        }

        [Fact]
        public void APatchMadeByTheRollingHashRebuildsTheNewContentFromTheOldAndADamagedOneIsRefused()
        {
            byte[] old = new byte[20000];
            new Random(16).NextBytes(old);
            // changed holds 3 new bytes, then old bytes 0–9000 shifted by 3, then 500 zero bytes
            // in place of old 9000–9500, then old 9500–17500: 17503 bytes in all.
            byte[] changed = new byte[] { 1, 2, 3 }.Concat(old.Take(9000)).Concat(new byte[500]).Concat(old.Skip(9500).Take(8000)).ToArray();
            Type node = typeof(WebFileScheme.ResourceNode);
            // The basis wraps the whole old content for the writer to match blocks against.
            object basis = Activator.CreateInstance(typeof(WebFileScheme).GetNestedType("PatchBuffer", BindingFlags.NonPublic), old, 0, old.Length);
            MemoryStream patch = new MemoryStream();
            // Old blocks 0–3 match at offset 3, block 4 is broken by the zeros and blocks 5–7
            // match again. The literal bytes are then the 3 in front, 808 + 500 + 740 = 2048
            // around the zeros, and the last 1116 after block 7, a floor of 3167 that the range
            // below checks.
            node.GetMethod("WritePatch", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { changed, basis, patch, 2048 });
            // ApplyPatch gets the old content, the patch, the target, ten block offsets 0, 2048 …
            // 18432 covering the old 20000 bytes, the new length and the block size, and it
            // returns the hash of what it wrote.
            Func<byte[], MemoryStream, string> apply = (data, target) => (string)node.GetMethod("ApplyPatch", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { new MemoryStream(old), new MemoryStream(data), target, Enumerable.Range(0, 10).Select(i => i * 2048L).ToArray(), (long)changed.Length, 2048 });

            // The blocks moved by the three bytes in front are found, so little more than the new bytes goes.
            Assert.InRange(patch.Length, 3 + 2048 + 1116, 3400);
            MemoryStream rebuilt = new MemoryStream();
            // The returned string must equal the lowercase hex MD5 of the new content, and the
            // written bytes must equal that content too.
            Assert.Equal(BitConverter.ToString(MD5.Create().ComputeHash(changed)).Replace("-", "").ToLowerInvariant(), apply(patch.ToArray(), rebuilt));
            Assert.Equal(changed, rebuilt.ToArray());

            byte[] damaged = patch.ToArray();
            // Flipping one bit in the patch makes ApplyPatch throw InvalidDataException, which
            // reflection wraps in TargetInvocationException.
            damaged[1] ^= 1;
            Assert.IsType<InvalidDataException>(Assert.Throws<TargetInvocationException>(() => apply(damaged, new MemoryStream())).InnerException);
        }

        [Fact]
        public void TheCloudPanelsScriptSignsUpShowsTheStoreAndSkipsThePanelForGood()
        {
            StartPage page = TestApp.Form.StartPage;
            Marketing marketing = ProjectTests.Field<Marketing>(page, "marketing");
            WebBrowser browser = ProjectTests.Field<WebBrowser>(marketing, "webBrowser");
            Scripting script = TestApp.Run(() => (Scripting)browser.ObjectForScripting);
            // The browser sits in the marketing panel inside the news box and has loaded no page,
            // so the script methods are called directly.
            Assert.True(TestApp.Run(() => browser.Parent == marketing && marketing.Parent == ProjectTests.Field<Control>(page, "gpNews") && browser.Url == null));

            // signup asks for a login; BeginInvoke lets the test answer it.
            TestApp.Form.BeginInvoke(new Action(script.signup));
            LogIn("ann", "pw");
            Label store = ProjectTests.Field<Label>(page, "tbId");
            // After signing up, the account label shows the store's host and the name label shows
            // the login.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => store.Text) == "127.0.0.1" ? store : null));
            Assert.Equal("ann", TestApp.Run(() => ProjectTests.Field<Label>(page, "tbName").Text));

            TestApp.Run(() => script.cloud());
            Assert.Equal(address, TestApp.Run(() => ProjectTests.Field<ToolStripLabel>(page, "tbAddress").Text));
            Assert.Contains("Shared", TestApp.Run(() => ProjectTests.Field<ListView>(page, "lvProjects").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));

            // Skipping hides the panel and saves the skip setting as the string true; the setting
            // is removed right after so that other tests still see the panel.
            TestApp.Run(() => script.skeep());
            Assert.False(TestApp.Run(() => marketing.Visible));
            Assert.Equal("true", TestApp.Run(() => { string skipped; RootDataSave.Current.TryGetString(Marketing.SkippedSetting, out skipped); RootDataSave.Current.RemoveString(Marketing.SkippedSetting); return skipped; }));
        }

        /// <summary>Types the login into the login dialog the store asked for and presses OK.</summary>
        private static void LogIn(string login, string password)
        {
            // The dialog may come from a call started with BeginInvoke, so it is waited for rather
            // than expected at once.
            LoginPasswordDlg dlg = TestApp.WaitForForm<LoginPasswordDlg>();
            Assert.True(dlg != null, "the store asked for no login");
            DialogTests.Type(dlg, "tbLogin", login);
            DialogTests.Type(dlg, "tbPassword", password);
            DialogTests.Press(dlg, "OkAction");
        }

        /// <summary>Once the project dialog has filled its lists, chooses the store, the last place of its tree.</summary>
        private static void ChooseStore(CreateNewRoburProjectDlg dlg)
        {
            ComboBox types = (ComboBox)DialogTests.Find(dlg, "cbTemplateType");
            TreeView places = (TreeView)DialogTests.Find(dlg, "tvDrives");
            // The template types fill in together with the places, and until then the tree may
            // lack the store entry.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => types.Items.Count > 0 ? places : null)));
            TestApp.Run(() => places.SelectedNode = places.Nodes[places.Nodes.Count - 1]);
        }

        /// <summary>What the store answers another program signed in with the login: a change of the path.</summary>
        private int Post(string action, string path, string login)
        {
            // The path goes as an escaped query parameter, and the action names the store's
            // endpoint.
            HttpWebRequest request = WebRequest.CreateHttp(address + action + "?path=" + Uri.EscapeDataString(path));
            request.Method = "POST";
            request.ContentLength = 0;
            // Basic authorization carries the name:password pair in Base64, as another client
            // would send it.
            request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(login));
            request.Headers["X-Client"] = "Robur on " + Environment.MachineName;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    return (int)response.StatusCode;
            }
            catch (WebException e)
            {
                // Error statuses such as 423 arrive as a WebException, so the code is read from
                // its response.
                return (int)((HttpWebResponse)e.Response).StatusCode;
            }
        }
    }
}
