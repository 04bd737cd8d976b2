using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Data.Layers;
using Data.Lists;

namespace cb
{
    /// <summary>
    /// Tool strip button that holds a list of layers and a drop-down with its own timer and open
    /// state.
    /// </summary>
    internal class DropDownButton2 : ToolStripButton
    {
        private bool _isDropDownOpen;
        private ToolStripDropDown _dropDown;
        private Timer _timer;
        private List<LayerRecord> _layers;

        public DropDownButton2(ListRecord list)
        {
        }

        public ToolStripRenderer ItemRenderer
        {
            get { return null; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Reports every mnemonic as handled, so no key character reaches other handlers through
        /// this button.
        /// </summary>
        protected override bool ProcessMnemonic(char charCode)
        {
            return true;
        }

        public override Size GetPreferredSize(Size constrainingSize)
        {
            // Uses the base size unchanged, so the drop-down does not add width.
            return base.GetPreferredSize(constrainingSize);
        }

        public void ShowDropDown()
        {
        }

        public void HideDropDown()
        {
        }

        public Point DropDownLocation
        {
            // Always the origin (0,0), not a position relative to the button.
            get { return Point.Empty; }
        }

        /// <summary>
        /// Only the stored flag; setting it neither shows nor hides the drop-down.
        /// </summary>
        public bool IsDropDownOpen
        {
            get { return _isDropDownOpen; }
            set { _isDropDownOpen = value; }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
        }

        private void dropDown_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Drop-down host for the button's items.
        /// </summary>
        private class DropDownContainer : ToolStripDropDown
        {
            public DropDownContainer()
            {
            }

            public void LayoutItems()
            {
            }
        }
    }
}
