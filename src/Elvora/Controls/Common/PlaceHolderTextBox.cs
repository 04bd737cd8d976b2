using System.Windows.Forms;

namespace Elvora.Controls.Common
{
    /// <summary>A text box for a placeholder of a form: the placeholder's name is what it fills.</summary>
    public class PlaceHolderTextBox : TextBox
    {
        public string PlaceHolderText { get; set; }
    }
}
