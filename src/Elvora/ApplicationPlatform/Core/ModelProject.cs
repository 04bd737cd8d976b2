namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>A project of the model store, as the project settings page knows it (its moniker).</summary>
    public class ModelProject
    {
    }
}
