/*
 * Supplies fixed opaque colours: a white background, near-black text, and light tints for the
 * accent, content and borders. Font, grid size and scaling come from ThemeBase.
 */
using System.Drawing;

class DefaultTheme : ThemeBase
{

    public override Color BackgroundColor
    {
        get
        {
            return Color.FromArgb(255, 255, 255);
        }
    }

    public override Color ForegroundColor
    {
        get
        {
            return Color.FromArgb(25, 25, 25);
        }
    }

    public override Color AccentColor
    {
        get
        {
            return Color.FromArgb(155, 200, 240);
        }
    }

    public override Color ContentColor
    {
        get
        {
            return Color.FromArgb(235, 240, 250);
        }
    }

    public override Color BorderColor
    {
        get
        {
            return Color.FromArgb(180, 180, 180);
        }
    }
}
