namespace Elvora.Robur.Resources
{
    /// <summary>The help topics of the dialogs.</summary>
    public static class HelpMap
    {
        public const string CadViewDlg = "CadViewDlg";
        public const string LicenceDlg = "LicenceDlg";
        public const string PointerInputSettingsDlg = "PointerInputSettingsDlg";
    }
}
