/*
 * Wizard controller that moves between frames by index, reports no change, and fills _layersTree
 * with the layer names of the active drawing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Elvora.Controls.Dialogs;
using Elvora.ApplicationPlatform;
using Elvora.ApplicationEnvironment;


namespace Wizards
{
    internal partial class WizardController : SimpleWizardController
    {
        /// <summary>
        /// Only selections made by keyboard or mouse move focus to the layers tree; selections made
        /// from code are ignored.
        /// </summary>
        private void LayersTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            switch (e.Action)
            {
                case TreeViewAction.ByKeyboard:
                case TreeViewAction.ByMouse:
                    _layersTree.Select();
                    break;
            }
        }

        public override WizardState State
        {
            get { return WizardState.NotChanged; }
        }

        /// <summary>
        /// Both step methods pass FrameIndex plus or minus one straight to ShowFrame.
        /// </summary>
        public override void GoNext()
        {
            ShowFrame(FrameIndex + 1);
        }

        public override void GoPrevious()
        {
            ShowFrame(FrameIndex - 1);
        }

        /// <summary>Lists the layers of the active drawing.</summary>
        private void InitLayersTreeList()
        {
            // Nothing is added when the active document is not a CadView, and names are appended
            // to any nodes already in the tree.
            Elvora.Cad.View.CadView view = Elvora.Robur.Environment.Environment.App.ActiveDocument as Elvora.Cad.View.CadView;
            if (view != null)
            {
                foreach (Elvora.Dwg.DrawingLayer layer in view.Document.Layers)
                {
                    _layersTree.Nodes.Add(layer.Name);
                }
            }
        }

        private void OpenHelp()
        {
        }
    }
}
