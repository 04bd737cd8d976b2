using System.Windows.Forms;

namespace Elvora.DBEF.Windows
{
    /// <summary>A strip used as a status bar that is not a StatusStrip; the themed renderer draws it with no border.</summary>
    public class OfficeStatusStrip : ToolStrip
    {
    }
}
