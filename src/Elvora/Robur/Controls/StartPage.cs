namespace Elvora.Robur.Controls
{
    using aj;
    using Imaging;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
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

    internal partial class StartPage : UserControl
    {
        /// <summary>
        /// Header colours for each product edition come in sets of five: a start and end gradient
        /// for the header, a font colour, and a start and end colour for the page ground.
        /// </summary>
        private static readonly Color RoadStartGradient = Color.FromArgb(15, 72, 129);
        private static readonly Color RoadEndGradient = Color.FromArgb(82, 127, 154);
        private static readonly Color RoadFontColor = SystemColors.Highlight;
        /// <summary>
        /// The road edition is the only one that uses a system colour for its font, so its text
        /// follows the Windows highlight colour instead of a fixed value.
        /// </summary>
        private static readonly Color RoadGroundStartColor = Color.FromArgb(181, 196, 196);
        private static readonly Color RoadGroundEndColor = Color.FromArgb(225, 231, 231);
        private static readonly Color RailStartGradient = Color.FromArgb(58, 46, 90);
        private static readonly Color RailEndGradient = Color.FromArgb(156, 148, 173);
        private static readonly Color RailFontColor = Color.FromArgb(134, 119, 156);
        /// <summary>
        /// For rail, survey, full and genplan the ground start and end colours are equal, so their
        /// ground gradient draws as one flat colour.
        /// </summary>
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
        /// <summary>
        /// Culverts and pipes share the font colour (101, 64, 164). The pipes end gradient also
        /// reuses the culverts start gradient (19, 28, 0).
        /// </summary>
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
        /// Header gradient colours picked for the current edition, kept apart from the static
        /// tables so one instance can change them without touching the others.
        /// </summary>
        private Color m_HeaderStartGradient;
        private Color m_HeaderEndGradient;
        /// <summary>
        /// One lock object shared by every StartPage instance. It is created once in the static
        /// constructor, before any instance exists.
        /// </summary>
        private static object SyncRoot;
        private SortDirection m_SortOrder;
        /// <summary>
        /// Drive references selected on the drives list.
        /// </summary>
        private List<DriveReference> m_SelectedPath;
        /// <summary>
        /// Marks that the recent project links have been built again.
        /// </summary>
        private bool m_Recreated;
        /// <summary>
        /// Recent project link controls. This stays null until the links are first created.
        /// </summary>
        private List<ProjectLink> m_ProjectsLinks = null;
        /// <summary>
        /// Cached bitmaps used when painting the ground and text.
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
        private System.Windows.Forms.ImageList iml;
        private ToolStrip toolStrip;
        private ToolStripButton tbUp;
        private ToolStripLabel tbAddress;
        private ToolStripProgressBar tspb;
        private ImageList siml;
        private ColumnHeader chType;
        private PictureBox avatar;
        private Label tbId;
        private Label tbName;
        private LinkLabel lnkEnter;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tbExit;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image GetFileSmallIcon(string path)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartPage()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyResourceFolder(URI src, URI dst)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void _CopyResourceFolder(URI src, URI dst)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FetchSignatures(URI root, URI uri, Dictionary<string, string> signatures)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CopySemantic(URI oldProj, URI newProj)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnContinue_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BtnEnter_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshUserInfo()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LvDrives_DoubleClick(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshDefaultDrive()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LvProjects_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnResentProjects_Modified(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateProjectsLinks()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RecreateProjectsLinks()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadIcons()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnLayout(LayoutEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnkOpenProject_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnkCreateProject_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCreateFolder_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void scroll_Scroll(object sender, ScrollEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseWheel(MouseEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnVisibleChanged(EventArgs e)
        {
        }

        /// <summary>
        /// Each of these colour properties returns a Color value. Callers get a copy and cannot
        /// change it in place.
        /// </summary>
        public Color HeaderStartGradient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return FieldCache.fieldimpl9;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Color HeaderEndGradient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return FieldCache.fieldimpl9;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Color FontColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return FieldCache.fieldimpl9;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Color StartGradient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return FieldCache.fieldimpl9;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public Color EndGradient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return FieldCache.fieldimpl9;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        private Bitmap GroundImage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public Control Main
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Current sort direction of the projects list. The getter and setter only pass the field
        /// through, so setting it does not sort the list again.
        /// </summary>
        private SortDirection SortOrder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_SortOrder;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_SortOrder = value;
            }
        }

        /// <summary>
        /// Comparison for sorting: a negative result puts a first, a positive result puts b first,
        /// and 0 leaves them as equals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CompareStrings(string a, string b)
        {
            return 0;
        }

        /// <summary>
        /// Ordering of two project rows. It follows the same sign rule as CompareStrings, so it can
        /// be passed to List.Sort.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CompareProjects(ProjectEntry a, ProjectEntry b)
        {
            return 0;
        }

        /// <summary>
        /// The flag says whether the lists should be read again rather than just redrawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshList(bool refresh)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshDrivesList()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshProjectsList(bool refresh)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lvProjects_DoubleClick(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertProject(URI puri)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lvProjects_ColumnClick(object sender, ColumnClickEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnOpenProject_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lvProjects_MouseClick(object sender, MouseEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MiOpenReadOnly_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowProperties(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloneProject(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendMaster(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendWorking(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies settings from ouri to nuri. touri is the other location in the fallback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CopySettingsWithFallback(URI ouri, URI nuri, URI touri)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendProject(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteProject(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteFolder(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExploreProject(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSettings_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnExit_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbUp_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lvProjects_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnkEnter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbExit_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Runs once per application domain, before the first StartPage is created or any of its
        /// static members is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static StartPage()
        {
            SyncRoot = new object();
        }

        /// <summary>
        /// Clickable link to one recent project. It keeps the project URI, an icon and its own
        /// selected state.
        /// </summary>
        private class ProjectLink : Control
        {
            private URI m_Uri;
            private Image m_Icon;
            /// <summary>
            /// Images shared by all links. They are loaded once in the static constructor, not once
            /// for each link.
            /// </summary>
            private static Image s_PrimaryImage;
            private static Image s_SecondaryImage;
            /// <summary>
            /// Selection state kept on the link itself, separate from keyboard focus.
            /// </summary>
            private bool m_IsSelected;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ProjectLink(URI uri)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public URI GetProjectUri()
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool GetIsSelected()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetIsSelected(bool value)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetCaption()
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public Image GetIcon()
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetIcon(Image value)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnLayout(LayoutEventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnClick(EventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnGotFocus(EventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnLostFocus(EventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnMouseDown(MouseEventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnPaint(PaintEventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnMouseEnter(EventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnMouseLeave(EventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected override void OnMouseMove(MouseEventArgs e)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            static ProjectLink()
            {
                // Both shared images are loaded at size 16 through the resource loader. The string
                // keys are read from the runtime bootstrap by number.
                s_PrimaryImage = ResourceLoader.LoadImageByIndex(new DieselEngine(), 16, Startup2.RuntimeBootstrap.hkr(89012), new string[0], Startup2.RuntimeBootstrap.hkr(89050));
                s_SecondaryImage = ResourceLoader.LoadImageByIndex(new DieselEngine(), 16, Startup2.RuntimeBootstrap.hkr(89062), new string[0], Startup2.RuntimeBootstrap.hkr(89104));
            }
        }

        /// <summary>
        /// One row of the projects list, holding its URI, display text, modification time,
        /// signatures, list view item and resource together.
        /// </summary>
        private class ProjectEntry
        {
            public URI Uri;
            public string Name;
            public string Description;
            public DateTime Modified;
            /// <summary>
            /// Master signatures that belong to this project.
            /// </summary>
            public MasterSignatures Signatures;
            /// <summary>
            /// List view item that shows this entry. Keeping it here lets the entry and its row be
            /// found from each other.
            /// </summary>
            public ListViewItem ListItem;
            public IResource Resource;
        }
    }
}
