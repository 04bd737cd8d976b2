using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace Elvora.Controls.ObjectInspection.PropertyInspector
{
    /// <summary>
    /// Shows the properties that a set of objects has in common and writes an edited value to each
    /// of them.
    /// </summary>
    public class PropertyInspector : Control
    {
        private readonly System.Windows.Forms.PropertyGrid grid;
        private IList set;

        public PropertyInspector()
        {
            grid = new System.Windows.Forms.PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.ToolbarVisible = false;
            Controls.Add(grid);
        }

        /// <summary>The objects inspected; null or empty shows nothing.</summary>
        public IList Set
        {
            get { return set; }
            set
            {
                set = value;
                grid.SelectedObjects = value == null ? new object[0] : value.Cast<object>().ToArray();
            }
        }

        /// <summary>Whether the properties are grouped by category.</summary>
        public bool ShowCategory
        {
            get { return grid.PropertySort == PropertySort.Categorized || grid.PropertySort == PropertySort.CategorizedAlphabetical; }
        }
    }
}
