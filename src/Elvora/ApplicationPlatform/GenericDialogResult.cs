namespace Elvora.ApplicationPlatform
{
    /// <summary>The kind of result a dialog's OK gives: a thing created or saved under a new name.</summary>
    public enum GenericDialogResult
    {
        Create,
        SaveAs
    }
}
