using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
namespace ToolStrips
{
	/// <summary>
	/// Button with a fixed 33 by 33 size.
	/// </summary>
	internal class SizedToolStripButton : ToolStripButton
    {
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // Ignores the constraining size, so layout can never shrink or grow this button.
            return new Size( 33, 33 );
        }
	}
}
