/*
 * Fixed English captions, prompts and messages for the project environment's windows, dialogs,
 * toolbar and update notice, held as static readonly strings.
 */
namespace Elvora.ApplicationEnvironment
{
    /// <summary>User interface texts of the application environment.</summary>
    public static class TtkStrings
    {
        public static readonly string UI_Title = "Project";
        public static readonly string UI_NewProj = "New Project";
        public static readonly string UI_SaveAs = "Save Project As";
        public static readonly string UI_Save = "Save";
        public static readonly string UI_ToolbarName = "Toolbar";
        public static readonly string UI_Folder = "Folder";
        public static readonly string ExportProjectDlgEnterName = "Enter the name the project is exported as:";
        public static readonly string ExportProjectDlgSelectPath = "Select the folder to export the project to:";
        public static readonly string ExportProjectDlgSelectFormat = "Select the export format:";
        public static readonly string DisableLayersCountErrorMessage = "Select only one item.";
        public static readonly string UpdateLbMsg = "A new version of the program is available.";
        /// <summary>
        /// These two are format strings in which {0} receives the version text through
        /// string.Format, so a literal brace in them would need doubling.
        /// </summary>
        public static readonly string UpdateLbAvaible = "Available version: {0}";
        public static readonly string UpdateLbCurrent = "Current version: {0}";
        public static readonly string ToolbarNotWritableAsItem = "A toolbar cannot be written as an item.";
        public static readonly string EmptyToProcceed = "Drag the command onto a toolbar to add it.";
        public static readonly string EditorName = "Editor";
    }
}
