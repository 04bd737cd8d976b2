namespace Elvora.Controls.Dialogs
{
    /// <summary>Moves a wizard between its pages and reports whether they hold edits.</summary>
    public abstract class SimpleWizardController
    {
        public abstract WizardState State { get; }

        public abstract void GoNext();

        public abstract void GoPrevious();
    }
}
