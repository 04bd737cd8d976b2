using System;
using System.Linq;
using System.Windows.Forms;
using Menus;
using Cad.Tabs;
using CommonWindows;
using FramesLayout;
using Settings;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.Controls;
using Elvora.Robur.Controls.Model;
using Elvora.Robur.UserSettings;
using Elvora.Robur.Properties;
using Elvora.FoundationClasses;
using Elvora.ApplicationEnvironment;
using Elvora.Robur;
using SettingsRegistry;
using SettingsTree;
using Theming;
using Application = System.Windows.Forms.Application;

namespace Shell
{
    /// <summary>
    /// The main window: the main menu, and the document area the open documents go into.
    /// </summary>
    internal class MainFormHost : Form
    {
        public MainFormHost()
        {
            Text = "Robur";
            Name = Resources.sMainForm;
            Width = 1024;
            Height = 720;
            StartPosition = FormStartPosition.CenterScreen;

            DocumentArea = new SystemColorPanel { Dock = DockStyle.Fill };
            Controls.Add(DocumentArea);
            Documents = new DocumentTabController(DocumentArea);
            // The strips made since the theme was applied, such as the toolbars of a drawing window,
            // take its painter when a document becomes active; those that have it stay as they are.
            Elvora.Robur.Environment.Environment.App.ActiveDocumentChanged += delegate { ApplyToStrips(painter, Controls); };
            Windows = new CommonWindowManager(this);

            MainMenu = new ShortcutMenuStrip();
            FileMenu = AddMenu("File");
            ViewMenu = AddMenu(Resources.cView);
            ToolsMenu = AddMenu("Tools");
            HelpMenu = AddMenu("Help");
            FileMenu.DropDownItems.Add(TtkStrings.UI_NewProj + "...", null, delegate { CreateNewRoburProject.Execute(); });
            FileMenu.DropDownItems.Add("Open Project...", null, delegate { AppCommon.OpenProject(); });
            ToolStripItem saveAs = FileMenu.DropDownItems.Add(TtkStrings.UI_SaveAs + "...", null, delegate { AppCommon.SaveProjectAs(); });
            ToolStripItem export = FileMenu.DropDownItems.Add("Export as Template...", null, delegate { AppCommon.ExportTemplate(); });
            FileMenu.DropDownOpening += delegate { saveAs.Enabled = export.Enabled = AppCommon.CurrentProject != null; };
            FileMenu.DropDownItems.Add(Resources.sOpen + "...", null, delegate { OpenDrawing(); });
            FileMenu.DropDownItems.Add(Resources.sOpenReadOnly + "...", null, delegate { OpenDrawing(true); });
            FileMenu.DropDownItems.Add(Resources.sRename, null, delegate { string name = ""; NewModelItem.Execute(Resources.sRename, ref name, new ModelEditorInfo()); });
            FileMenu.DropDownItems.Add("Merge Request...", null, delegate { new MergeRequestDlg().ShowDialog(); });
            FileMenu.DropDownItems.Add("Password...", null, delegate { string password; PasswordDlg.Execute(out password); });
            FileMenu.DropDownItems.Add(Resources.sInputFileName, null, delegate { string name = ""; InputNameDialog.Execute(Resources.sInputFileName, Resources.sEnterNewName, ref name); });
            FileMenu.DropDownItems.Add("Server Login...", null, delegate { ServerLogin(false); });
            FileMenu.DropDownItems.Add("Remove Stored Login...", null, delegate { ServerLogin(true); });
            FileMenu.DropDownItems.Add("Drawing Password...", null, delegate { new Wizards.WizardController().Execute("Drawing", null); });
            FileMenu.DropDownItems.Add("Exit", null, delegate { Close(); });
            ToolsMenu.DropDownItems.Add(Resources.sSettings + "...", null, delegate { ShowSettings(); });
            ViewMenu.DropDownItems.Add("Pointer Input Settings...", null, delegate { PointerInputSettingsDlg.Execute(); });
            HelpMenu.DropDownItems.Add(Resources.mDwlUpdate, null, delegate { string version = Application.ProductVersion; UpdateDlg.Execute(version, version, ""); });
            HelpMenu.DropDownItems.Add("Licence...", null, delegate { LicenceDlg.Execute(); });
            MainMenuStrip = MainMenu;
            Controls.Add(MainMenu);
            StatusBar = new StatusStrip { AutoSize = false };
            Controls.Add(StatusBar);
            CommandBars = new CommandBars(this);
            ProjectPanels = new ProjectPanels(this);
            Panels = new DrawingPanels(this);
            StartPage = new StartPage { Dock = DockStyle.Fill };
            DocumentArea.Controls.Add(StartPage);
            Elvora.Robur.Environment.Environment.App.ActiveDocumentChanged += delegate { OnActiveDocumentChanged(); };
        }

        /// <summary>The file named at the start, or empty.</summary>
        public string StartPath { get; set; }

        public ShortcutMenuStrip MainMenu { get; private set; }

        public ToolStripMenuItem FileMenu { get; private set; }

        public ToolStripMenuItem ViewMenu { get; private set; }

        public ToolStripMenuItem ToolsMenu { get; private set; }

        public ToolStripMenuItem HelpMenu { get; private set; }

        public StatusStrip StatusBar { get; private set; }

        public Panel DocumentArea { get; private set; }

        /// <summary>The document tabs and the tab groups of the document area.</summary>
        public DocumentTabController Documents { get; private set; }

        /// <summary>The tool windows and the docking areas at the sides that hold them.</summary>
        public CommonWindowManager Windows { get; private set; }

        /// <summary>The command line, the toolbars and the plug-in list.</summary>
        public CommandBars CommandBars { get; private set; }

        /// <summary>The Project explorer and the project dialogs.</summary>
        public ProjectPanels ProjectPanels { get; private set; }

        /// <summary>The tool windows of the active drawing.</summary>
        public DrawingPanels Panels { get; private set; }

        /// <summary>The Start page, shown in the document area while no document is.</summary>
        public StartPage StartPage { get; private set; }

        /// <summary>Opens a drawing file in a document window.</summary>
        public void OpenDrawing(string path)
        {
            Elvora.Robur.Environment.Environment.App.Project.OpenDocument(URI.Parse(path), false, true);
        }

        private void OpenDrawing(bool readOnly = false)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Drawings (*.drw)|*.drw|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                if (readOnly)
                    Elvora.Robur.Environment.Environment.App.Project.OpenDocumentReadOnly(URI.Parse(dialog.FileName), false, true);
                else
                    OpenDrawing(dialog.FileName);
            }
        }

        /// <summary>Opens the settings dialog on the pages of every registered provider.</summary>
        internal void ShowSettings()
        {
            SettingsProviderRegistry registry = new SettingsProviderRegistry();
            registry.BeginInit();
            bool ok = SettingsTreeDialog.ShowSettingsTree(new object[] { registry }, null, true);
            registry.EndInit();
            if (ok)
                ApplyColorTheme();
        }

        /// <summary>Asks for a server, then for its login (kept if the user asks), or forgets the kept one.</summary>
        private static void ServerLogin(bool remove)
        {
            string server = "";
            if (!InputNameDialog.Execute("Server Login", Resources.mSpecifyServerName, ref server))
                return;
            string url = server.Contains("://") ? server : "http://" + server;
            string login, password;
            try
            {
                if (remove)
                    LoginPasswordDlg.RemovePasswordStore(url);
                else
                    LoginPasswordDlg.Execute(url, out login, out password);
            }
            catch (UriFormatException e)
            {
                Elvora.Robur.ExceptionHandler.Report(e, true);
            }
        }

        /// <summary>The tool windows come back as they were left.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ApplyColorTheme();
            RootDataSave.Current.GetPart<FramesLayoutSettings>("FramesLayout").Apply(Windows);
            if (!string.IsNullOrEmpty(StartPath) && StartPath.EndsWith("." + RoburProject.ProjectExtension))
                AppCommon.OpenProject(URI.Parse(StartPath), false);
            else if (!string.IsNullOrEmpty(StartPath))
                OpenDrawing(StartPath);
            OnActiveDocumentChanged();
        }

        /// <summary>The Start page shows while no document does; the title names the open project.</summary>
        private void OnActiveDocumentChanged()
        {
            StartPage.Visible = Elvora.Robur.Environment.Environment.App.ActiveDocument == null;
            if (StartPage.Visible)
                StartPage.BringToFront();
            Text = AppCommon.CurrentProject == null ? "Robur" : AppCommon.CurrentProject.Project.Name + " - Robur";
        }

        /// <summary>
        /// Closing closes the project, unless one of its windows refuses; the layout of the tool
        /// windows is kept for the next start when the layout settings save it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            e.Cancel = e.Cancel || !AppCommon.CloseProject();
            if (!e.Cancel && RootDataSave.Current.GetPart<UserLayoutSettings>("Layout").IsAutoSave)
                RootDataSave.Current.GetPart<FramesLayoutSettings>("FramesLayout").Scrape(Windows);
        }

        /// <summary>The strip painter of the colour theme, made at the start and when the settings change.</summary>
        private StripPainterBase painter;

        /// <summary>
        /// Paints the menu, every tool strip, the status strip and the document tabs in the colour
        /// theme of the layout settings: the system look, or the Black or Blue scheme.
        /// </summary>
        private void ApplyColorTheme()
        {
            WindowsColorTheme theme = RootDataSave.Current.GetPart<UserLayoutSettings>("Layout").ColorTheme;
            ColorScheme scheme = theme == WindowsColorTheme.Black ? new BlackColorScheme() : theme == WindowsColorTheme.Blue ? (ColorScheme)new BlueColorScheme() : null;
            painter = scheme == null ? (StripPainterBase)new PlainStripPainter() : new ThemedStripPainter(scheme);
            painter.ApplyTheme(this);
            ApplyToStrips(painter, Controls);
            Documents.GetTabs().Theme = scheme;
        }

        private static void ApplyToStrips(StripPainterBase painter, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is StatusStrip)
                    painter.ApplyToStatusStrip((StatusStrip)control);
                else if (control is ToolStrip)
                    ApplyToToolStrip(painter, (ToolStrip)control);
                ApplyToStrips(painter, control.Controls);
                if (control is ToolStripPanel && control.Controls.Count > 0)
                    ((ToolStripPanel)control).Renderer = ((ToolStrip)control.Controls[0]).Renderer;
            }
        }

        /// <summary>The strip and the drop-downs of its items, such as the menus of the main menu.</summary>
        private static void ApplyToToolStrip(StripPainterBase painter, ToolStrip strip)
        {
            painter.ApplyToToolStrip(strip);
            foreach (ToolStripDropDownItem item in strip.Items.OfType<ToolStripDropDownItem>())
            {
                if (item.HasDropDownItems)
                    ApplyToToolStrip(painter, item.DropDown);
            }
        }

        private ToolStripMenuItem AddMenu(string text)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            MainMenu.Items.Add(item);
            return item;
        }
    }
}
