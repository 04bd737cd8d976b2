using System.Windows.Forms;
using Elvora.Controls.Dialogs;
using Elvora.Robur.Controls;

namespace Wizards
{
    internal partial class WizardController
    {
        private TreeView _layersTree;

        /// <summary>The active drawing's wizard: a page listing its layers, then its password page.</summary>
        public WizardController()
        {
            WizardFrame layers = new WizardFrame();
            _layersTree = new TreeView();
            _layersTree.Dock = DockStyle.Fill;
            _layersTree.AfterSelect += new TreeViewEventHandler(LayersTree_AfterSelect);
            layers.Controls.Add(_layersTree);
            Frames.Add(layers);
            Frames.Add(new PasswordFrame());
            InitLayersTreeList();
        }
    }
}
