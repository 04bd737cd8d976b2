namespace Elvora.ApplicationPlatform
{
    /// <summary>The environments a project runs its documents in.</summary>
    public class EnvironmentList
    {
    }
}
