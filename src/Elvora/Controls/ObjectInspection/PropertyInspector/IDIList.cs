using System.Collections;

namespace Elvora.Controls.ObjectInspection.PropertyInspector
{
    /// <summary>A fixed copy of a set of inspected objects.</summary>
    public class IDIList : ArrayList
    {
        public IDIList(IEnumerable items)
        {
            foreach (object item in items)
                Add(item);
        }
    }
}
