/*
 * Holds the common project environment settings and shows them on a frame that edits this same
 * instance. It reads and writes them as a storage node with two attributes plus one Drive child
 * per drive.
 */
using System.Collections.Generic;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.UserSettings;
using Elvora.Stg;

namespace ProjectSettings
{
    /// <summary>
    /// The settings of the common project environment page: the user templates folder, the
    /// default settings folder and the project drives, each a name and a URL.
    /// </summary>
    internal class CommonProjectEnvironmentSettings : SimpleUserSettings, IStgSerializable
    {
        /// <summary>
        /// Drives returns this very list, so callers and the frame add, remove and reorder drives
        /// in place.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> m_Drives = new List<KeyValuePair<string, string>>();

        public string UserTemplatesPath { get; set; }

        public string DefaultSettingsPath { get; set; }

        /// <summary>Name and URL of each drive, in the order shown.</summary>
        public List<KeyValuePair<string, string>> Drives
        {
            get { return m_Drives; }
        }

        protected override string Path
        {
            get { return "Project/Common"; }
        }

        protected override UserSettingsPanel CreatePanel()
        {
            CommonProjectEnvironmentSettingsFrame frame = new CommonProjectEnvironmentSettingsFrame();
            // The frame gets this object, not a copy, so its edits land here directly.
            frame.Settings = this;
            return frame;
        }

        public void LoadFromStg(StgNode node)
        {
            UserTemplatesPath = node.GetAttributeString("UserTemplatesPath");
            DefaultSettingsPath = node.GetAttributeString("DefaultSettingsPath");
            // Clearing first makes a load replace the drives; child nodes with other names are
            // skipped.
            m_Drives.Clear();
            foreach (StgNode drive in node.ValueNodes)
            {
                if (drive.Name == "Drive")
                {
                    m_Drives.Add(new KeyValuePair<string, string>(drive.GetAttributeString("Name"), drive.Value));
                }
            }
        }

        public void SaveToStg(StgNode node)
        {
            node.SetAttributeString("UserTemplatesPath", UserTemplatesPath);
            node.SetAttributeString("DefaultSettingsPath", DefaultSettingsPath);
            foreach (KeyValuePair<string, string> drive in m_Drives)
            {
                // Each drive becomes a Drive child with the name as an attribute and the URL as
                // the node value, the form that LoadFromStg reads back.
                StgNode driveNode = new StgNode(node, "Drive");
                driveNode.SetAttributeString("Name", drive.Key);
                driveNode.Value = drive.Value;
            }
        }
    }
}
