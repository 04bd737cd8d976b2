/*
 * Defines the toolkit's view contracts and the small value types they pass around. A factory
 * creates each view from its controller, and layouts hold ordered children that are placed through
 * Applay. RenderContext carries the GDI+ Graphics into Render2d, and ThemeFont turns a theme's
 * family and size into a System.Drawing font.
 */
using System;
using System.Drawing;
using System.Linq;

namespace Elvora.UTI
{
    /// <summary>A view of the UTI toolkit: placed by its layout, drawn into a render context.</summary>
    public interface IUTIView
    {
        void Applay(float x, float y, float width, float height, bool fillWidth, bool fillHeight);

        void NotifyChanged(string name, EventArgs e);

        void Render2d(RenderContext context);
    }

    /// <summary>A view holding an ordered list of child views.</summary>
    public interface IUTILayout : IUTIView
    {
        IUTIView this[int index] { get; }

        UTIViewFactory Factory { get; }

        int Count { get; }

        void Add(IUTIView view);

        bool Remove(IUTIView view);

        void RemoveAt(int index);

        void Clear();

        int IndexOf(IUTIView view);
    }

    /// <summary>Places a child view of a layout.</summary>
    public interface IUTILayoutEngine
    {
        void Applay(IUTIView view, float x, float y, float width, float height, bool fillWidth, bool fillHeight);
    }

    public interface IUTITheme
    {
        Color ForegroundColor { get; }

        Color BackgroundColor { get; }

        float GridSize { get; }

        IUTIFont Font { get; }
    }

    public interface IUTIFont
    {
        /// <summary>The GDI+ font; a family this machine lacks gives way to the default font's.</summary>
        Font ToFont();
    }

    public interface IUTIIcon
    {
    }

    public interface ITextHolder
    {
        string GetHeldText();

        void SetHeldText(string value);
    }

    public enum UTIDimensionUnit
    {
        Pixel,
        Millimeter
    }

    public enum UTIFontFamily
    {
        Sylfaen
    }

    public enum UTIPointerType
    {
        /// <summary>
        /// Primary is the enum's zero value and the only type that arms a button controller.
        /// </summary>
        Primary,
        Secondary,
        Tertiary,
        Arbitrary
    }

    public enum DialogResult
    {
        None,
        OK,
        Cancel
    }

    /// <summary>
    /// A default UTIDimension is 0 in Pixel, since Pixel is the enum's zero value.
    /// </summary>
    public struct UTIDimension
    {
        public UTIDimension(float value, UTIDimensionUnit unit)
        {
            Value = value;
            Unit = unit;
        }

        public float Value { get; }

        public UTIDimensionUnit Unit { get; }
    }

    public class ThemeFont : IUTIFont
    {
        public UTIFontFamily Family { get; set; }

        public UTIDimension Size { get; set; }

        public Font ToFont()
        {
            // The enum name is the family name searched for, for example Sylfaen gives "Sylfaen",
            // and it is compared case-sensitively with the installed families.
            string name = Family.ToString();
            FontFamily family = FontFamily.Families.FirstOrDefault(f => f.Name == name) ?? SystemFonts.DefaultFont.FontFamily;
            // Pixel maps to GraphicsUnit.Pixel and every other unit to Millimeter, so a size of
            // (4, Millimeter) yields a 4 mm font; each call returns a new Font.
            return new Font(family, Size.Value, Size.Unit == UTIDimensionUnit.Pixel ? GraphicsUnit.Pixel : GraphicsUnit.Millimeter);
        }
    }

    public class UTIPointerEvent : EventArgs
    {
        public UTIPointerEvent(UTIPointerType type)
        {
            Type = type;
        }

        public UTIPointerType Type { get; }
    }

    /// <summary>The drawing surface handed to views while they paint.</summary>
    public class RenderContext : IDisposable
    {
        public RenderContext(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }

        public void Dispose()
        {
            // Only the reference is cleared; the Graphics object itself is not disposed here and
            // stays with whoever created it.
            Graphics = null;
        }
    }

    /// <summary>Creates the views of the toolkit; <see cref="System"/> is the one in use.</summary>
    public abstract class UTIViewFactory
    {
        /// <summary>
        /// One static slot is shared by the whole process; it holds whatever was last assigned and
        /// is null until then.
        /// </summary>
        public static UTIViewFactory System { get; set; }

        public abstract IUTIView CreateView(UTIViewController controller);

        public abstract IUTILayout CreateLayout(UTIViewController controller);

        public abstract IUTILayout CreateDialog(UTIDialogController controller);

        public abstract IUTIView CreateButton(UTIAbstractButtonController controller);

        public abstract IUTIView CreateEditBox(UTIAbstractEditBoxController controller);
    }
}
