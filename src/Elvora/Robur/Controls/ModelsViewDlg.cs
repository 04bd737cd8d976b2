using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Elvora.Controls;
using Elvora.Controls.Dialogs;
using Elvora.ApplicationEnvironment;
using Elvora.ApplicationPlatform.Core;
using Elvora.ApplicationPlatform;

namespace Elvora.Robur.Controls
{
    internal partial class ModelsViewDlg : SimpleDlg
    {
        public ModelsViewDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The single-pick form refuses more than one checked row with a warning and stays open.
        /// Else, when at least one item is checked, every unchecked model is marked 1 in _hidden,
        /// and every checked model is taken out of it. With nothing checked, _hidden is left
        /// unchanged.
        /// </summary>
        protected override bool DoCommit()
        {
            if (_single)
            {
                if (_view.CheckedItems.Count <= 1)
                    return true;
                PlatformApp.Instance.ShowWarning("Models.View", TtkStrings.DisableLayersCountErrorMessage);
                return false;
            }

            if (_view.CheckedItems.Count > 0)
            {
                var checkItems = (from item in _view.CheckedItems.OfType<ModelsViewItem>() select item.Model);
                var hiddenItems = (from item in _view.Items.OfType<ModelsViewItem>() where !_view.CheckedItems.Contains(item) select item);

                foreach (var item in hiddenItems)
                    _hidden[item.Model] = 1;

                foreach (var item in checkItems)
                    _hidden.Remove(item);
            }

            return true;
        }

        protected override void DoInit()
        {
            var selectedProject = AppCommon.CurrentProject;
            Trace.Assert(selectedProject != null);

            // Each RoburProject gets two entries: the project itself, and its "Robur.mdb" table.
            // The project's checked state comes from IsProjectHidden, and the table's state comes from
            // _hidden. The models passed to Execute follow, unchecked where its predicate hides
            // them.
            foreach (var itemProject in Elvora.Robur.AppCommon.Instances)
            {
                if(itemProject != null)
                {
                    var projectState = itemProject.IsProjectHidden ? ModelsViewItem.State.Unchecked : ModelsViewItem.State.Checked;
                    var projectItem = ModelsViewItem.CreateItem(itemProject, projectState, itemProject.Name, (Bitmap)PlatformApp.Instance.SmallIcon("projectsolid.ico"));

                    projectItem.Checked = projectState == ModelsViewItem.State.Checked;
                    // Entries that share the current project's host are drawn in bold.
                    if (itemProject.Host == selectedProject.Host)
                        projectItem.SetFont(itemProject.Host == selectedProject.Host ? new Font(Font, FontStyle.Bold) : Font);
                    projectItem.Group = _view.Groups.GroupFor(projectItem.Model);
                    _view.Items.Add(projectItem);

                    var tableState = _hidden.ContainsKey(itemProject.Table) ? ModelsViewItem.State.Unchecked : ModelsViewItem.State.Checked;
                    var tableItem = ModelsViewItem.CreateItem(itemProject.Table, tableState, "Robur.mdb", (Bitmap) PlatformApp.Instance.SmallIcon("roburtablesolid.png"));

                    tableItem.Checked = tableState == ModelsViewItem.State.Checked;
                    if (itemProject.Host == selectedProject.Host)
                        tableItem.SetFont(itemProject.Host == selectedProject.Host ? new Font(Font, FontStyle.Bold) : Font);

                    tableItem.Group = _view.Groups.GroupFor(tableItem.Model);
                    _view.Items.Add(tableItem);
                }
                   
            }

            foreach (var model in _models)
            {
                var modelItem = ModelsViewItem.CreateItem(model, _hiddenModel(model) ? ModelsViewItem.State.Unchecked : ModelsViewItem.State.Checked, model.Name, (Bitmap) PlatformApp.Instance.SmallIcon("roburmodel.png"));
                modelItem.Group = _view.Groups.GroupFor(model);
                _view.Items.Add(modelItem);
            }
        }

        /// <summary>
        /// This is the single-selection form. Zero checked items gives a null selection, and one
        /// item gives that model. If more are checked, DoCommit warns and the dialog stays open.
        /// </summary>
        public static bool Execute(Predicate<IProjectModel> hidden, IProjectModel[] models, ref IProjectModel selected)
        {
            using (var dlg = new ModelsViewDlg { _single = true })
                if (dlg.InitializeDialog(hidden, models))
                {
                    if (DialogResult.OK == dlg.ShowDialog())
                    {
                        var checkedItemsCount = dlg._view.CheckedItems.Count;
                        if (checkedItemsCount == 0)
                        {
                            selected = null;
                            return true;
                        }
                        else if (checkedItemsCount == 1)
                        {
                            selected = ((ModelsViewItem) dlg._view.CheckedItems[0]).Model;
                            return true;
                        }
                    }
                }

            return false;
        }

        /// <summary>
        /// This is the multi-selection form. Only checked items that have a ProjectView are
        /// returned. An empty result is an empty array, never null.
        /// </summary>
        public static bool Execute(Predicate<IProjectModel> hidden, IProjectModel[] models, ref IProjectModel[] selected)
        {
            using (var dlg = new ModelsViewDlg())
                if (dlg.InitializeDialog(hidden, models))
                {
                    if (DialogResult.OK == dlg.ShowDialog())
                    {
                        selected = Array.ConvertAll(dlg._view.CheckedItems.OfType<ModelsViewItem>().Where(item => item.ProjectView != null).ToArray(), item => item.Model);
                        if (selected.Length == 0)
                            selected = new IProjectModel[] { };

                        return true;
                    }
                }

            return false;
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
    }
}
