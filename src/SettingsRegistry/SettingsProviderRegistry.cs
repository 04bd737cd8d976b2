/*
 * Collects the settings providers kept in the user settings store into one flat provider that the
 * settings tree can show. The constructor fetches each store part, keeps those that are
 * IUserSettingsProvider, and wraps every moniker of each in a ProviderEntry. These entries are the
 * registry's own monikers: CreatePanel, GetPath and GetSortOrder unwrap an entry and forward to
 * its provider with the original moniker. BeginInit and EndInit are passed on to every collected
 * part that supports ISupportInitialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using AppSettingsState;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Robur.UserSettings;
using ProjectSettings;
using ProxySettings;
using Settings;

namespace SettingsRegistry
{
    internal class SettingsProviderRegistry : IUserSettingsProvider, ISupportInitialize
    {
        /// <summary>
        /// Providers that also implement ISupportInitialize, in the order found. A part that is not
        /// a provider is never added here, even if it supports initialization.
        /// </summary>
        private List<ISupportInitialize> m_Initializables;
        /// <summary>
        /// One entry per provider moniker, built once in the constructor. Later changes to a
        /// provider's monikers are not picked up.
        /// </summary>
        private List<ProviderEntry> m_Entries;

        public SettingsProviderRegistry()
        {
            m_Initializables = new List<ISupportInitialize>();
            m_Entries = new List<ProviderEntry>();

            // The order here is the order entries are added; the tree later sorts by sort order,
            // then name. The providers are the parts kept in the user settings store, so what the
            // pages commit is what the store saves.
            RootDataSave store = RootDataSave.Current;
            object[] sources = new object[] { store.GetPart<ProjectSettingsProvider>("Project"), store.GetPart<ProxyUserSettings>("Proxy"),
                store.GetPart<UserLayoutSettings>("Layout"), store.GetPart<CommonProjectEnvironmentSettings>("CommonProjectEnvironment"),
                store.GetPart<LayerStandardSettings>("LayerStandards"), store.GetPart<ApplicationSettings>("Display"),
                store.Register("View", CadViewSettings.ViewSettings.Instance) };

            foreach (object source in sources)
            {
                IUserSettingsProvider provider = source as IUserSettingsProvider;

                // Skips parts that are not providers, and null parts too, since 'as' on null gives
                // null.
                if (provider == null)
                {
                    continue;
                }

                ISupportInitialize initializable = source as ISupportInitialize;

                if (initializable != null)
                {
                    m_Initializables.Add(initializable);
                }

                IEnumerable monikers = provider.GetMonikers();

                // A provider that returns null monikers still takes part in BeginInit and EndInit,
                // but adds no page.
                if (monikers == null)
                {
                    continue;
                }

                foreach (object moniker in monikers)
                {
                    // A provider with several monikers gets one entry for each;
                    // ProjectSettingsProvider, for example, yields one, its project.
                    m_Entries.Add(new ProviderEntry(provider, moniker));
                }
            }
        }

        #region IUserSettingsProvider Members

        /// <summary>
        /// Expects a ProviderEntry from GetMonikers. Any other moniker gives null here and in
        /// GetPath, while GetSortOrder falls back to 0.
        /// </summary>
        public UserSettingsPanel CreatePanel(object moniker)
        {
            ProviderEntry entry = moniker as ProviderEntry;

            if (entry == null || entry.GetProvider() == null)
            {
                return null;
            }

            return entry.GetProvider().CreatePanel(entry.GetData());
        }

        public System.Collections.IEnumerable GetMonikers()
        {
            // Returns the live list itself, so each call yields the same entry objects.
            return m_Entries;
        }

        public string GetPath(object moniker)
        {
            ProviderEntry entry = moniker as ProviderEntry;

            if (entry == null || entry.GetProvider() == null)
            {
                return null;
            }

            return entry.GetProvider().GetPath(entry.GetData());
        }

        public int GetSortOrder(object moniker)
        {
            ProviderEntry entry = moniker as ProviderEntry;

            if (entry == null || entry.GetProvider() == null)
            {
                return 0;
            }

            return entry.GetProvider().GetSortOrder(entry.GetData());
        }

        #endregion

        #region ISupportInitialize Members

        public void BeginInit()
        {
            foreach (ISupportInitialize initializable in m_Initializables)
            {
                initializable.BeginInit();
            }
        }

        public void EndInit()
        {
            foreach (ISupportInitialize initializable in m_Initializables)
            {
                initializable.EndInit();
            }
        }
        #endregion

        /// <summary>
        /// Pairs a provider with one of its monikers. Equality needs the same provider instance and
        /// equal monikers. The hash uses only the moniker, so entries of different providers that
        /// share a moniker hash alike but stay unequal.
        /// </summary>
        private class ProviderEntry
        {
            private IUserSettingsProvider m_Provider;
            private object m_Data;

            public ProviderEntry(IUserSettingsProvider provider, object data)
            {
                m_Provider = provider;
                m_Data = data;
            }

            public IUserSettingsProvider GetProvider()
            {
                return m_Provider;
            }

            public void SetProvider(IUserSettingsProvider provider)
            {
                m_Provider = provider;
            }

            public object GetData()
            {
                return m_Data;
            }

            public void SetData(object data)
            {
                m_Data = data;
            }

            public override string ToString()
            {
                if (m_Provider == null)
                {
                    return string.Empty;
                }

                // The entry's text is its provider's path for the moniker, or empty when there is
                // no provider.
                return m_Provider.GetPath(m_Data);
            }

            public override int GetHashCode()
            {
                // A null moniker hashes to 0, which agrees with Equals, since object.Equals treats
                // two nulls as equal.
                return m_Data == null ? 0 : m_Data.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                ProviderEntry other = obj as ProviderEntry;

                if (other == null)
                {
                    return false;
                }

                return m_Provider == other.m_Provider && object.Equals(m_Data, other.m_Data);
            }
        }
    }
}
