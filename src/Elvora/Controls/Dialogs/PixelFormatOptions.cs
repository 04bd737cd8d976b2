namespace Elvora.Controls.Dialogs
{
    /// <summary>The screen pixel format a dialog's drawing is made for.</summary>
    public enum PixelFormatOptions
    {
        UIElementStyle24bpp
    }
}
