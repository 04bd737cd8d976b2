using System.IO;
using Elvora.ApplicationPlatform.UserSettings;

namespace Elvora.Robur
{
    /// <summary>The user's toolbar sets: the folder of their files and the set chosen, kept in the user settings.</summary>
    public static partial class AppCommon
    {
        private const string ToolbarPathKey = "ToolbarPath";

        public const string ToolbarExtension = "json";

        /// <summary>Toolbars beside the user settings file, made when missing.</summary>
        public static string ToolbarFolder
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(RootDataSave.DefaultFileName), "Toolbars")).FullName; }
        }

        /// <summary>The file of the chosen set; empty for none.</summary>
        public static string ToolbarPath
        {
            get
            {
                string path;
                return RootDataSave.Current.TryGetString(ToolbarPathKey, out path) ? path : "";
            }
            set { RootDataSave.Current.SetString(ToolbarPathKey, value); }
        }

        public static bool IsEditorToolbar { get; set; }

        public static bool NewToolbarCreate { get; set; }

        /// <summary>The name mask of the toolbars, "Editor." first for the editor's set.</summary>
        public static string ToolbarMask { get; set; } = "";
    }
}
