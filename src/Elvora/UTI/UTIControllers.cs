/*
 * Controllers hold the data their view shows and turn pointer input into state and events. The
 * surface calls a Fire method for each input and gets back a bool saying whether anything changed.
 * Dialog controllers only pass pointer events on to subscribers through the shared Raise helper.
 * The button controller keeps press, hover and focus flags itself and raises Click only when a
 * primary press ends over it. FireRender2d works the other way, wrapping the surface's
 * RenderContext for Render subscribers.
 */
using System;

namespace Elvora.UTI
{
    /// <summary>The logic behind a view; EventData is what the view shows (a control, a text).</summary>
    public class UTIViewController
    {
        public UTIViewController(object eventData)
        {
            EventData = eventData;
        }

        public object EventData { get; set; }

        /// <summary>Raises a pointer event; true when someone handled it and the view should repaint.</summary>
        protected static bool Raise(EventHandler<UTIPointerEvent> handler, object sender, UTIPointerEvent e)
        {
            // A null delegate means no one subscribed; what a subscriber does is never checked, so
            // any subscriber makes the answer true.
            if (handler == null)
            {
                return false;
            }

            // The delegate arrives as a parameter, so an unsubscribe after the null check cannot
            // empty it before this call.
            handler(sender, e);
            return true;
        }
    }

    /// <summary>Controller of a modal dialog: it holds the result that ends the dialog.</summary>
    public class UTIDialogController : UTIViewController
    {
        public UTIDialogController(object eventData)
            : base(eventData)
        {
        }

        public DialogResult DialogResult { get; set; }

        public event EventHandler<UTIPointerEvent> MouseClick;
        public event EventHandler<UTIPointerEvent> MouseDoubleClick;
        public event EventHandler<UTIPointerEvent> MouseMove;
        public event EventHandler<UTIPointerEvent> MouseDown;
        public event EventHandler<UTIPointerEvent> MouseUp;
        public event EventHandler MouseLeave;

        public bool FireMouseClick(UTIPointerEvent e)
        {
            return Raise(MouseClick, this, e);
        }

        public bool FireMouseDoubleClick(UTIPointerEvent e)
        {
            return Raise(MouseDoubleClick, this, e);
        }

        public bool FireMouseMove(UTIPointerEvent e)
        {
            return Raise(MouseMove, this, e);
        }

        public bool FireMouseDown(UTIPointerEvent e)
        {
            return Raise(MouseDown, this, e);
        }

        public bool FireMouseUp(UTIPointerEvent e)
        {
            return Raise(MouseUp, this, e);
        }

        public bool FireMouseLeave()
        {
            // This does not go through Raise, since MouseLeave carries plain EventArgs rather than
            // a UTIPointerEvent.
            if (MouseLeave == null)
            {
                return false;
            }

            MouseLeave(this, EventArgs.Empty);
            return true;
        }
    }

    /// <summary>
    /// Controller of a button: a primary press released over the button is a click. The answers of
    /// the Fire methods tell the surface whether its look changed.
    /// </summary>
    public class UTIAbstractButtonController : UTIViewController
    {
        public UTIAbstractButtonController(object eventData)
            : base(eventData)
        {
        }

        public bool IsPressed { get; private set; }

        public bool IsHot { get; private set; }

        public bool IsFocused { get; private set; }

        public event EventHandler Click;
        public event EventHandler<RenderEventArgs> Render;

        public bool FireMouseDown(UTIPointerEvent e)
        {
            // Secondary, tertiary and arbitrary presses leave IsPressed as it is and report no
            // change.
            if (e.Type != UTIPointerType.Primary)
            {
                return false;
            }

            IsPressed = true;
            return true;
        }

        public bool FireMouseUp(UTIPointerEvent e)
        {
            // A release with no primary press before it, for example after a right-button press,
            // changes nothing.
            if (!IsPressed)
            {
                return false;
            }

            IsPressed = false;

            // For press, leave, release, IsHot is false, so no Click is raised, yet true is
            // returned because IsPressed went back to false.
            if (IsHot && Click != null)
            {
                Click(this, EventArgs.Empty);
            }

            return true;
        }

        public bool FireMouseMove(UTIPointerEvent e)
        {
            // Hover is tracked only through FireMouseEnter and FireMouseLeave, so movement never
            // changes the look.
            return false;
        }

        public bool FireMouseEnter()
        {
            // This reports a change even when the pointer was already over the button.
            IsHot = true;
            return true;
        }

        public bool FireMouseLeave()
        {
            IsHot = false;
            return true;
        }

        public void FireRender2d(RenderContext context)
        {
            if (Render != null)
            {
                Render(this, new RenderEventArgs(context));
            }
        }

        public void GetFocus()
        {
            IsFocused = true;
        }

        public void LostFocus()
        {
            IsFocused = false;
        }
    }

    /// <summary>
    /// Hands the surface's RenderContext to Render subscribers; FireRender2d makes a new instance
    /// on every call.
    /// </summary>
    public class RenderEventArgs : EventArgs
    {
        public RenderEventArgs(RenderContext context)
        {
            Context = context;
        }

        public RenderContext Context { get; }
    }

    /// <summary>Controller of an edit box; EventData holds the text.</summary>
    public class UTIAbstractEditBoxController : UTIViewController
    {
        public UTIAbstractEditBoxController(object eventData)
            : base(eventData)
        {
        }
    }
}
