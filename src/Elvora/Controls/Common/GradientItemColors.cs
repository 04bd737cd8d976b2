namespace Elvora.Controls.Common
{
    /// <summary>The colours of a gradient-filled item of a colour scheme.</summary>
    public class GradientItemColors
    {
    }
}
