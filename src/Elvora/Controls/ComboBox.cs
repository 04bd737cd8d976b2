using System.ComponentModel;
using Elvora.ComponentModel;

namespace Elvora.Controls
{
    /// <summary>A combo box that belongs to its form's components and knows the unit of its values.</summary>
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        public ComboBox(IContainer container)
        {
            container.Add(this);
        }

        public MetricUnit MetricUnit { get; set; }
    }
}
