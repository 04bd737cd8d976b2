/*
 * Pairs a ControlView with an inner TextBox built from the same controller and theme and handed to
 * the base constructor. The inner box exposes its Text through the ITextHolder get and set
 * methods. On gaining focus, it selects the text before its last dot. The view's bounds go
 * straight to the base.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elvora.UTI;

namespace GuiControls
{
    /// <summary>
    /// An edit box hosted as a view: the text box draws itself, so change notification and 2D
    /// rendering are no-ops; the background colour comes from FieldCache.
    /// </summary>
    internal class ThemedControl : ControlView
    {
        public ThemedControl(UTIAbstractEditBoxController controller, IUTITheme theme)
            : base(controller, theme, new ThemedTextBox(controller, theme))
        {
        }

        #region Methods

        protected override Color GetBackColor(IUTITheme theme)
        {
            // The theme argument is not read, so every instance gets the same
            // FieldCache.fieldimpl9 colour.
            return FieldCache.fieldimpl9;
        }

        protected override void SetBoundsCore(int x, int y, int width, int height)
        {
            base.SetBoundsCore(x, y, width, height);
        }

        public override void NotifyChanged(string name, EventArgs e)
        {
        }

        public override void Render2d(RenderContext context)
        {
        }

        #endregion

        #region Nested Types

        private class ThemedTextBox : TextBox, ITextHolder
        {
            private UTIAbstractEditBoxController m_controller;
            private IUTITheme m_theme;

            #region Constructors

            public ThemedTextBox(UTIAbstractEditBoxController controller, IUTITheme theme)
            {
                this.m_controller = controller;
                this.m_theme = theme;
            }
            #endregion

            #region EventsHandlers

            protected override void OnTextChanged(EventArgs e)
            {
                base.OnTextChanged(e);
            }

            protected override void OnGotFocus(EventArgs e)
            {
                base.OnGotFocus(e);
                // Selects up to the last dot, so "12.50" gets "12" selected, ready to overwrite;
                // text without a dot keeps the default selection.
                var index = this.Text.LastIndexOf(".");
                if (index >= 0)
                    this.Select(0, index);
            }

            protected override void OnLostFocus(EventArgs e)
            {
                base.OnLostFocus(e);
            }

            protected override void OnHandleCreated(EventArgs e)
            {
                base.OnHandleCreated(e);
            }

            #endregion

            #region Methods

            public String GetHeldText()
            {
                return this.Text;
            }

            public void SetHeldText(string value)
            {
                this.Text = value;
            }

            #endregion
        }
        #endregion
    }
}
