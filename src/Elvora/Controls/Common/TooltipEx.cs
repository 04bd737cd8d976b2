using System.ComponentModel;
using System.Windows.Forms;

namespace Elvora.Controls.Common
{
    /// <summary>The tooltip of the application's controls.</summary>
    public class TooltipEx : ToolTip
    {
        public TooltipEx(IContainer container)
            : base(container)
        {
        }
    }
}
