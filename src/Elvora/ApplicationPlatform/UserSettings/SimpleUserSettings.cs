using System.Collections;

namespace Elvora.ApplicationPlatform.UserSettings
{
    /// <summary>
    /// Settings with a single page: the object is its own moniker, the page sits at Path.
    /// </summary>
    public abstract class SimpleUserSettings : IUserSettingsProvider
    {
        protected abstract string Path { get; }

        protected abstract UserSettingsPanel CreatePanel();

        IEnumerable IUserSettingsProvider.GetMonikers()
        {
            yield return this;
        }

        string IUserSettingsProvider.GetPath(object moniker)
        {
            return Path;
        }

        int IUserSettingsProvider.GetSortOrder(object moniker)
        {
            return 0;
        }

        UserSettingsPanel IUserSettingsProvider.CreatePanel(object moniker)
        {
            return CreatePanel();
        }
    }
}
