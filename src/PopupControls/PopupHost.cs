/*
 * Declares a form with one static slot for the current popup, whose nested form type shows without
 * taking activation.
 */
using System.Windows.Forms;

namespace PopupControls
{
    internal class PopupHost : Form
    {
        private static PopupForm currentPopup;

        private class PopupForm : Form
        {
            private Control anchorControl;

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }
        }
    }
}
