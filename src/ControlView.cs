/*
 * Adapts a WinForms control into a view. When the view is laid out, the control is moved onto the
 * owner control found up the layout chain, coloured from the theme and given its bounds. The view
 * owns the control and disposes it along with itself.
 */
using System;
using System.Windows.Forms;
using Elvora.UTI;
using Control = System.Windows.Forms.Control;

class ControlView : ViewBase, IDisposable
{
    /// <summary>
    /// Owned by the view and null after Dispose, which makes every later hosting step do nothing.
    /// </summary>
    Control control;

    public ControlView(UTIViewController controller, IUTITheme theme, Control control)
        : base(controller, theme)
    {
        this.control = control;
    }

    /// <summary>
    /// Takes the rectangle and puts the hosted control there, on the control that owns the view,
    /// in the theme's colours.
    /// </summary>
    public override void Applay(float x, float y, float width, float height, Boolean fillWidth, Boolean fillHeight)
    {
        base.Applay(x, y, width, height, fillWidth, fillHeight);

        float ox, oy;
        Control owner = FindOwnerControl(out ox, out oy);

        // The control is added only when its parent differs, so repeated layouts leave it in
        // place; with no owner it is sized but not parented.
        if (control != null && owner != null && control.Parent != owner)
        {
            owner.Controls.Add(control);
        }

        UpdateHosting();
        // Bounds are relative to the owner. With DialogView's zero offset, a child laid out at
        // 30.9, 60 lands at 30, 60, because the casts truncate.
        SetBoundsCore((int)(ox + x), (int)(oy + y), (int)width, (int)height);
    }

    protected virtual System.Drawing.Color GetForeColor(IUTITheme theme)
    {
        return theme.ForegroundColor;
    }

    protected virtual System.Drawing.Color GetBackColor(IUTITheme theme)
    {
        return theme.BackgroundColor;
    }

    public void UpdateHosting()
    {
        if (control != null && Theme != null)
        {
            control.ForeColor = GetForeColor(Theme);
            control.BackColor = GetBackColor(Theme);
        }
    }

    protected virtual void SetBoundsCore(int x, int y, int width, int height)
    {
        if (control != null)
        {
            control.SetBounds(x, y, width, height);
        }
    }

    public void Dispose()
    {
        if (control != null)
        {
            control.Dispose();
            control = null;
        }
    }

    public override Control Control
    {
        get
        {
            return control;
        }
    }

}
