using Elvora.UTI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Control = System.Windows.Forms.Control;

/// <summary>
/// Paints a root view onto a host control and turns mouse events into pointer callbacks on
/// hit-tested views.
/// </summary>
class ViewPainter
{
    Control c;
    ViewBase v;
    Int64 blocked = 0;
    /// <summary>
    /// The view under the pointer from the last move, or null.
    /// </summary>
    ViewBase o;

    public ViewPainter(Control c, ViewBase v)
    {
        this.c = c;
        this.v = v;
    }

    public void PaintView(PaintEventArgs e)
    {
        RenderContext g = new RenderContext(e.Graphics);

        try
        {
            ViewBase s;

            s = v;

            // Only a layout root is drawn; any other root view leaves the control unpainted.
            if (s is ViewLayout)
            {
                ViewLayout l = (ViewLayout)s;
                List<ViewBase> children = l.GetChildren();
                Stopwatch stw;

                stw = new Stopwatch();

                stw.Start();

                // The views may move the origin; the painter's own, such as the offset of a
                // transparent child painting its parent, comes back afterwards.
                System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();

                e.Graphics.Clear(c.BackColor);

                // Visible children are drawn in list order, like ViewLayout.Render2d.
                foreach (ViewBase view in children)
                {
                    // The hovered view is skipped here so it can be drawn last, on top of its
                    // siblings.
                    if (view != null && view.Visible && !Object.ReferenceEquals(view, o))
                    {
                        view.Render2d(g);
                    }
                }

                if (o != null)
                {
                    o.Render2d(g);
                }

                e.Graphics.Restore(state);
                // Holds the elapsed paint time in milliseconds.
                blocked = stw.ElapsedMilliseconds;
            }
        }
        finally
        {
            g.Dispose();
        }
    }

    private void Redraw()
    {
        c.Invalidate();
    }

    public void OnHostResized(EventArgs e)
    {
        Redraw();
    }

    public void HandleMouseMove(MouseEventArgs e)
    {
        ViewBase s;

        s = v.HitTest(e.X, e.Y);

        UTIPointerEvent evt = new UTIPointerEvent(ViewBase.ToPointerType(e.Button));

        // The same view under the pointer gets a move; a different one causes leave on the old
        // view and then enter on the new.
        if (Object.ReferenceEquals(o, s))
        {
            if (o != null)
            {
                o.OnPointerMove(evt);
            };
        }
        else
        {
            if (o != null)
            {
                o.OnPointerLeave(evt);
            };

            if (s != null)
            {
                s.OnPointerEnter(evt);
            };

            // Updated after the callbacks, so leave always goes to the previous view.
            o = s;
        }
    }

    public void HandleMouseDown(MouseEventArgs e)
    {
        ViewBase s = v.HitTest(e.X, e.Y);

        UTIPointerEvent evt = new UTIPointerEvent(ViewBase.ToPointerType(e.Button));

        if (s != null)
        {
            s.OnPointerDown(evt);
        };
    }

    public void HandleMouseUp(MouseEventArgs e)
    {
        ViewBase s = v.HitTest(e.X, e.Y);

        UTIPointerEvent evt = new UTIPointerEvent(ViewBase.ToPointerType(e.Button));

        if (s != null)
        {
            s.OnPointerUp(evt);
        };
    }

    public void HandleMouseClick(MouseEventArgs e)
    {
        ViewBase s = v.HitTest(e.X, e.Y);

        UTIPointerEvent evt = new UTIPointerEvent(ViewBase.ToPointerType(e.Button));

        if (s != null)
        {
            s.OnPointerClick(evt);
        }
    }
}
