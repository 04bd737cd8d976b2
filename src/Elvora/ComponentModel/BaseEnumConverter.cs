using System.ComponentModel;

namespace Elvora.ComponentModel
{
    /// <summary>The base of the converters that show an enumeration's values in a property grid.</summary>
    public class BaseEnumConverter : TypeConverter
    {
    }
}
