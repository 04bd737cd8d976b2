using Elvora.ApplicationPlatform.Documents;

namespace Elvora.ApplicationPlatform.Templates
{
    /// <summary>The text that describes a template, from its config.xml.</summary>
    public static class TemplateDepiction
    {
        public static string Execute(WindowsFormsApplicationDocument document)
        {
            return (string)document.Root.Element("Description") ?? string.Empty;
        }
    }
}
