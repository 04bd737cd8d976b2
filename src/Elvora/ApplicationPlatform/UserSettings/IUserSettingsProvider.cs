using System.Collections;

namespace Elvora.ApplicationPlatform.UserSettings
{
    /// <summary>
    /// Gives the settings dialog its pages: one page per moniker, placed in the tree by its
    /// "/"-separated path and sorted by its order.
    /// </summary>
    public interface IUserSettingsProvider
    {
        IEnumerable GetMonikers();

        string GetPath(object moniker);

        int GetSortOrder(object moniker);

        UserSettingsPanel CreatePanel(object moniker);
    }
}
