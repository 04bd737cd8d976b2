namespace Elvora.Application.Resources
{
    /// <summary>Texts of the application's own prompts.</summary>
    public static class Resources
    {
        public static readonly string cFormTitle = "Form title";
        public static readonly string cEmptyName = "Empty name";
    }
}
