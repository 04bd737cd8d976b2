using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cad.Windows;
using Data.Layers;
using Data.Lists;
using Elvora.Cad.Layer;
using Elvora.Dwg;

namespace ToolStrips
{
    /// <summary>
    /// Tool strip button that holds a list of layers and a drop-down with its own timer and open
    /// state. The drop-down lists the layers of the drawing of the document window the button is
    /// in, checked while shown; a click on one shows or hides it.
    /// </summary>
    internal class LayerDropDownButton : ToolStripButton
    {
        private bool _isDropDownOpen;
        private ToolStripDropDown _dropDown;
        private Timer _timer;
        private List<LayerRecord> _layers;

        public LayerDropDownButton(ListRecord list)
        {
            _layers = list.ListValues().Select(name => new LayerRecord(name, null)).ToList();
            Text = "Layers";
            DisplayStyle = ToolStripItemDisplayStyle.Text;
            Padding = new Padding(0, 0, 10, 0);
            _dropDown = new DropDownContainer();
            _dropDown.Closed += dropDown_Closed;
            _timer = new Timer { Interval = 200 };
            _timer.Tick += timer_Tick;
        }

        public ToolStripRenderer ItemRenderer
        {
            get { return null; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A click that has just closed the drop-down does not open it again.
            if (IsDropDownOpen)
                HideDropDown();
            else if (!_timer.Enabled)
                ShowDropDown();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        /// <summary>The button with a down arrow at its right.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = Width - 9, y = Height / 2 - 1;
            e.Graphics.FillPolygon(SystemBrushes.ControlText, new[] { new Point(x, y), new Point(x + 6, y), new Point(x + 3, y + 3) });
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
            // Uses the base size unchanged; the padding leaves room for the arrow.
            return base.GetPreferredSize(constrainingSize);
        }

        public void ShowDropDown()
        {
            Control window = Owner;
            while (window != null && !(window is DocumentWindowControl))
                window = window.Parent;
            Drawing drawing = window == null ? null : ((DocumentWindowControl)window).CadView.Document;
            _dropDown.Items.Clear();
            foreach (LayerRecord record in _layers)
            {
                DrawingLayer layer = drawing == null ? null : drawing.GetLayer(record.LayerName());
                ToolStripButton item = new ToolStripButton(record.LayerName()) { Checked = layer != null && layer.Visibility != VisibilityMode.Hidden, Enabled = layer != null };
                item.Click += delegate { layer.Visibility = layer.Visibility == VisibilityMode.Hidden ? VisibilityMode.Visible : VisibilityMode.Hidden; };
                _dropDown.Items.Add(item);
            }

            ((DropDownContainer)_dropDown).LayoutItems();
            _dropDown.Show(Owner, DropDownLocation);
            _isDropDownOpen = true;
        }

        public void HideDropDown()
        {
            _dropDown.Close();
        }

        /// <summary>Below the button, in the strip's coordinates.</summary>
        public Point DropDownLocation
        {
            get { return new Point(Bounds.Left, Bounds.Bottom); }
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
            _timer.Stop();
        }

        private void dropDown_Closed(object sender, EventArgs e)
        {
            _isDropDownOpen = false;
            _timer.Start();
        }

        /// <summary>
        /// Drop-down host for the button's items.
        /// </summary>
        private class DropDownContainer : ToolStripDropDown
        {
            public DropDownContainer()
            {
            }

            /// <summary>Sizes the drop-down to its items.</summary>
            public void LayoutItems()
            {
                Size = GetPreferredSize(Size.Empty);
            }
        }
    }
}
