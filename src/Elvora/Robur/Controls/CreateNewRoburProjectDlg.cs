/*
 * Modal dialog that either creates a new Robur project from a template or gathers the name,
 * comments and folder for Save As; ExecuteCreateProject and ExecuteSaveAs each run the matching
 * Initialize method, show the dialog and read its controls after OK. On show, the location tree is
 * filled at once, and project types, masters and templates are filled through work queued on the
 * UI thread; a master choice refills the templates, and a template choice shows its preview. On
 * OK, DoCommit puts the tree choice plus the name into the single cbLocation entry that URI and
 * the create check read, and gbTemplate.Enabled tells the two modes apart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using System.Windows.Media;
using System.IO.Compression;
using Elvora.ApplicationEnvironment;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform.Core.FileManager;
using Elvora.ApplicationPlatform.Dialogs;
using Elvora.ApplicationPlatform.Documents;
using Elvora.ApplicationPlatform.Errors;
using Elvora.ApplicationPlatform.Plugins;
using Elvora.ApplicationPlatform.Templates;
using Elvora.Controls.Common;
using Elvora.Controls.Dialogs;
using Elvora.Dwg;
using Elvora.ComponentModel;
using Elvora.FoundationClasses;
using Elvora.Robur.UserSettings;
using Elvora.Robur.Controls;

namespace Elvora.Robur.Controls
{
    public partial class CreateNewRoburProjectDlg : SimpleDlg
    {
        /// <summary>
        /// Wraps a URI so it can be a tree node tag or a cbLocation entry; DoCommit, the URI
        /// property, FinallizeCreateProject and cbChangeLocation_CheckedChanged all read its
        /// Location.
        /// </summary>
        private class LocationItem
        {
            public URI Location { get; private set; }
            public LocationItem(URI uri)
            {
                Location = uri;
            }
            public override string ToString()
            {
                // Local locations show their local path; others show user@host: and then the path,
                // with the port written before the path unless it is 80. For example user u, host
                // h, port 8080 and path /p give u@h:8080/p, while port 80 gives u@h:/p.
                return Location.IsLocal ? Location.LocalPath
                                        : (Location.User + '@' + Location.Host + ':' + (Location.Port == 80 ? Location.LocalPath
                                                                                                            : Location.Port + Location.LocalPath));
            }
        }

        /// <summary>
        /// A template list entry: the template plus the master name that ExecuteCreateProject
        /// stores in the new project, which may be null. Its text is the template's name, which
        /// Compare also sorts by.
        /// </summary>
        private class TemplateItem
        {
            public Template Template { get; private set; }
            public string TemplateName { get; private set; }
            public TemplateItem(Template template, string templateName)
            {
                Template = template;
                TemplateName = templateName;
            }
            public override string ToString()
            {
                return Template.Name;
            }
        }

        /// <summary>
        /// Returns the new project, or null when the dialog ends other than with OK. The project is
        /// created from the given type, the selected template and the URI built by DoCommit; an
        /// editor then writes the comments and master into it and saves, and finally it is reopened
        /// read-only to report a successful access.
        /// </summary>
        internal static Project ExecuteCreateProject(ProjectTypeInfo projectTypeInfo)
        {
            using (var dlg = new CreateNewRoburProjectDlg())
            {
                dlg.InitializeCreateProject();
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    // DoCommit's create check returns false when no template is selected, so after
                    // OK this cast is expected to yield an item.
                    var templateInfo = (TemplateItem) dlg.cbTemplates.SelectedItem;
                    using (var elvora = new ElvoraProject())
                    {
                        // The dialog is not yet disposed, so its URI property still reads the
                        // cbLocation entry that DoCommit left selected.
                        var newProject = elvora.CreateProject(projectTypeInfo, templateInfo.Template, Elvora.FoundationClasses.URI.Parse(dlg.URI));
                        using (var editor = new ElvoraProjectEditorUsingProjectModel(newProject))
                        using (var document = new RoburProjectDocument(editor))
                        {
                            // TemplateName comes from the selected master, or else from the
                            // template's master model URI. When both are null, no master is stored.
                            document.Model.Comments = dlg.tbComments.Text;
                            if (templateInfo.TemplateName != null)
                            {
                                document.Model.MasterPath = templateInfo.TemplateName;
                            }
                            // Saving before the editor and document are disposed writes the
                            // comments and master, so the read-only reopen below sees the saved
                            // file.
                            document.Save();
                        }

                        // The editor is opened read-only at the same URI only to call
                        // OnAccessSuccess, and is disposed right after.
                        using (var editor = (ElvoraProjectEditor) ElvoraProjectEditor.Open(Elvora.FoundationClasses.URI.Parse(dlg.URI), FileManager.ReadOnly)) editor.OnAccessSuccess();
                        return newProject;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns false with all three outputs null unless the dialog ends with OK. Otherwise name
        /// and comments come straight from the text boxes, and drive from the URI that DoCommit
        /// built.
        /// </summary>
        internal static bool ExecuteSaveAs(RoburProjectModel project, out string name, out string comments, out string drive)
        {
            using (var dlg = new CreateNewRoburProjectDlg())
            {
                dlg.InitializeSaveAs(project);
                if (DialogResult.OK == dlg.ShowDialog())
                {
                    name = dlg.tbName.Text;
                    comments = dlg.tbComments.Text;
                    // The folder the project is written to: the chosen location's folder named
                    // after the project.
                    var target = Elvora.FoundationClasses.URI.Parse(dlg.URI);
                    // For a local target GetDirectoryName drops the project file name from
                    // dlg.URI, leaving its folder; a remote target instead gets
                    // FileManager.ProjectDir combined onto the parsed URI and turned back into
                    // text.
                    drive = target.IsLocal ? Path.GetDirectoryName(dlg.URI) : target.Combine(FileManager.ProjectDir).ToString();
                    return true;
                }

                name = null;
                comments = null;
                drive = null;
                return false;
            }
        }

        public CreateNewRoburProjectDlg()
        {
            // InitializeComponent must run before the handlers are attached and the labels
            // measured, because it creates every control used below; cbLocation's selection
            // handler is attached inside it.
            InitializeComponent();
            Text = TtkStrings.UI_Title;
            tbName.TextChanged += tbName_TextChanged;
            cbTemplates.SelectedIndexChanged += cbTemplates_SelectedIndexChanged;
            cbMaster.SelectedIndexChanged += cbMaster_SelectedIndexChanged;
            tvDrives.BeforeExpand += TvDrives_BeforeExpand;
            cbChangeLocation.CheckedChanged += cbChangeLocation_CheckedChanged;

            // Auxiliary initialization
            lbLocation.Width = MeasureCaptionExtent(lbLocation.Text, lbLocation.Font);
            lbName.Width = MeasureCaptionExtent(lbName.Text, lbName.Font);
            lbComments.Width = MeasureCaptionExtent(lbComments.Text, lbComments.Font);
            lbTemplate.Width = MeasureCaptionExtent(lbTemplate.Text, lbTemplate.Font);
            lbTemplateType.Width = MeasureCaptionExtent(lbTemplateType.Text, lbTemplateType.Font);
        }

        /// <summary>
        /// This is the target project file: the selected location combined with
        /// "&lt;name&gt;.&lt;ProjectExtension&gt;". It requires a LocationItem to be selected, or the
        /// cast to null throws.
        /// </summary>
        public string URI
        {
            get { return (cbLocation.SelectedItem as LocationItem).Location.Combine(tbName.Text + '.' + RoburProject.ProjectExtension).PathAndQueryAndFragment; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The tree is filled synchronously first: FillTemplateLists, run later, selects
            // tvDrives.Nodes[0], which exists because InitializeDrives always adds the two fixed
            // nodes.
            InitializeDrives();
            // The work queued on the UI thread adds project types to a shared list once, then
            // fills the project types, masters and templates.
            Action action = new Action(() =>
            {
                // BeginInvoke posts the fill to this form's thread, so the combo boxes are touched
                // only there; the action itself then sleeps 100 ms before returning to the waiter.
                this.BeginInvoke((new Action(() =>
                    {
                        if (CreateNewRoburProject.ProjectTypes.Count == 0)
                            CreateNewRoburProject.ProjectTypes.AddRange(TemplateAPI.GetProjectTypesInfo());
                        FillTemplateLists();
                    }
                    )));
                Thread.Sleep(100);
            });
            waiter.SetAction(action);
        }

        /// <summary>
        /// Gives every child of the expanding node whose tag is a LocationItem an empty child node,
        /// so that child shows an expand sign; children with any other tag get none. Each expansion
        /// adds one more empty child to each such node.
        /// </summary>
        private void TvDrives_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node;
            foreach (TreeNode item in node.Nodes)
            {
                var info = item.Tag as LocationItem;
                if (info != null)
                    item.Nodes.Add(new TreeNode());
            }
        }

        /// <summary>
        /// Two fixed entries, "Projects" and "Desktop\Robur\Projects", come first. The drives known
        /// to DBURI follow them, then its data stores.
        /// </summary>
        private void InitializeDrives()
        {
            // Clearing first keeps the tree from holding duplicate nodes if this runs again.
            tvDrives.Nodes.Clear();
            var nodeProjects = new TreeNode("Projects");
            nodeProjects.Tag = new LocationItem(Elvora.FoundationClasses.URI.Parse(KnownFolderAPI.FolderProjects));
            tvDrives.Nodes.Add(nodeProjects);

            var nodeDesktop = new TreeNode("Desktop");
            nodeDesktop.Tag = new LocationItem(Elvora.FoundationClasses.URI.Parse(KnownFolderAPI.FolderDesktop).Append("Robur").Append("Projects"));
            tvDrives.Nodes.Add(nodeDesktop);


            foreach (var info in DBURI.Drives)
            {
                var node = new TreeNode(info.ToString());
                // Drive nodes keep the drive object itself as the tag rather than a LocationItem;
                // DoCommit takes the URI of such a tag when it is a DriveReference.
                node.Tag = info;
                tvDrives.Nodes.Add(node);
            }

            foreach (var source in DBURI.DataSources)
                tvDrives.Nodes.Add(new TreeNode(DBURI.GetScheme(source).Title) { Tag = new LocationItem(source) });
        }

        /// <summary>
        /// Sets up create mode: name and comments start empty and editable, and the enabled
        /// template group is what DoCommit later reads to run the create check. The location combo,
        /// its label, checkbox and text box are hidden, so the location comes only from the tree.
        /// </summary>
        private void InitializeCreateProject()
        {
            Text = TtkStrings.UI_NewProj;
            tbName.ReadOnly = false;
            tbName.Text = string.Empty;
            tbComments.ReadOnly = false;
            tbComments.Text = string.Empty;
            gbTemplate.Enabled = true;
            // The count guard matters because setting SelectedIndex to 0 on an empty ComboBox
            // throws ArgumentOutOfRangeException.
            if (cbLocation.Items.Count > 0)
                cbLocation.SelectedIndex = 0;

            groupBox1.Visible = true;
            cbChangeLocation.Visible = false;
            lbLocation.Visible = false;
            cbLocation.Visible = false;
            tbCurLocation.Visible = false;
        }

        /// <summary>
        /// Sets up Save As mode from an existing project: the template group is disabled, which
        /// makes DoCommit skip the create check, and the name box is editable only when
        /// AppCommon.ChangeNameAndLocationIsAllowed is true. A null project throws
        /// ArgumentException.
        /// </summary>
        private void InitializeSaveAs(RoburProjectModel project)
        {
            if (project == null)
                throw new ArgumentException("project");

            this.Text = TtkStrings.UI_SaveAs;
            OkAction.Text = TtkStrings.UI_Save;
            tbName.ReadOnly = !AppCommon.ChangeNameAndLocationIsAllowed;
            // The name is shown without its extension, so a project named Site.abc appears as
            // Site.
            tbName.Text = Path.GetFileNameWithoutExtension(project.Name);
            tbComments.ReadOnly = false;
            tbComments.Text = project.Comments;
            gbTemplate.Enabled = false;
            if (cbLocation.Items.Count > 0)
                cbLocation.SelectedIndex = 0;

            groupBox1.Visible = true;
            cbChangeLocation.Visible = false;
            lbLocation.Visible = false;
            cbLocation.Visible = false;
            tbCurLocation.Visible = false;
        }

        /// <summary>
        /// Create-mode check run from DoCommit. It returns false with no template selected, or when
        /// the location DoCommit put in cbLocation already exists or cannot be checked; in those
        /// two cases an error dialog shows the exception message. On success CurrentDir is set to
        /// the location's local path.
        /// </summary>
        private bool FinallizeCreateProject()
        {
            var templateInfo = (TemplateItem) cbTemplates.SelectedItem;
            if (templateInfo == null)
                return false;

            var locationInfo = (LocationItem)cbLocation.SelectedItem;
            try
            {
                // An existing location is thrown as an exception so that it goes through the same
                // catch and error dialog as a failure inside Exists.
                if (locationInfo.Location.Exists(FileManager.ReadOnly))
                    throw new ApplicationPlatformException(string.Format("Проект {0} существует.", locationInfo.Location.FileName));
            }
            catch (Exception ex)
            {
                ErrorDlg.Show("Создание нового проекта", "Ошибка при проверке проекта.", ex.Message);
                return false;
            }

            CurrentDir = locationInfo.Location.LocalPath;
            return true;
        }

        /// <summary>
        /// Save As needs no check at this point, so DoCommit returns true in that mode.
        /// </summary>
        private bool FinallizeSaveAs()
        {
            return true;
        }

        /// <summary>
        /// The location tree's choice (the projects folder when there is none), with the project's
        /// name, becomes the location; then the mode's own check runs.
        /// </summary>
        protected override bool DoCommit()
        {
            object place = tvDrives.SelectedNode == null ? null : tvDrives.SelectedNode.Tag;
            // A LocationItem tag gives its Location and a DriveReference tag gives its URI; a null
            // node or any other tag falls back to the projects folder.
            URI location = place is LocationItem ? ((LocationItem)place).Location : place is DriveReference ? ((DriveReference)place).URI : Elvora.FoundationClasses.URI.Parse(KnownFolderAPI.FolderProjects);
            cbLocation.Items.Clear();
            // The combo is rebuilt to hold exactly this entry, the chosen place combined with the
            // typed name, and it is selected because the URI property and FinallizeCreateProject
            // read SelectedItem. For example, the Projects node with the name Demo gives the
            // projects folder combined with Demo.
            cbLocation.SelectedIndex = cbLocation.Items.Add(new LocationItem(location.Combine(tbName.Text)));
            // An enabled template group means create mode, as set by InitializeCreateProject.
            return gbTemplate.Enabled ? FinallizeCreateProject() : FinallizeSaveAs();
        }

        /// <summary>
        /// Fills the project types, then the masters of the templates after a blank entry that
        /// stands for no master; choosing the master fills the templates.
        /// </summary>
        private void FillTemplateLists()
        {
            cbTemplateType.Items.Clear();
            cbTemplateType.Items.AddRange(CreateNewRoburProject.ProjectTypes.ToArray());
            // Needs at least one project type, because selecting index 0 of an empty list throws.
            cbTemplateType.SelectedIndex = 0;
            // The project type whose document class is RoburProjectDocument supplies the
            // templates; cbMaster_SelectedIndexChanged looks it up the same way.
            var proj = CreateNewRoburProject.ProjectTypes.Find(t => t.DocumentClass == typeof(RoburProjectDocument));
            cbMaster.Items.Clear();
            cbMaster.Items.Add(DBNull.Value);
            // Masters are the distinct non-null MasterModelURI values over every template of every
            // template info for that type, in the order found.
            foreach (var master in TemplateAPI.GetTemplatesInfo(proj, null).SelectMany(info => TemplateAPI.GetTemplates(info, null)).Select(template => template.MasterModelURI).Where(m => m != null).Distinct())
                cbMaster.Items.Add(master);
            // The list was just cleared, so setting index 0 is a change and fires
            // cbMaster_SelectedIndexChanged, which fills cbTemplates.
            cbMaster.SelectedIndex = 0;
            // The first tree node, the projects folder, is preselected as DoCommit's default
            // location.
            tvDrives.SelectedNode = tvDrives.Nodes[0];
            UpdateActions();
        }

        private void tbName_TextChanged(object sender, EventArgs e)
        {
            UpdateActions();
        }

        private void UpdateActions()
        {
            // OK is enabled only while the name holds a character other than whitespace;
            // tbName_TextChanged and FillTemplateLists both call this.
            OkAction.Enabled = ProjectNameIsNotEmpty(tbName.Text);
        }

        private bool ProjectNameIsNotEmpty(string projectName)
        {
            return !string.IsNullOrWhiteSpace(projectName);
        }

        /// <summary>
        /// Shows the selected template's preview.png and its description from config.xml, both
        /// looked up in the folder that holds the template file, and titles groupBox2 with the
        /// template name; a missing file leaves the picture empty or the text blank.
        /// </summary>
        private void cbTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            var templateInfo = (TemplateItem) cbTemplates.SelectedItem;
            if (templateInfo == null)
                return;
            var projectPath = Path.GetDirectoryName(templateInfo.Template.URI.LocalPath);
            var imagePath = Path.ChangeExtension(Path.Combine(projectPath, "preview.png"), ".png");
            // The old image is held and disposed only after the new one is assigned, so the
            // picture box is not left holding a disposed image.
            var previous = pImage.Image;
            pImage.Image = File.Exists(imagePath) ? System.Drawing.Image.FromFile(imagePath) : null;
            if (previous != null)
                previous.Dispose();
            groupBox2.Text = templateInfo.Template.Name;

            string xmlPath = Path.ChangeExtension(Path.Combine(projectPath, "config.xml"), ".xml");            
            if (File.Exists(xmlPath))
            {
                // The config is loaded as an application document; its commands are initialized
                // through the first running application instance, if any, before
                // TemplateDepiction.Execute turns it into the description text.
                var document = ElvoraDocument.Create<WindowsFormsApplicationDocument>(xmlPath);
                var app = WindowsFormsApplicationBase.Instances.FirstOrDefault();
                if (app != null)
                    app.InitializeCommands(document.Commands);

                richTextBox1.Text = TemplateDepiction.Execute(document);
            }
            else
                richTextBox1.Text = string.Empty;
        }

        private void cbMaster_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The blank first entry is DBNull, so the as-cast gives null and templates are listed
            // without a master filter.
            var master = cbMaster.SelectedItem as string;
            cbTemplates.Items.Clear();
            var proj = CreateNewRoburProject.ProjectTypes.Find(t => t.DocumentClass == typeof(RoburProjectDocument));
            if (proj != null)
            {
                var infos = TemplateAPI.GetTemplatesInfo(proj, master);
                if (infos.Count > 0)
                {
                    // Each entry's TemplateName is the chosen master, or, with no master, the
                    // template's own MasterModelURI. Entries are then sorted by Compare.
                    var templates = infos.SelectMany(info => TemplateAPI.GetTemplates(info, master).Select(template => new TemplateItem(template, master ?? template.MasterModelURI))).ToList();
                    templates.Sort(Compare);
                    foreach (var template in templates)
                        cbTemplates.Items.Add(template);
                }
                else
                {
                    // With no template infos for this master, the preview, description and OK
                    // button are cleared along with the list.
                    cbTemplates.Items.Clear();
                    pImage.Image = null;
                    richTextBox1.Text = string.Empty;
                    OkAction.Enabled = false;
                }
            }
            // Selecting the first template fires cbTemplates_SelectedIndexChanged, which shows its
            // preview and description.
            if (cbTemplates.Items.Count > 0)
                cbTemplates.SelectedIndex = 0;
        }

        /// <summary>
        /// This also handles cbLocation.SelectedIndexChanged, which only shows the chosen location.
        /// When checked, it lists every data source and corner storage. Otherwise it lists only the
        /// project's own folder.
        /// </summary>
        private void cbChangeLocation_CheckedChanged(object sender, EventArgs e)
        {
            // Only a change of the checkbox rebuilds the list; a cbLocation selection change,
            // routed here too, goes straight to updating the shown location.
            if (sender == cbChangeLocation)
            {
                cbLocation.Items.Clear();
                // With no current project the list is left empty.
                var project = AppCommon.CurrentProject;
                if (project != null)
                {
                    if (cbChangeLocation.Checked)
                    {
                        var infos = DBURI.DataSources.Concat(project.CornerStorages);
                        foreach (URI info in infos)
                            cbLocation.Items.Add(new LocationItem(info));
                    }
                    else
                    {
                        // The project's own folder is the project URI combined with
                        // FileManager.ProjectDir and then with the project's name.
                        cbLocation.Items.Add(new LocationItem(project.URI.Combine(FileManager.ProjectDir).Combine(project.URI.Name)));
                    }
                }
            }

            LocationItem locInfo = cbLocation.SelectedItem as LocationItem;
            if(locInfo != null)
            {
                // For a remote current project the box shows the fixed relative text
                // ./ext_projects instead of the location's local path.
                if (AppCommon.CurrentProject != null && AppCommon.CurrentProject.IsRemote)
                    tbCurLocation.Text = @"./ext_projects";
                else
                    tbCurLocation.Text = locInfo.Location.LocalPath;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, taking most text, sizes and positions from the form's resources
        /// through ApplyResources. cbLocation's selection change is wired here to
        /// cbChangeLocation_CheckedChanged, and the waiter that OnShown hands its action to is
        /// created here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateNewRoburProjectDlg));
            this.tvDrives = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbName = new System.Windows.Forms.Label();
            this.tbComments = new System.Windows.Forms.TextBox();
            this.lbComments = new System.Windows.Forms.Label();
            this.gbTemplate = new System.Windows.Forms.GroupBox();
            this.lTemplate = new System.Windows.Forms.Panel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.pImage = new System.Windows.Forms.PictureBox();
            this.cbTemplates = new Elvora.Controls.ComboBox(this.components);
            this.cbMaster = new Elvora.Controls.ComboBox(this.components);
            this.lbMaster = new System.Windows.Forms.Label();
            this.lbTemplate = new System.Windows.Forms.Label();
            this.lbTemplateType = new System.Windows.Forms.Label();
            this.cbTemplateType = new Elvora.Controls.ComboBox(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.cbLocation = new Elvora.Controls.ComboBox(this.components);
            this.lbLocation = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbChangeLocation = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbCurLocation = new System.Windows.Forms.TextBox();
            this.waiter = new StudyCAD.Common.UI.Waiter();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gbTemplate.SuspendLayout();
            this.lTemplate.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvDrives
            // 
            resources.ApplyResources(this.tvDrives, "tvDrives");
            this.tvDrives.ImageList = this.imageList;
            this.tvDrives.Name = "tvDrives";
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.Name = "tbName";
            // 
            // lbName
            // 
            resources.ApplyResources(this.lbName, "lbName");
            this.lbName.Name = "lbName";
            // 
            // tbComments
            // 
            resources.ApplyResources(this.tbComments, "tbComments");
            this.tbComments.Name = "tbComments";
            // 
            // lbComments
            // 
            resources.ApplyResources(this.lbComments, "lbComments");
            this.lbComments.Name = "lbComments";
            // 
            // gbTemplate
            // 
            this.gbTemplate.Controls.Add(this.lTemplate);
            this.gbTemplate.Controls.Add(this.cbTemplates);
            this.gbTemplate.Controls.Add(this.cbMaster);
            this.gbTemplate.Controls.Add(this.lbMaster);
            this.gbTemplate.Controls.Add(this.lbTemplate);
            this.gbTemplate.Controls.Add(this.lbTemplateType);
            this.gbTemplate.Controls.Add(this.cbTemplateType);
            resources.ApplyResources(this.gbTemplate, "gbTemplate");
            this.gbTemplate.Name = "gbTemplate";
            this.gbTemplate.TabStop = false;
            // 
            // lTemplate
            // 
            this.lTemplate.Controls.Add(this.richTextBox1);
            this.lTemplate.Controls.Add(this.pImage);
            resources.ApplyResources(this.lTemplate, "lTemplate");
            this.lTemplate.Name = "lTemplate";
            // 
            // richTextBox1
            // 
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            // 
            // pImage
            // 
            resources.ApplyResources(this.pImage, "pImage");
            this.pImage.BackColor = System.Drawing.Color.White;
            this.pImage.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pImage.Name = "pImage";
            // 
            // cbTemplates
            // 
            this.cbTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbTemplates, "cbTemplates");
            this.cbTemplates.MetricUnit = Elvora.ComponentModel.MetricUnit.None;
            this.cbTemplates.Name = "cbTemplates";
            // 
            // cbMaster
            // 
            this.cbMaster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbMaster, "cbMaster");
            this.cbMaster.MetricUnit = Elvora.ComponentModel.MetricUnit.None;
            this.cbMaster.Name = "cbMaster";
            // 
            // lbMaster
            // 
            resources.ApplyResources(this.lbMaster, "lbMaster");
            this.lbMaster.Name = "lbMaster";
            // 
            // lbTemplate
            // 
            resources.ApplyResources(this.lbTemplate, "lbTemplate");
            this.lbTemplate.Name = "lbTemplate";
            // 
            // lbTemplateType
            // 
            resources.ApplyResources(this.lbTemplateType, "lbTemplateType");
            this.lbTemplateType.Name = "lbTemplateType";
            // 
            // cbTemplateType
            // 
            this.cbTemplateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbTemplateType, "cbTemplateType");
            this.cbTemplateType.MetricUnit = Elvora.ComponentModel.MetricUnit.None;
            this.cbTemplateType.Name = "cbTemplateType";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbLocation
            // 
            this.cbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbLocation, "cbLocation");
            this.cbLocation.MetricUnit = Elvora.ComponentModel.MetricUnit.None;
            this.cbLocation.Name = "cbLocation";
            this.cbLocation.SelectedIndexChanged += new System.EventHandler(this.cbChangeLocation_CheckedChanged);
            // 
            // lbLocation
            // 
            resources.ApplyResources(this.lbLocation, "lbLocation");
            this.lbLocation.Name = "lbLocation";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbChangeLocation
            // 
            resources.ApplyResources(this.cbChangeLocation, "cbChangeLocation");
            this.cbChangeLocation.Name = "cbChangeLocation";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbComments);
            this.panel1.Controls.Add(this.lbComments);
            this.panel1.Controls.Add(this.tbName);
            this.panel1.Controls.Add(this.lbName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tbCurLocation
            // 
            resources.ApplyResources(this.tbCurLocation, "tbCurLocation");
            this.tbCurLocation.Name = "tbCurLocation";
            this.tbCurLocation.ReadOnly = true;
            // 
            // waiter
            // 
            resources.ApplyResources(this.waiter, "waiter");
            this.waiter.Name = "waiter";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gbTemplate);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // CreateNewRoburProjectDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvDrives);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.cbChangeLocation);
            this.Controls.Add(this.tbCurLocation);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cbLocation);
            this.Controls.Add(this.lbLocation);
            this.Controls.Add(this.waiter);
            this.GenericDialogResult = Elvora.ApplicationPlatform.GenericDialogResult.Create;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateNewRoburProjectDlg";
            this.ShowHelpStatus = true;
            this.gbTemplate.ResumeLayout(false);
            this.lTemplate.ResumeLayout(false);
            this.lTemplate.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Tests the resource's file name for an .RDB ending after upper-casing it, so a.rdb and
        /// A.Rdb both match.
        /// </summary>
        private static bool ExtractDocument(IResource resource)
        {
            return resource.Url.FileName.ToUpper().EndsWith(".RDB");
        }

        /// <summary>
        /// Accepts only resources that are not folders and whose name passes ExtractDocument.
        /// </summary>
        private static bool FilterDocument(IResource resource)
        {
            return !resource.Folder && ExtractDocument(resource);
        }

        /// <summary>
        /// Ordinal comparison of the displayed template names, so upper case sorts before lower
        /// case: Zeta comes before alpha because Z is 90 and a is 97.
        /// </summary>
        private static int Compare(TemplateItem a, TemplateItem b)
        {
            return string.CompareOrdinal(a.ToString(), b.ToString());
        }
    }
}
