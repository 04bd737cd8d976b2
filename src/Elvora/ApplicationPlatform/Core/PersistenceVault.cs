namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>Where the open project's models are kept: its root file.</summary>
    public class PersistenceVault
    {
        public string RootFileName { get; set; }
    }
}
