namespace Elvora.ApplicationPlatform.UserSettings
{
    /// <summary>A settings part that applies its values when told that the settings were committed.</summary>
    public interface IUpdatableSettings
    {
        void Update();
    }
}
