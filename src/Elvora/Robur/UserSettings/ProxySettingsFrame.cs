/*
 * Edits the proxy host of a ProxyUserSettings object. OnInit copies the host into the text box and
 * OnCommit copies the box back, so Settings must hold a non-null object before OnInit.
 */
using System;
using System.Windows.Forms;
using ProxySettings;
using Elvora.ApplicationPlatform.UserSettings;

namespace Elvora.Robur.UserSettings
{
    internal partial class ProxySettingsFrame : UserSettingsPanel
    {
        /// <summary>
        /// ProxyUserSettings.CreatePanel sets this right after construction.
        /// </summary>
        private ProxyUserSettings m_Settings = null;

        public ProxySettingsFrame()
        {
            InitializeComponent();
        }

        public ProxyUserSettings Settings
        {
            get
            {
                return m_Settings;
            }
            set
            {
                m_Settings = value;
            }
        }

        protected internal override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            tbHost.Text = m_Settings.GetProxyHost();
        }

        protected internal override bool OnCommit(CommitEventArgs e)
        {
            base.OnCommit(e);

            m_Settings.SetProxyHost(tbHost.Text);

            // Always true. The host is stored as typed, so an empty box stores an empty string.
            return true;
        }
    }
}
