namespace Elvora.ApplicationPlatform.UserSettings
{
    /// <summary>
    /// The user settings; its type GUID is the key under which the store (RootDataSave) sits in
    /// the user interface manager's SaveBag.
    /// </summary>
    public interface IUserSettings
    {
    }
}
