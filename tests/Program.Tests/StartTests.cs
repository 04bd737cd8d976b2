/*
 * Checks that startup leaves the main window with exactly the File, View, Tools and Help menus, in
 * that order, and no recorded failure.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainOpensTheMainWindowWithItsMenus()
        {
            string[] menus = TestApp.Run(() =>
                TestApp.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());

            Assert.Equal(new[] { "File", "View", "Tools", "Help" }, menus);
            Assert.Null(TestApp.Failure);
        }
    }
}
