using System.Drawing;

namespace Elvora.Controls.Common
{
    /// <summary>The colours of a gradient-filled item of a colour scheme.</summary>
    public class GradientItemColors
    {
        public GradientItemColors()
        {
        }

        public GradientItemColors(Color startColor, Color stopColor)
        {
            StartColor = startColor;
            StopColor = stopColor;
        }

        public Color StartColor { get; set; }

        public Color StopColor { get; set; }
    }
}
