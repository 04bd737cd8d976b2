/*
 * Supplies the theme values that do not change between colour schemes: fixed scaling and grid
 * size, a font built on first use, and two sizing helpers. Subclasses provide the five colours and
 * may override CreateFont.
 */
using Elvora.UTI;
using System.Drawing;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

abstract class ThemeBase : IUTITheme
{
    private float screenScaling;
    private ThemeFont font;

    public abstract Color BackgroundColor
    {
        get;
    }

    public abstract Color ForegroundColor
    {
        get;
    }

    public abstract Color AccentColor
    {
        get;
    }

    public abstract Color ContentColor
    {
        get;
    }

    public abstract Color BorderColor
    {
        get;
    }

    public ThemeBase()
    {
    }

    public float ScreenScaling
    {
        get
        {
            return 1;
        }
    }

    public float GridSize
    {
        get
        {
            // DialogForm uses this as the caption height, and ViewLayout uses it as row height and
            // margin.
            return 30;
        }
    }

    public IUTIFont Font
    {
        get
        {
            // Built on the first read; the same instance is returned afterwards.
            if (font == null)
            {
                font = this.CreateFont();
            }

            return font;
        }
    }

    protected virtual ThemeFont CreateFont()
    {
        ThemeFont themeFont = new ThemeFont();

        themeFont.Family = UTIFontFamily.Sylfaen;
        themeFont.Size = new UTIDimension(18, UTIDimensionUnit.Pixel);

        return themeFont;
    }

    public static SizeF GetMinimumSize(Control control)
    {
        // Nothing clamps the height. A 400 × 300 control gives 400 × 265 here and 400 × 230 from
        // GetPreferredSize, and a control under 35 high gives a negative height.
        return new SizeF(control.Width, control.Height - 35);
    }

    public static SizeF GetPreferredSize(Control control)
    {
        return new SizeF(control.Width, control.Height - 70);
    }

}
