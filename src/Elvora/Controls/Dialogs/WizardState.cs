namespace Elvora.Controls.Dialogs
{
    /// <summary>Whether a wizard's pages hold edits not yet applied.</summary>
    public enum WizardState
    {
        NotChanged
    }
}
