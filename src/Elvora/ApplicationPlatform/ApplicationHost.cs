using System.Windows.Forms;

namespace Elvora.ApplicationPlatform
{
    /// <summary>
    /// The running application as the platform's parts see it: its main window.
    /// </summary>
    public class ApplicationHost
    {
        public ApplicationHost(Form mainForm)
        {
            MainForm = mainForm;
        }

        public static ApplicationHost Current { get; set; }

        public Form MainForm { get; private set; }

        /// <summary>The named icon at the size, loaded by the image loader.</summary>
        public System.Drawing.Image LoadIcon(string name, int size)
        {
            return Imaging.ResourceLoader.CreateImage(size, name);
        }
    }
}
