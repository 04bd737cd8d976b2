/*
 * Stores a proxy host string and persists it as the ProxyHost attribute of a storage node. Through
 * SimpleUserSettings it supplies, under the path /Proxy, a ProxySettingsFrame bound to itself as
 * its settings page.
 */
using Elvora.Stg;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.UserSettings;

namespace ProxySettings
{
    internal class ProxyUserSettings : SimpleUserSettings, IStgSerializable
    {
        private string m_ProxyHost;

        public ProxyUserSettings()
        {
        }

        #region SimpleUserSettings Members

        protected override string Path
        {
            get { return "/Proxy"; }
        }

        protected override UserSettingsPanel CreatePanel()
        {
            // The frame receives this object, so its commit writes straight into these settings.
            ProxySettingsFrame frame = new ProxySettingsFrame();
            frame.Settings = this;
            return frame;
        }

        #endregion

        public string GetProxyHost()
        {
            return m_ProxyHost;
        }

        public void SetProxyHost(string value)
        {
            m_ProxyHost = value;
        }

        #region Persistency

        /// <summary>
        /// Overwrites the host with whatever the node returns for ProxyHost.
        /// </summary>
        public void LoadFromStg(StgNode node)
        {
            m_ProxyHost = node.GetAttributeString("ProxyHost");
        }

        public void SaveToStg(StgNode node)
        {
            node.SetAttributeString("ProxyHost", m_ProxyHost);
        }

        #endregion
    }
}
