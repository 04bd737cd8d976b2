/*
 * Base of every view here. It keeps the view's rectangle as edge coordinates, links the view to
 * its parent ViewLayout, and gives subclasses empty pointer hooks and a rectangle hit test. Applay
 * records new bounds and marks the view dirty, which also marks each ancestor up the layout chain.
 * Change notices and owner-control lookups travel up the same chain. Views outside any layout
 * still work but reach nothing above them.
 */
using Elvora.UTI;
using System;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

class ViewBase : IUTIView
{
    /// <summary>
    /// Set only by ViewLayout through AttachLayout and cleared by DetachLayout; null for a root
    /// view.
    /// </summary>
    private ViewLayout layout;
    private float left;
    private float top;
    private float right;
    private float bottom;
    private int changeCount;
    private string name;

    public ViewBase(UTIViewController controller, IUTITheme theme)
    {
        Controller = controller;
        Theme = theme;
    }

    public string GetViewName()
    {
        return name;
    }

    public void SetViewName(string value)
    {
        name = value;
    }

    public virtual float X
    {
        get
        {
            return left;
        }
    }

    public virtual float Y
    {
        get
        {
            return top;
        }
    }

    public virtual float Width
    {
        get
        {
            // Bounds are stored as edges, so Applay(10, 20, 100, 50) gives right 110 and a Width
            // of 100.
            return right - left;
        }
    }

    public virtual float Height
    {
        get
        {
            return bottom - top;
        }
    }

    public virtual Boolean Visible
    {
        get
        {
            return true;
        }
    }

    public virtual Boolean Enable
    {
        get
        {
            return true;
        }
    }

    public virtual UTIViewController Controller
    {
        get;
        internal set;
    }

    public IUTILayout Parent
    {
        get
        {
            return layout;
        }
    }

    public virtual void NotifyChanged(String name, EventArgs e)
    {
        if (layout != null)
        {
            layout.NotifyChanged(name, e);
        }
    }

    protected void MarkDirty()
    {
        // Each call counts here and at every ancestor, because the parent's MarkDirty repeats this
        // step upward.
        changeCount++;

        if (layout != null)
        {
            layout.MarkDirty();
        }
    }

    /// <summary>
    /// Lays the view out again at its current bounds through the parent, which calls back into the
    /// overriding Applay, so a ControlView moves its control. Without a parent nothing happens.
    /// </summary>
    protected void ApplyBounds()
    {
        if (layout != null)
        {
            layout.Applay(this, X, Y, Width, Height, false, false);
        }
    }

    public virtual void Applay(float x, float y, float width, float height, Boolean fillWidth, Boolean fillHeight)
    {
        left = x;
        top = y;
        right = x + width;
        bottom = y + height;

        MarkDirty();
    }

    public virtual Control Control
    {
        get
        {
            if (Controller != null)
            {
                // Default for views without their own control: the controller's EventData, when
                // that is a Control.
                return Controller.EventData as Control;
            }

            return null;
        }
    }

    public IUTITheme Theme { get; set; }

    /// <summary>
    /// The control that hosts this view, asked of the layout chain up to the root, with the
    /// view's offset in it.
    /// </summary>
    public virtual Control FindOwnerControl(out float offsetX, out float offsetY)
    {
        if (layout != null)
        {
            // No class here adds an offset on the way up, so the values are the ones the root
            // returns.
            return layout.FindOwnerControl(out offsetX, out offsetY);
        }

        offsetX = 0;
        offsetY = 0;

        return null;
    }

    public void AttachLayout(ViewLayout layout)
    {
        this.layout = layout;
    }

    public void DetachLayout()
    {
        layout = null;
    }

    public virtual void Render2d(RenderContext context)
    {
    }

    public virtual void OnPointerMove(UTIPointerEvent e)
    {
    }

    public virtual void OnPointerDown(UTIPointerEvent e)
    {
    }

    public virtual void OnPointerUp(UTIPointerEvent e)
    {
    }

    public virtual void OnPointerClick(UTIPointerEvent e)
    {
    }

    public virtual void OnPointerLongClick(UTIPointerEvent e)
    {
    }

    public virtual void OnPointerDoubleClick(UTIPointerEvent e)
    {
    }

    public virtual void OnPointerEnter(UTIPointerEvent e)
    {
    }

    public virtual void OnPointerLeave(UTIPointerEvent e)
    {
    }

    public virtual void OnPointerHover(UTIPointerEvent e)
    {
    }

    /// <summary>
    /// The view itself when it is visible and the point lies within its bounds, else null.
    /// </summary>
    public virtual ViewBase HitTest(float x, float y)
    {
        // Right and bottom edges are excluded: with X 30 and Width 340, x 30 hits and x 370
        // misses.
        return Visible && x >= X && x < X + Width && y >= Y && y < Y + Height ? this : null;
    }

    public static UTIPointerType ToPointerType(MouseButtons buttons)
    {
        // Only an exact single button matches; None, or a combination such as Left with Right,
        // gives Arbitrary.
        switch (buttons)
        {
            case MouseButtons.Left:
                return UTIPointerType.Primary;
            case MouseButtons.Middle:
                return UTIPointerType.Secondary;
            case MouseButtons.Right:
                return UTIPointerType.Tertiary;
        }

        return UTIPointerType.Arbitrary;
    }
}
