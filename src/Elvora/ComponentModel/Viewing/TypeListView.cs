/*
 * A pick list of class types taken from the services' type list. Create builds it from the Type
 * objects among its arguments, and SelectedType reads the choice after the dialog closes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Elvora.Controls.Dialogs;

namespace Elvora.ComponentModel.Viewing
{
    /// <summary>Lists the service types that implement or derive from the types given; OK gives the one picked.</summary>
    public class TypeListView : SimpleDlg
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

        private TypeListView(Type[] types)
        {
            Text = "Types of " + string.Join(", ", types.Select(t => t.Name));
            // Keeps classes that are assignable to any given type but not equal to it, so
            // subclasses and implementers qualify while a given type itself never appears. The
            // list is sorted by full name.
            list.Items.AddRange(ApplicationEnvironment.Application.Services.CreateServices.Types
                .Where(t => t.IsClass && types.Any(b => b != t && b.IsAssignableFrom(t))).OrderBy(t => t.FullName).ToArray());
            Controls.Add(list);
        }

        public static TypeListView Create(object[] types)
        {
            return new TypeListView(types.OfType<Type>().ToArray());
        }

        public Type SelectedType
        {
            // Null unless the dialog closed with OK, and also null when nothing was selected.
            get { return DialogResult == DialogResult.OK ? list.SelectedItem as Type : null; }
        }
    }
}
