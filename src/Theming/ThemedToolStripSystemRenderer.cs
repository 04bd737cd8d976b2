/*
 * Draws tool strips and status strips in the colours of a ColorScheme by overriding the system
 * renderer's paint steps. Status strips get the most custom work: their own ground brush, their
 * own text and arrow colour, no border, and hand-built rounded or split shapes for hovered and
 * pressed buttons and labels. Other strips mostly take the toolbar ground colour and fall back to
 * the base renderer. Each handler reads brushes and pens from the shared scheme and disposes only
 * the GraphicsPath objects it creates itself.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Elvora.DBEF.Windows;
using Elvora.Cad.Foundation;

namespace Theming
{
    /// <summary>
    /// 功能：定义一个工具栏的渲染器
    /// </summary>
    internal partial class ThemedToolStripSystemRenderer : ToolStripSystemRenderer
    {
        /// <summary>
        /// Source of every brush, pen and colour used below; the renderer reads them but never
        /// disposes them.
        /// </summary>
        private ColorScheme colorScheme;

        #region 构造／析构函数
        public ThemedToolStripSystemRenderer(ColorScheme colorScheme)
        {
            this.colorScheme = colorScheme;
        }
        #endregion

        #region 方法（保护的）
        protected override void OnRenderGrip(ToolStripGripRenderEventArgs e)
        {
            // The grip is drawn after the background fill, so it sits on top of the toolbar colour.
            Graphics aGraphics = e.Graphics;

            //获取扶手位置
            Rectangle aRect = e.AffectedBounds;

            //绘制扶手背景
            aGraphics.FillRectangle(colorScheme.ToolbarGroundColorBrush, aRect);
            // Base is called last so the system grip stays visible; if it ran first, the fill
            // would cover it.
            base.OnRenderGrip(e);
        }

        /// <summary>
        /// Status strips and all other strips get separate ground brushes, and the whole strip is
        /// filled (in its own coordinates), so no system background shows through.
        /// </summary>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // The check is by type, so subclasses of StatusStrip also get the status bar brush.
            if ( e.ToolStrip is StatusStrip )
                e.Graphics.FillRectangle(colorScheme.StatusBarGroundColorBrush, e.AffectedBounds);
            else
                e.Graphics.FillRectangle(colorScheme.ToolbarGroundColorBrush, e.AffectedBounds);
        }

        protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e)
        {
            e.Graphics.FillRectangle(colorScheme.ToolbarGroundColorBrush, e.ToolStripPanel.ClientRectangle);
            // Handled tells the panel that its background is already painted, so it skips its own
            // fill over this one.
            e.Handled = true;
        }

        protected override void OnRenderToolStripStatusLabelBackground(ToolStripItemRenderEventArgs e)
        {
            // Idle labels fall through to the base renderer; only hover or press gets the custom
            // shape. For example, a 40x20 content rectangle becomes a 39x19 path.
            if ( e.Item.Selected || e.Item.Pressed )
            {
                // A rounded rectangle one pixel in at the right and bottom, so the outline stays
                // inside the content rectangle.
                Rectangle r = e.Item.ContentRectangle;
                GraphicsPath path = PathFactory.CreateRoundedPath(new Rectangle(r.Left, r.Top, r.Width - 1, r.Height - 1), 2);

                e.Graphics.FillPath(colorScheme.DocumentOutlineColorBrush, path);
                e.Graphics.DrawPath(colorScheme.DocumentOutlineColorPen, path);
                // The path is created on each paint call, so it is released here.
                path.Dispose();
            }
            else
                base.OnRenderToolStripStatusLabelBackground(e);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // Status strips and OfficeStatusStrip instances get no border at all; every other
            // strip keeps the system border.
            if (e.ToolStrip is StatusStrip)
            {
            }
            else if ( e.ToolStrip is OfficeStatusStrip )
            { 
            }
            else
            {
                base.OnRenderToolStripBorder(e);
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Only status strip text is recoloured; other strips keep the colour already in the
            // event arguments.
            if ( e.ToolStrip is StatusStrip )
                e.TextColor = colorScheme.StatusBarTextColor;
            base.OnRenderItemText(e);
        }

        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            // Arrow events can carry no item, so the null check comes before Owner is read.
            if ( e.Item != null && e.Item.Owner is StatusStrip )
                e.ArrowColor = colorScheme.StatusBarTextColor;
            base.OnRenderArrow(e);
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // On status strips the split button is drawn by hand. It has a button area that ends
            // 12 pixels before the right edge and a 12-pixel drop-down area beside it, and base is
            // still called afterwards.
            if ( e.ToolStrip is StatusStrip )
            {
                //绘制一个下拉按钮：分为按钮区和下拉区
                Rectangle aRect = e.Item.ContentRectangle;
                //绘制按钮区
                if ( e.Item.Selected || e.Item.Pressed )
                {
                    // The path goes from the rounded top-left corner, along the top edge to
                    // Right-12, straight down the button area's right side, back along the bottom
                    // edge to Left+4, and round the bottom-left corner, then closes. For example,
                    // with Right=100 the button area ends at x=88.
                    GraphicsPath path = new GraphicsPath();
                    path.AddArc(aRect.Left, aRect.Top, 4, 4, 180, 90);
                    path.AddLine(aRect.Right - 23, aRect.Top, aRect.Right - 12, aRect.Top);
                    path.AddLine(aRect.Right - 12, aRect.Bottom - 1, aRect.Left + 4, aRect.Bottom - 1);
                    path.AddArc(aRect.Left, aRect.Bottom - 4 - 1, 4, 4, 90, 90);
                    path.CloseAllFigures();
                    // Pressed wins over selected when both are set, and the outline is drawn in
                    // either case.
                    if ( e.Item.Pressed )
                        e.Graphics.FillPath(colorScheme.StatusBarButtonHighlightedBrush, path);
                    else if ( e.Item.Selected )
                        e.Graphics.FillPath(colorScheme.StatusBarButtonSelectedBrush, path);
                    e.Graphics.DrawPath(colorScheme.DocumentOutlineColorPen, path);
                    path.Dispose();
                }
                else
                    e.Graphics.DrawLine(colorScheme.DocumentOutlineColorPen,
                                                        aRect.Right - 1, aRect.Top,
                                                        aRect.Right - 1, aRect.Bottom);
                // Idle buttons get only a one-pixel line at Right-1 instead. In every state the
                // drop-down area is then wiped with the status bar ground: with Right=100, a fill
                // 12 wide and Height-2 high covers x=87 to 98.
                e.Graphics.FillRectangle(colorScheme.StatusBarGroundColorBrush, 
                                                        aRect.Right - 12 - 1, aRect.Top + 1, 
                                                        12, aRect.Height - 2);

                // Two vertical lines at Right-14 and Right-15 separate the button area from the
                // drop-down area.
                e.Graphics.DrawLine(colorScheme.DocumentOutlineColorPen,
                                                        aRect.Right - 12 - 2, aRect.Top + 1,
                                                        aRect.Right - 12 - 2, aRect.Bottom - 2);
                e.Graphics.DrawLine(colorScheme.DocumentOutlineColorPen,
                                                        aRect.Right - 12 - 3, aRect.Top + 1,
                                                        aRect.Right - 12 - 3, aRect.Bottom - 2);

                // Three stacked lines at Bottom-6, Bottom-5 and Bottom-4 each start one pixel
                // further right and all end at Right-3. With Right=100 they start at x=87, 88 and
                // 89 and end at x=97.
                e.Graphics.DrawLine(colorScheme.ButtonsDefaultColorPen,
                                                        aRect.Right - 12 - 1, aRect.Bottom - 6,
                                                        aRect.Right - 1 - 2, aRect.Bottom - 6);
                e.Graphics.DrawLine(colorScheme.ButtonsDefaultColorPen,
                                                        aRect.Right - 12, aRect.Bottom - 5,
                                                        aRect.Right - 1 - 2, aRect.Bottom - 5);
                e.Graphics.DrawLine(colorScheme.ButtonsDefaultColorPen,
                                                        aRect.Right - 12 + 1, aRect.Bottom - 4,
                                                        aRect.Right - 1 - 2, aRect.Bottom - 4);

                // Base runs after the custom shapes, so anything it paints lands on top of them.
                base.OnRenderSplitButtonBackground(e);
            }
            else
                base.OnRenderSplitButtonBackground(e);
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // aRect stays empty unless the item is selected or pressed: an idle button gets only
            // the divider, no gradients and no arrow.
            Rectangle aRect = new Rectangle();
            //绘制按钮区
            if ( e.Item.Selected || e.Item.Pressed )
            {
                aRect = e.Item.ContentRectangle;
                GraphicsPath path = PathFactory.CreateRoundedPath(new Rectangle(aRect.Left, aRect.Top, aRect.Width - 1, aRect.Height - 1), 2);
                // The selected fill is used only while a custom drop-down or drop-up button's menu
                // is hidden. An open menu, any other item type, or a pressed-only item gets the
                // highlighted fill.
                if ( e.Item.Selected )
                {
                    if ( (e.Item is Elvora.DBEF.Windows.Ribbon.Components.ToolStripControls.ToolStripDropDownButton) &&
                                ((Elvora.DBEF.Windows.Ribbon.Components.ToolStripControls.ToolStripDropDownButton) e.Item).DropDown.Visible == false )
                        e.Graphics.FillPath(colorScheme.StatusBarButtonSelectedBrush, path);
                    else if ( (e.Item is Elvora.DBEF.Windows.Ribbon.Components.ToolStripControls.ToolStripDropUpButton) &&
                                ((Elvora.DBEF.Windows.Ribbon.Components.ToolStripControls.ToolStripDropUpButton) e.Item).DropDown.Visible == false )
                        e.Graphics.FillPath(colorScheme.StatusBarButtonSelectedBrush, path);
                    else
                        e.Graphics.FillPath(colorScheme.StatusBarButtonHighlightedBrush, path);
                }
                else
                    e.Graphics.FillPath(colorScheme.StatusBarButtonHighlightedBrush, path);
                path.Dispose();
            }

            //绘制分界效果
            e.Graphics.DrawLine(colorScheme.DocumentOutlineColorPen,
                                                e.Item.ContentRectangle.X, e.Item.ContentRectangle.Y,
                                                e.Item.ContentRectangle.X, e.Item.ContentRectangle.Y + e.Item.ContentRectangle.Height);
            if ( aRect.IsEmpty )
                return;

            //绘制效果
            Rectangle aWholeRect = new Rectangle(aRect.X - aRect.Width, aRect.Y, aRect.Width * 2, aRect.Height);
            
            // aWholeRect doubles the width and shifts left by one width, so its right edge matches
            // aRect's. For example, X=50 and Width=30 give X=20, Width=60 and a right edge of 80.
            ElvoraGradientItem item = new ElvoraGradientItem();
            // A faint pass with alpha 10 is drawn first. The same item object is then reused for
            // an opaque pass with alpha 255, passed 0.5 instead of 0.0, and each pass puts it in a
            // fresh items collection under the same key.
            item.StopColor = Color.FromArgb(10, 21, 21, 212);
            item.StartColor = Color.FromArgb(10, 237, 237, 255);
            item.Horizontalling = true;
            ElvoraGradientItems items = new ElvoraGradientItems();
            items["S1"] = item;
            GradientHelper.DrawGradientRectangleS(e.Graphics, aWholeRect, 0.0f, items);

            item.StopColor = Color.FromArgb(255, 21, 21, 212);
            item.StartColor = Color.FromArgb(255, 190, 190, 254);
            item.Horizontalling = true;
            items = new ElvoraGradientItems();
            items["S1"] = item;
            GradientHelper.DrawGradientRectangleS(e.Graphics, aWholeRect, 0.5f, items);

            //绘制下拉按钮
            if ( e.Item is Elvora.DBEF.Windows.Ribbon.Components.ToolStripControls.ToolStripDropDownButton )
            {
                // The arrow box spans twice DropDownArrowWidth and ends one pixel before
                // aWholeRect's right edge. With a right edge of 80 and an arrow width of 10, it
                // starts at x=60 with width 19.
                Rectangle aLeftRect = new Rectangle(aWholeRect.X + aWholeRect.Width - 2*((Elvora.DBEF.Windows.Ribbon.Components.ToolStripControls.ToolStripDropDownButton)e.Item).DropDownArrowWidth,
                                                                          aRect.Y, 
                                                                          2*((Elvora.DBEF.Windows.Ribbon.Components.ToolStripControls.ToolStripDropDownButton)e.Item).DropDownArrowWidth-1, 
                                                                          aRect.Height);
                // RectangleToD converts the box for the arrow helper, which takes the Graphics
                // cast to ElvoraCadS.
                ElvoraStatusBarButtonDropDown.DrawDropDownArrowS((ElvoraCadS)e.Graphics, RectangleToD(aLeftRect));
            }
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // On status strips an idle button draws nothing and base is skipped, so only the
            // ground colour shows. Hovered or pressed buttons get a rounded fill and outline, with
            // pressed taking precedence.
            if ( e.ToolStrip is StatusStrip )
            {
                Rectangle aRect = e.Item.ContentRectangle;
                //绘制按钮区
                if ( e.Item.Selected || e.Item.Pressed )
                {
                    GraphicsPath path = PathFactory.CreateRoundedPath(new Rectangle(aRect.Left, aRect.Top, aRect.Width - 1, aRect.Height - 1), 2);
                    if ( e.Item.Pressed )
                    {
                        e.Graphics.FillPath(colorScheme.StatusBarButtonHighlightedBrush, path);
                        e.Graphics.DrawPath(colorScheme.DocumentOutlineColorPen, path);
                    }
                    else if ( e.Item.Selected )
                    {
                        e.Graphics.FillPath(colorScheme.StatusBarButtonSelectedBrush, path);
                        e.Graphics.DrawPath(colorScheme.DocumentOutlineColorPen, path);
                    }
                    path.Dispose();
                }
            }
            else
                base.OnRenderButtonBackground(e);
        }

        /// <summary>
        /// Copies position and size field by field into a RectangleD.
        /// </summary>
        private static RectangleD RectangleToD(Rectangle rect)
        {
            return new RectangleD(rect.X, rect.Y, rect.Width, rect.Height);
        }
        #endregion
    }
}
