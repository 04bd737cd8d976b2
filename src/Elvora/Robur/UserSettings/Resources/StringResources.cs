namespace Elvora.Robur.UserSettings.Resources
{
    /// <summary>Texts of the right mouse button settings page.</summary>
    internal static class StringResources
    {
        public static readonly string MessageErrorTextBoxESCOperationLimit = "Enter the duration as a whole number of milliseconds.";
        public static readonly string CheckBoxUseContextMenu = "Use the context menu";
        public static readonly string CheckBoxUseDoubleClick = "Use double click";
        public static readonly string CheckBoxRbClickDuration = "Tell clicks by their duration";
        public static readonly string GroupBoxRMBoptions = "Right mouse button";
        public static readonly string GroupBoxRMBselectionMode = "Right button in selection mode";
        public static readonly string GroupBoxRMButselectionCancel = "Right button when cancelling a selection";
        public static readonly string GroupBoxRMBinCommandMode = "Right button in command mode";
        public static readonly string LabelRbClickDurationMs = "Longest click, ms";
        public static readonly string RadioButtonUseContextMenuForRMB = "Show the context menu";
        public static readonly string RadioButtonTreatRMBasEnter = "Treat as Enter";
        public static readonly string RadioUseKontextMenuForRMB = "Show the context menu if there is one";
    }
}
