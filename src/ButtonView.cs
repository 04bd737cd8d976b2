/*
 * Presents a button as a view by hosting a private ButtonSurface control through ControlView. The
 * surface passes its mouse and focus events to the button controller and repaints itself whenever
 * a controller call reports a change. All drawing is left to the controller's FireRender2d. Its
 * background is transparent, so the parent shows around the button.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using Elvora.UTI;
using Control = System.Windows.Forms.Control;

class ButtonView : ControlView
{
    public ButtonView(UTIAbstractButtonController controller, IUTITheme theme)
        : base(controller, theme, new ButtonSurface(controller, theme))
    {
    }

    /// <summary>
    /// Null once ControlView.Dispose has released the control, because the cast then sees null.
    /// </summary>
    private ButtonSurface Surface
    {
        get
        {
            return Control as ButtonSurface;
        }
    }

    /// <summary>
    /// Left empty, so change notices stop here instead of going on to the parent layout as they do
    /// in ViewBase.
    /// </summary>
    public override void NotifyChanged(String name, EventArgs e)
    {
    }

    /// <summary>
    /// UpdateHosting assigns this to the surface's BackColor, and WinForms accepts Transparent
    /// there only because the surface turns on SupportsTransparentBackColor.
    /// </summary>
    protected override Color GetBackColor(IUTITheme theme)
    {
        return Color.Transparent;
    }

    private class ButtonSurface : Control
    {
        UTIAbstractButtonController controller;
        IUTITheme theme;
        Boolean pressed = false;

        public ButtonSurface(UTIAbstractButtonController controller, IUTITheme theme)
        {
            this.controller = controller;
            this.theme = theme;
            // This style must be on before BackColor is set to Transparent, or that assignment
            // throws.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // This runs after base, so the MouseDown event has already fired; a true result from
            // the controller leads to a repaint.
            if (controller.FireMouseDown(new UTIPointerEvent(ViewBase.ToPointerType(e.Button))))
            {
                this.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (controller.FireMouseUp(new UTIPointerEvent(ViewBase.ToPointerType(e.Button))))
            {
                this.Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            if (controller.FireMouseEnter())
            {
                this.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (controller.FireMouseLeave())
            {
                this.Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The result is not used, so moving the mouse alone never repaints.
            controller.FireMouseMove(new UTIPointerEvent(ViewBase.ToPointerType(e.Button)));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The background painted before, with the transparent back colour, is the parent's,
            // so the themed background shows through around the button.
            {
                RenderContext context = new RenderContext(e.Graphics);

                // The finally block releases the context even when rendering throws.
                try
                {
                    controller.FireRender2d(context);
                }
                finally
                {
                    context.Dispose();
                }
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // The controller hears of the focus before the GotFocus event is raised.
            controller.GetFocus();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            controller.LostFocus();
            base.OnLostFocus(e);
        }
    }
}
