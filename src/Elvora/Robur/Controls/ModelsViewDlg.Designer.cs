using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elvora.ApplicationPlatform.Core;

namespace Elvora.Robur.Controls
{
    internal partial class ModelsViewDlg
    {
        private System.ComponentModel.IContainer components;
        private ListView _view;
        private Dictionary<IProjectModel, int> _hidden;
        private Predicate<IProjectModel> _hiddenModel;
        private IProjectModel[] _models;
        /// <summary>The single-pick form: more than one checked row is a mistake to correct.</summary>
        private bool _single;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _view = new ListView { Name = "_view", Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
            _view.SmallImageList = new ImageList(components);
            _view.Columns.Add("", 300);
            Controls.Add(_view);
            ClientSize = new Size(360, 320);
            Text = Properties.Resources.sModels;
        }

        /// <summary>
        /// Keeps the models to list and the predicate that tells the hidden ones, and takes the
        /// open project's hidden models; false when no project is open.
        /// </summary>
        private bool InitializeDialog(Predicate<IProjectModel> hidden, IProjectModel[] models)
        {
            if (AppCommon.CurrentProject == null)
                return false;
            _hidden = AppCommon.CurrentProject.HiddenModels;
            _hiddenModel = hidden;
            _models = models;
            return true;
        }

        /// <summary>The rows' icons go into the list's images by their texts.</summary>
        protected override void OnShown(EventArgs e)
        {
            foreach (ModelsViewItem item in _view.Items)
                _view.SmallImageList.Images.Add(item.ImageKey, item.Icon);
            base.OnShown(e);
        }
    }
}
