/*
 * Connects a host control to a root view. It paints the root layout's children onto the host and
 * turns host mouse events into pointer calls on the view under the cursor. The hovered view is
 * remembered between moves, both to send enter and leave calls and to draw it last so it lies over
 * its siblings.
 */
using Elvora.UTI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Control = System.Windows.Forms.Control;

class ViewPainter
{
    Control host;
    ViewBase root;
    long paintMilliseconds = 0;
    ViewBase hovered;

    public ViewPainter(Control host, ViewBase root)
    {
        this.host = host;
        this.root = root;
    }

    public void PaintView(PaintEventArgs e)
    {
        RenderContext context = new RenderContext(e.Graphics);

        try
        {
            // A root that is not a ViewLayout draws nothing, though the context is still disposed.
            if (root is ViewLayout)
            {
                List<ViewBase> children = ((ViewLayout)root).GetChildren();
                Stopwatch stopwatch = new Stopwatch();

                stopwatch.Start();

                // The views may move the origin; the painter's own, such as the offset of a
                // transparent child painting its parent, comes back afterwards.
                System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();

                // This clears to the host's colour again, over whatever the host painted before
                // calling in.
                e.Graphics.Clear(host.BackColor);

                // Visible children are drawn in list order, like ViewLayout.Render2d.
                foreach (ViewBase view in children)
                {
                    if (view != null && view.Visible && !Object.ReferenceEquals(view, hovered))
                    {
                        view.Render2d(context);
                    }
                }

                if (hovered != null)
                {
                    hovered.Render2d(context);
                }

                e.Graphics.Restore(state);
                // Time of the last paint, in whole milliseconds.
                paintMilliseconds = stopwatch.ElapsedMilliseconds;
            }
        }
        finally
        {
            context.Dispose();
        }
    }

    private void Redraw()
    {
        host.Invalidate();
    }

    public void OnHostResized(EventArgs e)
    {
        Redraw();
    }

    public void HandleMouseMove(MouseEventArgs e)
    {
        // Coordinates are the host's client pixels, which match the root's bounds when the root is
        // laid out at 0, 0 as DialogForm does. On a layout root, the hit test also records the hit
        // as that layout's target.
        ViewBase hit = root.HitTest(e.X, e.Y);

        UTIPointerEvent evt = new UTIPointerEvent(ViewBase.ToPointerType(e.Button));

        if (Object.ReferenceEquals(hovered, hit))
        {
            if (hovered != null)
            {
                hovered.OnPointerMove(evt);
            }
        }
        else
        {
            // The old view gets its leave call before the new one gets enter, and hovered is
            // updated only afterwards.
            if (hovered != null)
            {
                hovered.OnPointerLeave(evt);
            }

            if (hit != null)
            {
                hit.OnPointerEnter(evt);
            }

            hovered = hit;
        }
    }

    public void HandleMouseDown(MouseEventArgs e)
    {
        // Each event is hit-tested on its own, so a press and its release may reach different
        // views.
        ViewBase hit = root.HitTest(e.X, e.Y);

        UTIPointerEvent evt = new UTIPointerEvent(ViewBase.ToPointerType(e.Button));

        if (hit != null)
        {
            hit.OnPointerDown(evt);
        }
    }

    public void HandleMouseUp(MouseEventArgs e)
    {
        ViewBase hit = root.HitTest(e.X, e.Y);

        UTIPointerEvent evt = new UTIPointerEvent(ViewBase.ToPointerType(e.Button));

        if (hit != null)
        {
            hit.OnPointerUp(evt);
        }
    }

    public void HandleMouseClick(MouseEventArgs e)
    {
        ViewBase hit = root.HitTest(e.X, e.Y);

        UTIPointerEvent evt = new UTIPointerEvent(ViewBase.ToPointerType(e.Button));

        if (hit != null)
        {
            hit.OnPointerClick(evt);
        }
    }
}
