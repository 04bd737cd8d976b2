using System;

namespace Elvora.ComponentModel
{
    /// <summary>The width, in pixels, a property's column starts with in a property grid.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DefaultWidthAttribute : Attribute
    {
        public DefaultWidthAttribute(int width)
        {
            Width = width;
        }

        public int Width { get; private set; }
    }
}
