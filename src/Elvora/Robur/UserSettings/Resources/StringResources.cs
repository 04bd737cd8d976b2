/*
 * Keeps the captions of one settings page as static readonly fields, so its check boxes, group
 * boxes, radio buttons and error message all read their English text from this class; each field
 * is set once, when the class is first used, and cannot be reassigned.
 */
namespace Elvora.Robur.UserSettings.Resources
{
    /// <summary>Texts of the right mouse button settings page.</summary>
    internal static class StringResources
    {
        public static readonly string CheckBoxUseContextMenu = "Use context menu";
        public static readonly string CheckBoxUseDoubleClick = "Use double click";
        public static readonly string CheckBoxRbClickDuration = "Use click duration";
        public static readonly string LabelRbClickDurationMs = "Click duration, ms";
        public static readonly string GroupBoxRMBoptions = "Right mouse button";
        public static readonly string GroupBoxRMBselectionMode = "Right mouse button with a selection";
        public static readonly string GroupBoxRMButselectionCancel = "Right mouse button without a selection";
        public static readonly string GroupBoxRMBinCommandMode = "Right mouse button in a command";
        public static readonly string RadioButtonUseContextMenuForRMB = "Context menu";
        public static readonly string RadioButtonTreatRMBasEnter = "Enter";
        public static readonly string RadioUseKontextMenuForRMB = "Context menu where the command has one";
        /// <summary>
        /// The text asks for whole milliseconds, the same unit that LabelRbClickDurationMs names.
        /// </summary>
        public static readonly string MessageErrorClickDuration = "Enter the click duration in whole milliseconds.";
    }
}
