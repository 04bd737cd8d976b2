using System.Windows.Forms;
using Elvora.ApplicationPlatform;
using Elvora.Robur.Controls;
using ObjectInspectors;
using Shell;

namespace Elvora.ApplicationEnvironment.UI
{
    /// <summary>The application's event log: the Errors panel of the main window.</summary>
    public class ElvoraEventLog : ApplicationObject
    {
        internal static ErrorsListener Instance
        {
            get { return ((MainFormHost)ApplicationPlatform.ApplicationHost.Current.MainForm).Panels.Errors; }
        }

        /// <summary>The cursor over the panel.</summary>
        public static Cursor CurrentCursor
        {
            get { return Instance.Cursor; }
        }
    }

    /// <summary>The object inspector: the Object inspector panel of the main window.</summary>
    public class ObjectInspector : ApplicationObject
    {
        internal static ObjectInspectorPanel Instance
        {
            get { return ((MainFormHost)ApplicationPlatform.ApplicationHost.Current.MainForm).Panels.Inspector; }
        }

        public static Cursor CurrentCursor
        {
            get { return Instance.Cursor; }
        }
    }
}
