/*
 * Shows the application's start page: a coloured header with the signed-in user, a list of recent
 * projects, a news feed, and a browser of projects on the local projects folder and other drives.
 * m_SelectedPath is a stack of drive and folder references, and its last item is the folder being
 * shown. RefreshList and RefreshProjectsList read that folder into m_Entries through ReadEntry,
 * sort the entries with CompareProjects, and fill the list view from them. Project actions from
 * the context menu run through Perform, which reports file errors and then reads the list again.
 * Colour properties discard the cached background bitmap, and GroundImage paints it again on
 * demand.
 */
namespace Elvora.Robur.Controls
{
    using Imaging;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Windows.Forms;
    using Elvora.ApplicationPlatform.Core;
    using Elvora.ApplicationPlatform.Core.FileManager;
    using Elvora.Controls.Common;
    using Elvora.FoundationClasses;
    using Elvora.FoundationClasses.Diesel;
    using ThreadState = System.Threading.ThreadState;
    using System.Resources;
    using System.Linq;
    using Elvora.ApplicationEnvironment;
    using Elvora.ApplicationPlatform.Errors;
    using Elvora.ApplicationPlatform.UserSettings;
    using Elvora.Robur.UltimateTools;
    using Elvora.Robur.UserSettings;

    internal partial class StartPage : UserControl
    {
        /// <summary>
        /// Palettes of five colours each: header gradient start and end, caption font colour, and
        /// ground gradient start and end. The constructor applies the Road set.
        /// </summary>
        private static readonly Color RoadStartGradient = Color.FromArgb(15, 72, 129);
        private static readonly Color RoadEndGradient = Color.FromArgb(82, 127, 154);
        private static readonly Color RoadFontColor = SystemColors.Highlight;
        private static readonly Color RoadGroundStartColor = Color.FromArgb(181, 196, 196);
        private static readonly Color RoadGroundEndColor = Color.FromArgb(225, 231, 231);
        private static readonly Color RailStartGradient = Color.FromArgb(58, 46, 90);
        private static readonly Color RailEndGradient = Color.FromArgb(156, 148, 173);
        private static readonly Color RailFontColor = Color.FromArgb(134, 119, 156);
        private static readonly Color RailGroundStartColor = Color.FromArgb(244, 244, 245);
        private static readonly Color RailGroundEndColor = Color.FromArgb(244, 244, 245);
        private static readonly Color SurveyStartGradient = Color.FromArgb(27, 37, 114);
        private static readonly Color SurveyEndGradient = Color.FromArgb(72, 97, 199);
        private static readonly Color SurveyFontColor = Color.FromArgb(76, 119, 146);
        private static readonly Color SurveyGroundStartColor = Color.FromArgb(241, 245, 247);
        private static readonly Color SurveyGroundEndColor = Color.FromArgb(241, 245, 247);
        private static readonly Color FullStartGradient = Color.FromArgb(42, 133, 0);
        private static readonly Color FullEndGradient = Color.FromArgb(151, 201, 97);
        private static readonly Color FullFontColor = Color.FromArgb(104, 130, 91);
        private static readonly Color FullGroundStartColor = Color.FromArgb(236, 245, 232);
        private static readonly Color FullGroundEndColor = Color.FromArgb(236, 245, 232);
        private static readonly Color CulvertsStartGradient = Color.FromArgb(19, 28, 0);
        private static readonly Color CulvertsEndGradient = Color.FromArgb(89, 74, 26);
        private static readonly Color CulvertsFontColor = Color.FromArgb(101, 64, 164);
        private static readonly Color CulvertsGroundStartColor = Color.FromArgb(195, 174, 132);
        private static readonly Color CulvertsGroundEndColor = Color.FromArgb(246, 242, 223);
        private static readonly Color PipesStartGradient = Color.FromArgb(24, 0, 28);
        private static readonly Color PipesEndGradient = Color.FromArgb(19, 28, 0);
        private static readonly Color PipesFontColor = Color.FromArgb(101, 64, 164);
        private static readonly Color PipesGroundStartColor = Color.FromArgb(171, 130, 196);
        private static readonly Color PipesGroundEndColor = Color.FromArgb(239, 221, 246);
        private static readonly Color GenplanStartGradient = Color.FromArgb(23, 122, 30);
        private static readonly Color GenplanEndGradient = Color.FromArgb(9, 52, 13);
        private static readonly Color GenplanFontColor = Color.FromArgb(76, 119, 146);
        private static readonly Color GenplanGroundStartColor = Color.FromArgb(241, 245, 247);
        private static readonly Color GenplanGroundEndColor = Color.FromArgb(241, 245, 247);
        /// <summary>
        /// Current colours behind the five public colour properties. Each setter also calls
        /// OnColorsChanged.
        /// </summary>
        private Color m_HeaderStartGradient;
        private Color m_HeaderEndGradient;
        private static object SyncRoot;
        /// <summary>
        /// Direction applied by CompareProjects. Toggled by lvProjects_ColumnClick.
        /// </summary>
        private SortDirection m_SortOrder;
        /// <summary>
        /// The path being browsed. The first item is a drive and each later item is a folder opened
        /// inside the previous one. CurrentFolder reads the last item, so RefreshList makes sure
        /// the list is never empty before a read.
        /// </summary>
        private List<DriveReference> m_SelectedPath;
        private bool m_Recreated;
        /// <summary>
        /// Recent-project links now in gpRecentProjects. This is null until CreateProjectsLinks
        /// runs, which is why OnLayout falls back to an empty list.
        /// </summary>
        private List<ProjectLink> m_ProjectsLinks = null;
        /// <summary>
        /// Cached background of the whole client area. It is set back to null whenever its size or
        /// colours no longer fit, and GroundImage builds it again.
        /// </summary>
        private Bitmap m_GroundBitmap;
        private Bitmap m_TextBitmap;
        private IContainer components = null;
        private GroupPanel gpRecentProjects;
        private Label lnkOpenProject;
        private Label lnkCreateProject;
        private GroupPanel gpNews;
        private VScrollBar scroll;
        internal Rss rss;
        private GroupPanel gpMain;
        private FileListView lvProjects;
        private ColumnHeader chTitle;
        private ColumnHeader chDescription;
        private ColumnHeader chModifed;
        private Button btnOpenProject;
        private Label lHello;
        private Button btnSettings;
        private Button btnCreateProject;
        private Button btnCreateFolder;
        private Button btnExit;
        private FileListView lvDrives;
        private System.Windows.Forms.ImageList largeIcons;
        private ToolStrip toolStrip;
        private ToolStripButton tbUp;
        private ToolStripLabel tbAddress;
        private ToolStripProgressBar progressBar;
        private ImageList smallIcons;
        private ColumnHeader chType;
        private PictureBox avatar;
        private Label tbId;
        private Label tbName;
        private LinkLabel lnkEnter;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tbExit;
        private Color m_FontColor;
        private Color m_StartGradient;
        private Color m_EndGradient;
        /// <summary>The column the projects list is sorted by.</summary>
        private int m_SortColumn;
        /// <summary>
        /// Rows read from CurrentFolder. Re-sorting uses this list without reading the disk again.
        /// </summary>
        private readonly List<ProjectEntry> m_Entries = new List<ProjectEntry>();
        /// <summary>The login signed in with and the host of the store it was for; null before signing in.</summary>
        private string m_Login;
        /// <summary>
        /// Host of the store address that the login came from. It is shown only while m_Login is
        /// set.
        /// </summary>
        private string m_Store;
        /// <summary>The user settings strings that hold the news feed's and the web store's addresses.</summary>
        internal const string NewsSetting = "NewsFeed";
        internal const string StoreAddressSetting = "WebStoreAddress";
        /// <summary>The folder of a project that holds its settings.</summary>
        private const string SettingsFolder = "Settings";
        /// <summary>
        /// Height in pixels of the gradient header band. The labels and avatar are centred
        /// vertically inside it.
        /// </summary>
        private const int HeaderHeight = 64;

        /// <summary>
        /// Returns a 16-pixel image keyed by the path's extension, dot included. For example,
        /// "a/b.prj" asks for ".prj".
        /// </summary>
        public static Image GetFileSmallIcon(string path)
        {
            return ResourceLoader.CreateImage(16, System.IO.Path.GetExtension(path));
        }

        /// <summary>
        /// The Road palette is set before OnColorsChanged so the first paint uses it.
        /// m_SelectedPath must exist before RefreshList, because RefreshList fills it with the
        /// default drive.
        /// </summary>
        public StartPage()
        {
            InitializeComponent();
            m_HeaderStartGradient = RoadStartGradient;
            m_HeaderEndGradient = RoadEndGradient;
            m_FontColor = RoadFontColor;
            m_StartGradient = RoadGroundStartColor;
            m_EndGradient = RoadGroundEndColor;
            OnColorsChanged();
            m_SelectedPath = new List<DriveReference>();
            LoadIcons();
            // Keeps the recent links current while the page is alive. Dispose removes this
            // handler.
            RecentProjects.Current.Modified += OnRecentProjects_Modified;
            CreateProjectsLinks();
            RefreshUserInfo();
            string address;
            // If the setting is missing, address is left null and the feed is asked to load from
            // it anyway, with the error text to show on failure.
            RootDataSave.Current.TryGetString(NewsSetting, out address);
            rss.LoadFeed(address, Properties.Resources.eRssError);
            InitializeStore();
            RefreshList(true);
        }

        /// <summary>
        /// Refuses a destination that is the source or lies inside it. Both paths end in a
        /// separator before comparing, so "C:\a\b" inside "C:\a" throws, while the sibling "C:\ab"
        /// does not.
        /// </summary>
        internal static void CopyResourceFolder(URI src, URI dst)
        {
            // Trimming and re-adding the separator also makes a source given with a trailing
            // separator compare the same as one without.
            if ((dst.LocalPath + System.IO.Path.DirectorySeparatorChar).StartsWith(src.LocalPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar))
                throw new ApplicationPlatformException(dst.LocalPath + ": a folder cannot be copied into itself.");
            CopyResourceFolderUnchecked(src, dst);
        }

        /// <summary>
        /// Copies recursively with no containment check, overwriting files already at the
        /// destination. Subfolders go through this method again, so the check runs only once at the
        /// top.
        /// </summary>
        internal static void CopyResourceFolderUnchecked(URI src, URI dst)
        {
            System.IO.Directory.CreateDirectory(dst.LocalPath);
            foreach (IResource resource in DBURI.Open(src).List())
            {
                if (resource.Folder)
                    CopyResourceFolderUnchecked(resource.Url, dst.Combine(resource.Url.FileName));
                else
                    System.IO.File.Copy(resource.Url.LocalPath, dst.Combine(resource.Url.FileName).LocalPath, true);
            }
        }

        /// <summary>
        /// Fills signatures with the uppercase hex SHA-1 of each file under uri. The key is the
        /// path relative to root with forward slashes, so "C:\p\sub\x.dwg" under root "C:\p"
        /// becomes "sub/x.dwg".
        /// </summary>
        internal static void FetchSignatures(URI root, URI uri, Dictionary<string, string> signatures)
        {
            // The project file and the signatures themselves are each side's own and are not compared.
            foreach (IResource resource in DBURI.Open(uri).List())
            {
                // FileName of the resource's URL is what is compared against the signatures file
                // name and the project extension.
                string name = resource.Url.FileName;
                // Subfolders recurse with the same root, so every key stays relative to the top
                // folder.
                if (resource.Folder)
                    FetchSignatures(root, resource.Url, signatures);
                else if (name != MasterSignatures.FileName && !name.EndsWith("." + RoburProject.ProjectExtension))
                {
                    // The key strips root plus one separator character, so root is expected
                    // without a trailing separator.
                    using (SHA1 sha = SHA1.Create())
                    using (System.IO.Stream stream = System.IO.File.OpenRead(resource.Url.LocalPath))
                        signatures[resource.Url.LocalPath.Substring(root.LocalPath.Length + 1).Replace('\\', '/')] = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", "");
                }
            }
        }

        /// <summary>
        /// Writes the old project's model under the new file, with its name changed to the new
        /// project's name.
        /// </summary>
        internal static void CopySemantic(URI oldProj, URI newProj)
        {
            RoburProjectModel model = RoburProjectModel.Load(oldProj);
            model.Name = newProj.FileName;
            model.Save(newProj);
            // After a folder copy, the old project file sits in the new folder under its old name.
            // It is removed unless it is the new file itself. For example, cloning Road to "Road
            // copy" leaves only "Road copy" plus the project extension.
            string copied = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(newProj.LocalPath), oldProj.FileName);
            if (copied != newProj.LocalPath && System.IO.File.Exists(copied))
                System.IO.File.Delete(copied);
        }

        private void BtnContinue_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Signs in to the first configured data source. With none configured, only a message is
        /// shown.
        /// </summary>
        private void BtnEnter_Click(object sender, EventArgs e)
        {
            URI address = DBURI.DataSources.FirstOrDefault();
            if (address == null)
            {
                UiExtension.ShowMsgBox("The web store's address is not set.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Running through Perform means a failed connection shows its message and the project
            // list is read again either way.
            Perform(delegate
            {
                m_Login = DBURI.Connect(address);
                m_Store = address.Host;
                RefreshUserInfo();
            });
        }

        /// <summary>
        /// Signed out, the header shows "Welcome", empty name and store labels, and the Enter link.
        /// Signed in, the link hides and the login and store host appear.
        /// </summary>
        private void RefreshUserInfo()
        {
            lHello.Text = m_Login == null ? "Welcome" : "Welcome, " + m_Login;
            tbName.Text = m_Login;
            tbId.Text = m_Login == null ? null : m_Store;
            lnkEnter.Visible = m_Login == null;
            PerformLayout();
        }

        /// <summary>
        /// Choosing a drive replaces the whole path with that drive, so Up cannot leave it.
        /// </summary>
        private void LvDrives_DoubleClick(object sender, EventArgs e)
        {
            if (lvDrives.SelectedItems.Count == 0)
                return;
            m_SelectedPath.Clear();
            m_SelectedPath.Add((DriveReference)lvDrives.SelectedItems[0].Tag);
            RefreshProjectsList(true);
        }

        /// <summary>
        /// Creates the projects folder if it is missing, so the default drive can always be listed.
        /// </summary>
        private void RefreshDefaultDrive()
        {
            System.IO.Directory.CreateDirectory(KnownFolderAPI.FolderProjects);
            m_SelectedPath.Clear();
            m_SelectedPath.Add(ProjectsDrive);
        }

        /// <summary>
        /// Enter opens the selected row, Backspace goes up one folder, and F5 reads drives and
        /// folder again.
        /// </summary>
        private void LvProjects_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                lvProjects_DoubleClick(sender, e);
            else if (e.KeyCode == Keys.Back)
                tbUp_Click(sender, e);
            else if (e.KeyCode == Keys.F5)
                RefreshList(true);
        }

        private void OnRecentProjects_Modified(object sender, EventArgs e)
        {
            RecreateProjectsLinks();
        }

        /// <summary>
        /// The cached ground bitmap is drawn first, so child controls with transparent backgrounds
        /// show the gradient behind them.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImageUnscaled(GroundImage, 0, 0);
            base.OnPaint(e);
        }

        /// <summary>
        /// Adds one link per recent project, each opening its own URI when clicked. The lambda uses
        /// the loop's local link, so every handler keeps its own project.
        /// </summary>
        private void CreateProjectsLinks()
        {
            m_ProjectsLinks = new List<ProjectLink>();
            foreach (URI uri in RecentProjects.Current.Items)
            {
                ProjectLink link = new ProjectLink(uri);
                link.Click += delegate { AppCommon.OpenProject(link.GetProjectUri(), false); };
                m_ProjectsLinks.Add(link);
                gpRecentProjects.Controls.Add(link);
            }

            PerformLayout();
        }

        /// <summary>
        /// Disposing a link also takes it out of gpRecentProjects, so the panel holds only the new
        /// links afterwards.
        /// </summary>
        internal void RecreateProjectsLinks()
        {
            foreach (ProjectLink link in m_ProjectsLinks)
                link.Dispose();
            CreateProjectsLinks();
            m_Recreated = true;
        }

        /// <summary>
        /// Each key is loaded at 32 and 16 pixels under the same name, so the list view finds it in
        /// either view.
        /// </summary>
        private void LoadIcons()
        {
            foreach (string key in new[] { "drive", "folder", "project", "old" })
            {
                largeIcons.Images.Add(key, ResourceLoader.CreateImage(32, key));
                smallIcons.Images.Add(key, ResourceLoader.CreateImage(16, key));
            }
        }

        /// <summary>
        /// Places every child by hand. For a client of 600 pixels in height: top is 76, height is
        /// 512, recent projects get 250, news starts at 338 with a height of 238, and gpMain starts
        /// at x 284.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // A bitmap of the old size is dropped here, and the next paint builds one that fits.
            if (m_GroundBitmap != null && m_GroundBitmap.Size != ClientSize)
            {
                m_GroundBitmap.Dispose();
                m_GroundBitmap = null;
            }

            const int margin = 12, side = 260;
            lHello.Location = new Point(margin, (HeaderHeight - lHello.Height) / 2);
            lnkEnter.Location = new Point(Width - margin - lnkEnter.Width, (HeaderHeight - lnkEnter.Height) / 2);
            // The avatar sits a fixed 200 pixels in from the right margin. The name and store
            // labels stack 16 pixels apart to its right.
            avatar.Location = new Point(Width - margin - 200, (HeaderHeight - avatar.Height) / 2);
            tbName.Location = new Point(avatar.Right + 6, avatar.Top);
            tbId.Location = new Point(avatar.Right + 6, avatar.Top + 16);
            // Math.Max keeps the heights and widths from going negative when the page is very
            // small.
            int top = HeaderHeight + margin, height = Math.Max(0, Height - top - margin);
            gpRecentProjects.SetBounds(margin, top, side, height / 2 - margin / 2);
            gpNews.SetBounds(margin, gpRecentProjects.Bottom + margin, side, Math.Max(0, Height - gpRecentProjects.Bottom - 2 * margin));
            gpMain.SetBounds(side + 2 * margin, top, Math.Max(0, Width - side - 3 * margin), height);
            int y = gpRecentProjects.Padding.Top;
            // Open and Create come first, then the recent links, each row 20 pixels high on a
            // 22-pixel step.
            foreach (Control link in new Control[] { lnkOpenProject, lnkCreateProject }.Concat(m_ProjectsLinks ?? new List<ProjectLink>()))
            {
                link.SetBounds(gpRecentProjects.Padding.Left, y, side - 12, 20);
                y += 22;
            }
        }

        private void lnkOpenProject_Click(object sender, EventArgs e)
        {
            AppCommon.OpenProject();
        }

        /// <summary>
        /// The list is read again after the dialog, so a project it created appears.
        /// </summary>
        private void lnkCreateProject_Click(object sender, EventArgs e)
        {
            CreateNewRoburProject.Execute();
            RefreshList(true);
        }

        /// <summary>
        /// The new folder is made in CurrentFolder. Cancelling the name dialog does nothing.
        /// </summary>
        private void btnCreateFolder_Click(object sender, EventArgs e)
        {
            string name = Properties.Resources.sNewFolder;
            if (InputNameDialog.Execute(Properties.Resources.sNewFolder, Properties.Resources.sEnterNewName, ref name))
                Perform(() => CreateFolder(CurrentFolder, name));
        }

        private void scroll_Scroll(object sender, ScrollEventArgs e)
        {
            rss.Offset = e.NewValue;
        }

        /// <summary>
        /// Only wheel moves over the news panel scroll it. A delta of 120 moves the offset up 30
        /// pixels, clamped to the scroll bar's range.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (gpNews.Bounds.Contains(e.Location))
            {
                scroll.Value = Math.Max(scroll.Minimum, Math.Min(scroll.Maximum, scroll.Value - e.Delta / 4));
                rss.Offset = scroll.Value;
            }
        }

        /// <summary>
        /// Each time the page is shown again, drives and the current folder are read afresh.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                RefreshList(true);
        }

        public Color HeaderStartGradient
        {
            get
            {
                return m_HeaderStartGradient;
            }
            set
            {
                m_HeaderStartGradient = value;
                OnColorsChanged();
            }
        }

        public Color HeaderEndGradient
        {
            get
            {
                return m_HeaderEndGradient;
            }
            set
            {
                m_HeaderEndGradient = value;
                OnColorsChanged();
            }
        }

        public Color FontColor
        {
            get
            {
                return m_FontColor;
            }
            set
            {
                m_FontColor = value;
                OnColorsChanged();
            }
        }

        public Color StartGradient
        {
            get
            {
                return m_StartGradient;
            }
            set
            {
                m_StartGradient = value;
                OnColorsChanged();
            }
        }

        public Color EndGradient
        {
            get
            {
                return m_EndGradient;
            }
            set
            {
                m_EndGradient = value;
                OnColorsChanged();
            }
        }

        /// <summary>
        /// Built once per size and palette. Sizes are clamped to at least 1 because a bitmap cannot
        /// have zero width or height.
        /// </summary>
        private Bitmap GroundImage
        {
            get
            {
                // The header is a gradient from left to right, the ground below it one from top to bottom.
                if (m_GroundBitmap == null)
                {
                    m_GroundBitmap = new Bitmap(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
                    using (Graphics g = Graphics.FromImage(m_GroundBitmap))
                    {
                        Rectangle header = new Rectangle(0, 0, m_GroundBitmap.Width, HeaderHeight);
                        // The ground begins under the header. When the client is no taller than
                        // the header, it becomes a one-pixel strip.
                        Rectangle ground = new Rectangle(0, HeaderHeight, m_GroundBitmap.Width, Math.Max(1, m_GroundBitmap.Height - HeaderHeight));
                        using (LinearGradientBrush brush = new LinearGradientBrush(header, HeaderStartGradient, HeaderEndGradient, LinearGradientMode.Horizontal))
                            g.FillRectangle(brush, header);
                        using (LinearGradientBrush brush = new LinearGradientBrush(ground, StartGradient, EndGradient, LinearGradientMode.Vertical))
                            g.FillRectangle(brush, ground);
                    }
                }

                return m_GroundBitmap;
            }
        }

        public Control Main
        {
            get
            {
                return gpMain;
            }
        }

        private SortDirection SortOrder
        {
            get
            {
                return m_SortOrder;
            }
            set
            {
                m_SortOrder = value;
            }
        }

        private int CompareStrings(string a, string b)
        {
            return string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Column 1 sorts by description, 2 by modification time, 3 by type, and any other column
        /// by name. Text compares ignore case in the current culture. Descending order negates the
        /// result.
        /// </summary>
        private int CompareProjects(ProjectEntry a, ProjectEntry b)
        {
            int result = m_SortColumn == 1 ? CompareStrings(a.Description, b.Description)
                       : m_SortColumn == 2 ? a.Modified.CompareTo(b.Modified)
                       : m_SortColumn == 3 ? CompareStrings(a.Type, b.Type)
                       : CompareStrings(a.Name, b.Name);
            return SortOrder == SortDirection.Descending ? -result : result;
        }

        /// <summary>
        /// The last entry of m_SelectedPath, which must not be empty.
        /// </summary>
        private URI CurrentFolder
        {
            get { return m_SelectedPath[m_SelectedPath.Count - 1].URI; }
        }

        /// <summary>
        /// A fresh reference to the local projects folder each time. It is always the first drive
        /// listed.
        /// </summary>
        private static DriveReference ProjectsDrive
        {
            get { return new DriveReference("Projects", URI.Parse(KnownFolderAPI.FolderProjects)); }
        }

        /// <summary>
        /// The first selected row's entry, or null when nothing is selected.
        /// </summary>
        private ProjectEntry SelectedEntry
        {
            get { return lvProjects.SelectedItems.Count == 0 ? null : (ProjectEntry)lvProjects.SelectedItems[0].Tag; }
        }

        /// <summary>The default settings folder of the common project settings; null when none is set.</summary>
        private static URI DefaultSettings
        {
            // An empty or missing path setting gives null, which CopySettingsWithFallback treats
            // as no fallback.
            get
            {
                string path = KnownFolderAPI.Settings.DefaultSettingsPath;
                return string.IsNullOrEmpty(path) ? null : URI.Parse(path);
            }
        }

        /// <summary>
        /// True only for entries whose Uri is a project file, as ReadEntry sets for folders holding
        /// one. Plain folders keep the folder's own URI.
        /// </summary>
        private static bool IsProject(ProjectEntry entry)
        {
            return entry.Uri.FileName.EndsWith("." + RoburProject.ProjectExtension);
        }

        /// <summary>The ground is painted again in the new colours, the group captions in the font colour.</summary>
        private void OnColorsChanged()
        {
            // One colour serves all three group captions.
            gpRecentProjects.CaptionColor = gpNews.CaptionColor = gpMain.CaptionColor = m_FontColor;
            if (m_GroundBitmap != null)
                m_GroundBitmap.Dispose();
            m_GroundBitmap = null;
            Invalidate();
        }

        /// <summary>
        /// A folder of the list: a project when it holds a project file (its title, comments and
        /// whether it is a working copy read from it), an old project when it holds models only.
        /// </summary>
        private static ProjectEntry ReadEntry(IResource folder)
        {
            // Starts as a plain folder using the folder's own URI and time. A project file found
            // inside replaces both with the file's.
            ProjectEntry entry = new ProjectEntry { Resource = folder, Uri = folder.Url, Name = folder.Url.FileName, Modified = folder.Modifed, Type = TtkStrings.UI_Folder };
            List<IResource> files = folder.List().Where(resource => !resource.Folder).ToList();
            IResource file = files.FirstOrDefault(resource => resource.Url.FileName.EndsWith("." + RoburProject.ProjectExtension));
            if (file != null)
            {
                entry.Uri = file.Url;
                entry.Modified = file.Modifed;
                entry.Type = Properties.Resources.sRoburProject;
                try
                {
                    // A remote project file is fetched to its local path first, so the model can
                    // be loaded from disk.
                    if (file is IResource2)
                        ((IResource2)file).Download(null, file.Url.LocalPath);
                    RoburProjectModel model = RoburProjectModel.Load(file.Url);
                    entry.Description = model.Comments;
                    if (model.MasterPath != null)
                        entry.Type = Properties.Resources.sWorkingProject;
                }
                catch (Exception e) when (e is System.Xml.XmlException || e is ApplicationPlatformException)
                {
                    // An unreadable project stays listed as a project, with the error text in its
                    // description column.
                    entry.Description = e.Message;
                }
            }
            else if (files.Any(resource => resource.Url.FileName.EndsWith(RoburProject.ModelExtension)))
                entry.Type = Properties.Resources.sProjectOld;
            return entry;
        }

        /// <summary>Runs the action; a failure of the files is told. The list is read again after.</summary>
        private void Perform(Action action)
        {
            // Only file, access and platform errors are caught and shown. Any other exception
            // propagates and skips the refresh below.
            try
            {
                action();
            }
            catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException || e is ApplicationPlatformException)
            {
                UiExtension.ShowMsgBox(e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs after success and after a reported failure alike, so the list shows what
            // actually happened on disk.
            RefreshProjectsList(true);
        }

        /// <summary>
        /// Copies the files that changed on one side of the chosen working project since the two
        /// last matched, by their signatures: to its master, or from its master; then tells how
        /// many went.
        /// </summary>
        private void SendChanges(bool toMaster)
        {
            // The working side is the project folder, and the master is its model's MasterPath
            // combined with FileManager.ProjectDir. The direction only swaps source and target.
            ProjectEntry entry = SelectedEntry;
            URI working = entry.Resource.Url, master = URI.Parse(RoburProjectModel.Load(entry.Uri).MasterPath).Combine(FileManager.ProjectDir);
            URI source = toMaster ? working : master, target = toMaster ? master : working;
            int count = 0;
            Perform(delegate
            {
                // Signatures recorded in the working folder are the common baseline for both
                // directions.
                entry.Signatures = MasterSignatures.Load(working);
                // Download runs on the source before its files are hashed, and Upload on the
                // target after the copies.
                Download(source);
                Dictionary<string, string> current = new Dictionary<string, string>();
                FetchSignatures(source, source, current);
                foreach (KeyValuePair<string, string> file in current)
                {
                    string known;
                    // A file is skipped only when its recorded hash equals its current one. For
                    // example, "a.dwg" recorded as X is skipped while it hashes to X, but is
                    // copied once it hashes to Y. Files with no record are always copied.
                    if (entry.Signatures.Files.TryGetValue(file.Key, out known) && known == file.Value)
                        continue;
                    string path = System.IO.Path.Combine(target.LocalPath, file.Key);
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                    System.IO.File.Copy(System.IO.Path.Combine(source.LocalPath, file.Key), path, true);
                    // The new hash is recorded so the next send treats this file as matched.
                    entry.Signatures.Files[file.Key] = file.Value;
                    count++;
                }

                // Saved even when nothing was copied, so the baseline file always exists after a
                // send.
                entry.Signatures.Save(working);
                Upload(target);
                UiExtension.ShowMsgBox(string.Format("{0} files sent to {1}.", count, Address(target)), MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
        }

        /// <summary>Deletes the chosen folder with all it holds after the question is answered yes.</summary>
        private void Delete(string question)
        {
            // question is a format string whose {0} receives the row's name.
            ProjectEntry entry = SelectedEntry;
            if (UiExtension.ShowMsgBox(string.Format(question, entry.Name), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                Perform(() => DeleteResource(entry.Resource));
        }

        /// <summary>
        /// With refresh false, drives are not listed again and the current folder is not read
        /// again, only re-sorted and redrawn.
        /// </summary>
        public void RefreshList(bool refresh)
        {
            if (refresh)
                RefreshDrivesList();
            if (m_SelectedPath.Count == 0)
                RefreshDefaultDrive();
            RefreshProjectsList(refresh);
        }

        private void RefreshDrivesList()
        {
            lvDrives.Items.Clear();
            // The projects drive is always first, followed by the platform's drives and then the
            // store drives.
            foreach (DriveReference drive in new[] { ProjectsDrive }.Concat(DBURI.Drives).Concat(StoreDrives))
                lvDrives.Items.Add(new ListViewItem(drive.Title, "drive") { Tag = drive });
        }

        /// <summary>
        /// With refresh, clears and reads the subfolders of CurrentFolder. In both cases it sorts
        /// the entries and rebuilds every row.
        /// </summary>
        private void RefreshProjectsList(bool refresh)
        {
            if (refresh)
            {
                m_Entries.Clear();
                tbAddress.Text = Address(CurrentFolder);
                // Up is possible only below the starting drive.
                tbUp.Enabled = m_SelectedPath.Count > 1;
                progressBar.Visible = true;
                try
                {
                    foreach (IResource folder in DBURI.Open(CurrentFolder).List().Where(resource => resource.Folder))
                        m_Entries.Add(ReadEntry(folder));
                }
                catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException || e is ApplicationPlatformException)
                {
                    tbAddress.Text = e.Message;
                }

                progressBar.Visible = false;
            }

            m_Entries.Sort(CompareProjects);
            lvProjects.BeginUpdate();
            lvProjects.Items.Clear();
            foreach (ProjectEntry entry in m_Entries)
            {
                // The icon key is "project" for project files, "old" for old projects, and
                // "folder" otherwise. The dates use the short general format.
                entry.ListItem = new ListViewItem(new[] { entry.Name, entry.Description, entry.Modified.ToString("g"), entry.Type }, IsProject(entry) ? "project" : entry.Type == Properties.Resources.sProjectOld ? "old" : "folder") { Tag = entry };
                lvProjects.Items.Add(entry.ListItem);
            }

            lvProjects.EndUpdate();
            // Called by hand because rebuilding the rows clears the selection, so the Open button
            // must be disabled again.
            lvProjects_SelectedIndexChanged(lvProjects, EventArgs.Empty);
        }

        /// <summary>
        /// A project opens for editing. Any other row is entered as a folder by pushing it onto the
        /// path.
        /// </summary>
        private void lvProjects_DoubleClick(object sender, EventArgs e)
        {
            ProjectEntry entry = SelectedEntry;
            if (entry == null)
                return;
            if (IsProject(entry))
                AppCommon.OpenProject(entry.Uri, false);
            else
            {
                m_SelectedPath.Add(new DriveReference(entry.Name, entry.Uri));
                RefreshProjectsList(true);
            }
        }

        /// <summary>
        /// Adds a project file named after the folder, for example "Road" gets "Road" plus the
        /// project extension. Settings are then given from the defaults only if the folder has none
        /// of its own.
        /// </summary>
        private void ConvertProject(URI folder)
        {
            Perform(delegate
            {
                URI file = folder.Combine(folder.FileName + "." + RoburProject.ProjectExtension);
                new RoburProjectModel { Name = file.FileName }.Save(file);
                CopySettingsWithFallback(folder, folder, DefaultSettings);
            });
        }

        private void lvProjects_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the current ascending column turns it descending. Any other click,
            // including on a descending column, sorts ascending.
            SortOrder = e.Column == m_SortColumn && SortOrder == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
            m_SortColumn = e.Column;
            RefreshProjectsList(false);
        }

        private void btnOpenProject_Click(object sender, EventArgs e)
        {
            lvProjects_DoubleClick(sender, e);
        }

        /// <summary>
        /// Acts only on right clicks over a selected row, and rebuilds the menu each time.
        /// </summary>
        private void lvProjects_MouseClick(object sender, MouseEventArgs e)
        {
            // The menu offers what fits the row: a project's actions, or a folder's.
            ProjectEntry entry = SelectedEntry;
            if (e.Button != MouseButtons.Right || entry == null)
                return;
            contextMenuStrip1.Items.Clear();
            if (IsProject(entry))
            {
                bool working = entry.Type == Properties.Resources.sWorkingProject;
                contextMenuStrip1.Items.Add(Properties.Resources.sOpenReadOnly, null, MiOpenReadOnly_Click);
                contextMenuStrip1.Items.Add("Properties", null, ShowProperties);
                contextMenuStrip1.Items.Add("Clone...", null, CloneProject);
                // The two send items are enabled only for working projects, whose model names a
                // master.
                contextMenuStrip1.Items.Add(Properties.Resources.sMasterProjectSend, null, SendMaster).Enabled = working;
                contextMenuStrip1.Items.Add("Working Project Send", null, SendWorking).Enabled = working;
                contextMenuStrip1.Items.Add(Properties.Resources.sSendProject + "...", null, SendProject);
                contextMenuStrip1.Items.Add("Delete Project", null, DeleteProject);
            }
            else
            {
                if (entry.Type == Properties.Resources.sProjectOld)
                    contextMenuStrip1.Items.Add("Convert Old Project", null, delegate { ConvertProject(entry.Uri); });
                contextMenuStrip1.Items.Add("Delete Folder", null, DeleteFolder);
            }

            contextMenuStrip1.Items.Add(Properties.Resources.sExplore, null, ExploreProject);
            contextMenuStrip1.Show(lvProjects, e.Location);
        }

        private void MiOpenReadOnly_Click(object sender, EventArgs e)
        {
            AppCommon.OpenProject(SelectedEntry.Uri, true);
        }

        private void ShowProperties(object sender, EventArgs e)
        {
            ProjectProperties.Execute(SelectedEntry.Uri);
            RefreshProjectsList(true);
        }

        private void CloneProject(object sender, EventArgs e)
        {
            ProjectEntry entry = SelectedEntry;
            // The suggested name fills the copy template with 1 and the project's name.
            string name = Properties.Resources.sCopyNameTemplate.Replace("%d", "1").Replace("%s", entry.Name);
            if (!InputNameDialog.Execute("Clone", Properties.Resources.sEnterNewName, ref name))
                return;
            // The clone is placed at the source folder combined with FileManager.ProjectDir and
            // the chosen name.
            URI source = entry.Resource.Url, target = source.Combine(FileManager.ProjectDir).Combine(name);
            Perform(delegate
            {
                // An existing target aborts before anything is copied, and its message is shown by
                // Perform.
                if (target.Exists(FileManager.ReadOnly))
                    throw new ApplicationPlatformException(string.Format(Properties.Resources.sErrorProjectExists, name));
                CopyResourceFolder(source, target);
                // The copied project file is then renamed to the clone's name, and settings are
                // filled in if it lacks them.
                CopySemantic(entry.Uri, target.Combine(name + "." + RoburProject.ProjectExtension));
                CopySettingsWithFallback(source, target, DefaultSettings);
            });
        }

        private void SendMaster(object sender, EventArgs e)
        {
            SendChanges(true);
        }

        private void SendWorking(object sender, EventArgs e)
        {
            SendChanges(false);
        }

        /// <summary>
        /// Copies settings from oldProject to newProject. fallback is where they come from when
        /// oldProject has none.
        /// </summary>
        private static void CopySettingsWithFallback(URI oldProject, URI newProject, URI fallback)
        {
            // The settings go with the project unless the new one has its own already; a project
            // without settings takes them from the fallback folder.
            URI settings = newProject.Combine(SettingsFolder), source = oldProject.Combine(SettingsFolder);
            // A target that already has settings keeps them. When the old project has none, the
            // fallback is used. With no usable fallback, nothing is copied. For example, a null
            // fallback and no source settings leave the target without settings.
            if (settings.Exists(FileManager.ReadOnly))
                return;
            if (!source.Exists(FileManager.ReadOnly))
                source = fallback;
            if (source != null && source.Exists(FileManager.ReadOnly))
                CopyResourceFolder(source, settings);
        }

        private void SendProject(object sender, EventArgs e)
        {
            ProjectEntry entry = SelectedEntry;
            // The project folder is copied under its own name into the chosen folder, and settings
            // are added if it lacks them.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = Properties.Resources.sSendProject })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                URI target = URI.Parse(dialog.SelectedPath).Combine(entry.Resource.Url.FileName);
                Perform(delegate
                {
                    if (target.Exists(FileManager.ReadOnly))
                        throw new ApplicationPlatformException(string.Format(Properties.Resources.sErrorProjectExists, target.FileName));
                    CopyResourceFolder(entry.Resource.Url, target);
                    CopySettingsWithFallback(entry.Resource.Url, target, DefaultSettings);
                });
            }
        }

        private void DeleteProject(object sender, EventArgs e)
        {
            Delete(Properties.Resources.sQuestionRemoveProject);
        }

        private void DeleteFolder(object sender, EventArgs e)
        {
            Delete(Properties.Resources.sQuestionRemoveFolder);
        }

        private void ExploreProject(object sender, EventArgs e)
        {
            // The system's file browser shows the folder; where there is none, its path is told.
            string path = SelectedEntry.Resource.Url.LocalPath;
            // Windows uses explorer.exe. Elsewhere xdg-open is used only when it exists at
            // /usr/bin, and otherwise the path is shown in a message.
            string browser = System.Environment.OSVersion.Platform == PlatformID.Win32NT ? "explorer.exe" : System.IO.File.Exists("/usr/bin/xdg-open") ? "xdg-open" : null;
            if (browser == null)
                UiExtension.ShowMsgBox(path, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                Process.Start(browser, "\"" + path + "\"");
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            ((Shell.MainFormHost)FindForm()).ShowSettings();
        }

        /// <summary>
        /// Closes the whole hosting form, not only this page.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            FindForm().Close();
        }

        private void tbUp_Click(object sender, EventArgs e)
        {
            if (m_SelectedPath.Count > 1)
            {
                m_SelectedPath.RemoveAt(m_SelectedPath.Count - 1);
                RefreshProjectsList(true);
            }
        }

        /// <summary>
        /// Open is available only while a row is selected.
        /// </summary>
        private void lvProjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOpenProject.Enabled = SelectedEntry != null;
        }

        private void lnkEnter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BtnEnter_Click(sender, e);
        }

        /// <summary>
        /// Signs out locally by forgetting the login. m_Store is left set but is not shown while
        /// the login is null.
        /// </summary>
        private void tbExit_Click(object sender, EventArgs e)
        {
            m_Login = null;
            RefreshUserInfo();
        }

        /// <summary>
        /// Unsubscribing from the shared recent-projects event keeps that object from holding this
        /// page after it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RecentProjects.Current.Modified -= OnRecentProjects_Modified;
                if (components != null)
                    components.Dispose();
                if (m_GroundBitmap != null)
                    m_GroundBitmap.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control in code. Sizes and positions of the top-level panels and header
        /// labels are set later in OnLayout.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            largeIcons = new ImageList(components) { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(32, 32) };
            smallIcons = new ImageList(components) { ColorDepth = ColorDepth.Depth32Bit };
            lHello = new Label { AutoSize = true, BackColor = Color.Transparent, ForeColor = Color.White, Font = new Font(Font.FontFamily, 16f) };
            avatar = new PictureBox { Size = new Size(32, 32), Image = ResourceLoader.CreateImage(32, "avatar"), BackColor = Color.White };
            tbName = new Label { AutoSize = true, BackColor = Color.Transparent, ForeColor = Color.White };
            tbId = new Label { AutoSize = true, BackColor = Color.Transparent, ForeColor = Color.White };
            lnkEnter = new LinkLabel { Text = "Enter", AutoSize = true, BackColor = Color.Transparent, LinkColor = Color.White };
            lnkEnter.LinkClicked += lnkEnter_LinkClicked;
            tbExit = new ToolStripMenuItem("Exit", null, tbExit_Click);
            tbName.ContextMenuStrip = new ContextMenuStrip(components);
            tbName.ContextMenuStrip.Items.Add(tbExit);
            contextMenuStrip1 = new ContextMenuStrip(components);

            gpRecentProjects = new GroupPanel { Text = "Recent projects" };
            lnkOpenProject = new Label { Text = "Open project...", Cursor = Cursors.Hand, ForeColor = SystemColors.HotTrack, BackColor = Color.Transparent };
            lnkOpenProject.Click += lnkOpenProject_Click;
            lnkCreateProject = new Label { Text = "Create project...", Cursor = Cursors.Hand, ForeColor = SystemColors.HotTrack, BackColor = Color.Transparent };
            lnkCreateProject.Click += lnkCreateProject_Click;
            gpRecentProjects.Controls.Add(lnkOpenProject);
            gpRecentProjects.Controls.Add(lnkCreateProject);

            gpNews = new GroupPanel { Text = "News" };
            rss = new Rss { Dock = DockStyle.Fill };
            scroll = new VScrollBar { Dock = DockStyle.Right };
            scroll.Scroll += scroll_Scroll;
            rss.Loaded += delegate { scroll.Maximum = Math.Max(0, rss.ContentHeight); scroll.LargeChange = Math.Max(1, rss.Height); };
            gpNews.Controls.Add(rss);
            gpNews.Controls.Add(scroll);

            gpMain = new GroupPanel { Text = "Projects" };
            lvProjects = new FileListView { Dock = DockStyle.Fill, SmallImageList = smallIcons, LargeImageList = largeIcons };
            chTitle = new ColumnHeader { Text = "Title", Width = 150 };
            chDescription = new ColumnHeader { Text = "Description", Width = 170 };
            chModifed = new ColumnHeader { Text = "Modified", Width = 120 };
            chType = new ColumnHeader { Text = "Type", Width = 100 };
            lvProjects.Columns.AddRange(new[] { chTitle, chDescription, chModifed, chType });
            lvProjects.DoubleClick += lvProjects_DoubleClick;
            lvProjects.ColumnClick += lvProjects_ColumnClick;
            lvProjects.MouseClick += lvProjects_MouseClick;
            lvProjects.SelectedIndexChanged += lvProjects_SelectedIndexChanged;
            lvProjects.PreviewKeyDown += LvProjects_PreviewKeyDown;
            lvDrives = new FileListView { Dock = DockStyle.Left, Width = 160, HeaderStyle = ColumnHeaderStyle.None, SmallImageList = smallIcons };
            lvDrives.Columns.Add(string.Empty, 150);
            lvDrives.DoubleClick += LvDrives_DoubleClick;
            toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            tbUp = new ToolStripButton("Up", null, tbUp_Click);
            tbAddress = new ToolStripLabel();
            progressBar = new ToolStripProgressBar { Visible = false, Style = ProgressBarStyle.Marquee, Alignment = ToolStripItemAlignment.Right };
            toolStrip.Items.AddRange(new ToolStripItem[] { tbUp, tbAddress, progressBar });
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, Padding = new Padding(0, 4, 0, 0), BackColor = Color.Transparent };
            btnOpenProject = new Button { Text = Properties.Resources.sOpen, AutoSize = true };
            btnOpenProject.Click += btnOpenProject_Click;
            btnCreateProject = new Button { Text = "Create project...", AutoSize = true };
            btnCreateProject.Click += lnkCreateProject_Click;
            btnCreateFolder = new Button { Text = Properties.Resources.sNewFolder + "...", AutoSize = true };
            btnCreateFolder.Click += btnCreateFolder_Click;
            btnSettings = new Button { Text = Properties.Resources.sSettings + "...", AutoSize = true };
            btnSettings.Click += btnSettings_Click;
            btnExit = new Button { Text = "Exit", AutoSize = true };
            btnExit.Click += btnExit_Click;
            buttons.Controls.AddRange(new Control[] { btnOpenProject, btnCreateProject, btnCreateFolder, btnSettings, btnExit });
            gpMain.Controls.AddRange(new Control[] { lvProjects, lvDrives, toolStrip, buttons });

            Controls.AddRange(new Control[] { gpRecentProjects, gpNews, gpMain, lHello, avatar, tbName, tbId, lnkEnter });
            Name = "StartPage";
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        static StartPage()
        {
            SyncRoot = new object();
        }

        /// <summary>
        /// A custom-drawn link to one recent project. It is highlighted while focused or after a
        /// mouse press, and underlined while the mouse is over it.
        /// </summary>
        private class ProjectLink : Control
        {
            private URI m_Uri;
            private Image m_Icon;
            private static Image s_PrimaryImage;
            private static Image s_SecondaryImage;
            private bool m_IsSelected;
            /// <summary>Whether the mouse is over the link.</summary>
            private bool m_IsHot;

            public ProjectLink(URI uri)
            {
                m_Uri = uri;
                m_Icon = GetFileSmallIcon(uri.LocalPath);
                // The caption is the URI's Name, taken once, so it does not follow later changes.
                Text = GetCaption();
                Cursor = Cursors.Hand;
                SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
                BackColor = Color.Transparent;
            }

            public URI GetProjectUri()
            {
                return m_Uri;
            }

            public bool GetIsSelected()
            {
                return m_IsSelected;
            }

            public void SetIsSelected(bool value)
            {
                m_IsSelected = value;
                Invalidate();
            }

            public string GetCaption()
            {
                return m_Uri.Name;
            }

            public Image GetIcon()
            {
                return m_Icon;
            }

            public void SetIcon(Image value)
            {
                m_Icon = value;
                Invalidate();
            }

            protected override void OnLayout(LayoutEventArgs e)
            {
                base.OnLayout(e);
                // Grows the link to fit its font with 4 pixels to spare, and never shrinks it.
                Height = Math.Max(Height, Font.Height + 4);
            }

            protected override void OnClick(EventArgs e)
            {
                // Taking focus first selects the link through OnGotFocus before the Click handlers
                // run.
                Focus();
                base.OnClick(e);
            }

            protected override void OnGotFocus(EventArgs e)
            {
                base.OnGotFocus(e);
                SetIsSelected(true);
            }

            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);
                SetIsSelected(false);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                SetIsSelected(true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // The link's own icon, or the shared one of its state, then its caption, underlined under the mouse.
                if (m_IsSelected)
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, ClientRectangle);
                // The shared images are used only when the link has no icon of its own, chosen by
                // the selected state.
                Image icon = m_Icon ?? (m_IsSelected ? s_SecondaryImage : s_PrimaryImage);
                // The icon is drawn at 16 by 16 pixels, centred vertically. The caption starts 20
                // pixels in and ends in an ellipsis when it is too long.
                e.Graphics.DrawImage(icon, 0, (Height - 16) / 2, 16, 16);
                using (Font font = new Font(Font, m_IsHot ? FontStyle.Underline : FontStyle.Regular))
                    TextRenderer.DrawText(e.Graphics, Text, font, new Rectangle(20, 0, Width - 20, Height), m_IsSelected ? SystemColors.HighlightText : SystemColors.HotTrack, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }

            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);
                m_IsHot = true;
                Invalidate();
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                m_IsHot = false;
                Invalidate();
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                // Updates the hot flag without repainting. The next paint shows the change.
                m_IsHot = ClientRectangle.Contains(e.Location);
            }

            static ProjectLink()
            {
                // Both shared images are loaded once for all links, at 16 pixels.
                s_PrimaryImage = ResourceLoader.LoadImageByIndex(new DieselEngine(), 16, Startup2.RuntimeBootstrap.hkr(89012), new string[0], Startup2.RuntimeBootstrap.hkr(89050));
                s_SecondaryImage = ResourceLoader.LoadImageByIndex(new DieselEngine(), 16, Startup2.RuntimeBootstrap.hkr(89062), new string[0], Startup2.RuntimeBootstrap.hkr(89104));
            }
        }

        /// <summary>
        /// One row of the projects list.
        /// </summary>
        private class ProjectEntry
        {
            /// <summary>
            /// The project file for projects, otherwise the folder itself. Resource always holds
            /// the folder.
            /// </summary>
            public URI Uri;
            public string Name;
            public string Description;
            public DateTime Modified;
            /// <summary>
            /// Filled by SendChanges from the working folder's saved signatures.
            /// </summary>
            public MasterSignatures Signatures;
            public ListViewItem ListItem;
            public IResource Resource;
            /// <summary>What the row is: a project, a working project, an old project or a folder.</summary>
            public string Type;
        }
    }
}
