using Elvora.Cad.View;
using Env = Elvora.Robur.Environment.Environment;

namespace Elvora.Robur.Helpers
{
    /// <summary>Operations on the drawing of the active document window; without one they do nothing.</summary>
    public static class DwgHelper
    {
        public static void SetPassword(string password)
        {
            CadView view = Env.App.ActiveDocument as CadView;
            if (view != null)
            {
                view.Document.Password = password;
            }
        }

        public static void RemovePassword()
        {
            SetPassword(null);
        }
    }
}
