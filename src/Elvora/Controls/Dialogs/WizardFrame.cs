using System.Windows.Forms;

namespace Elvora.Controls.Dialogs
{
    /// <summary>A page of a wizard; OnFinallize runs when the wizard finishes.</summary>
    public class WizardFrame : Form
    {
        public virtual void OnFinallize(object arg)
        {
        }
    }
}
