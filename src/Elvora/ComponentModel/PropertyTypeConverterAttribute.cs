using System;

namespace Elvora.ComponentModel
{
    /// <summary>The converter that shows a type's values in a property grid.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property)]
    public sealed class PropertyTypeConverterAttribute : Attribute
    {
        public PropertyTypeConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }

        public Type ConverterType { get; private set; }
    }
}
