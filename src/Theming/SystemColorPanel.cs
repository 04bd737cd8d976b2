using System.Drawing;
using System.Windows.Forms;

namespace Theming
{
    /// <summary>
    /// Panel whose colours are pinned to the current Windows system palette; the colour and font
    /// properties below ignore any value assigned to them.
    /// </summary>
    internal class SystemColorPanel : System.Windows.Forms.Panel
    {
        private const int Padding = 2;
        private const int Margin = 2;

        private bool _paintHack = false;
        private bool _paintHackSide = false;


        public SystemColorPanel() : base() { }

        #region Overrides

        private StripPainterBase Painter
        {
            get { return null; }
        }  


        #region Color propagation properties

        /// <summary>
        /// Hidden from the designer and from serialization, so a form never stores a colour that
        /// the getter would ignore anyway.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false),
        System.ComponentModel.DesignerSerializationVisibility(
        System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            // Always follows SystemColors.Control, so the panel tracks theme changes without being
            // repainted by the caller.
            get { return SystemColors.Control; }
            // Assignments are discarded; setting BackColor in code or the designer has no effect.
            set { }
        }

        [System.ComponentModel.BrowsableAttribute(false),
        System.ComponentModel.DesignerSerializationVisibility(
        System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get { return SystemColors.ControlText; }
            set { }
        }

        [System.ComponentModel.BrowsableAttribute(false),
        System.ComponentModel.DesignerSerializationVisibility(
        System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public override Font Font
        {
            get { return SystemFonts.DefaultFont; }
            set { }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool ShowBorder
        {
            // Always reports true, even though the designer default is false, and assignments are
            // discarded.
            get { return true; }
            set { }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool ShowShadow
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// The caption and border colours below all resolve to SystemColors.Control; subclasses may
        /// override them because they are virtual.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public virtual Color ActiveCaption
        {
            get { return SystemColors.Control; }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public virtual Color GradientActiveCaption
        {
            get { return SystemColors.Control; }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public virtual Color InactiveCaption
        {
            get { return SystemColors.Control; }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public virtual Color GradientInactiveCaption
        {
            get { return SystemColors.Control; }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public virtual Color ActiveCaptionText
        {
            get { return SystemColors.Control; }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public virtual Color InactiveCaptionText
        {
            get { return SystemColors.Control; }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public virtual Color ActiveBorder
        {
            get { return SystemColors.Control; }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public virtual Color InactiveBorder
        {
            get { return SystemColors.Control; }
        }

        private bool UseSystemColors
        {
            get { return true; }
        }

        private Color BorderColor
        {
            get { return SystemColors.Control; }
        }

        private Color ShadowColor
        {
            get { return SystemColors.Control; }
        }

        private Color HighlightColor
        {
            get { return SystemColors.Control; }
        }

        private Color TextColor
        {
            get { return SystemColors.Control; }
        }

        #endregion

        /// <summary>
        /// Painting is left entirely to the base panel.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);
        }


        #endregion
    }
}
