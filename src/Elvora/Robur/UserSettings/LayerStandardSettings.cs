using System.Collections.Generic;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Dwg.Smt;
using Elvora.Stg;

namespace Elvora.Robur.UserSettings
{
    /// <summary>
    /// The layer chosen for each layer standard, shown on the layer standards page.
    /// </summary>
    internal class LayerStandardSettings : SimpleUserSettings, IStgSerializable
    {
        private readonly Dictionary<string, string> m_LayerNames = new Dictionary<string, string>();

        protected override string Path
        {
            get { return Properties.Resources.sLayerStandards; }
        }

        protected override UserSettingsPanel CreatePanel()
        {
            LayerStandardsPanel panel = new LayerStandardsPanel();
            panel.Settings = this;
            return panel;
        }

        /// <summary>
        /// The layer chosen for the standard; until one is chosen, the standard's description.
        /// </summary>
        public string GetLayerName(LayerStandard standard)
        {
            string name;
            return m_LayerNames.TryGetValue(standard.DescriptionStandard, out name) ? name : standard.DescriptionStandard;
        }

        public void SetLayerName(string key, string name)
        {
            m_LayerNames[key] = name;
        }

        /// <summary>One attribute per standard of the table, named by its description.</summary>
        public void LoadFromStg(StgNode node)
        {
            foreach (LayerStandard standard in LayerStandard.Standards)
            {
                string name = node.GetAttributeString(standard.DescriptionStandard);
                if (name != null)
                {
                    m_LayerNames[standard.DescriptionStandard] = name;
                }
            }
        }

        public void SaveToStg(StgNode node)
        {
            foreach (KeyValuePair<string, string> layerName in m_LayerNames)
            {
                node.SetAttributeString(layerName.Key, layerName.Value);
            }
        }
    }
}
