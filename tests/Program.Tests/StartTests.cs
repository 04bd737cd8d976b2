using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Shell;
using Xunit;

namespace Program.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainOpensTheMainWindowWithItsMenus()
        {
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    typeof(MainFormHost).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();

            MainFormHost form = UiThread.WaitFor(() => Application.OpenForms.OfType<MainFormHost>().FirstOrDefault(f => f.Visible));
            Assert.Null(failure);
            Assert.NotNull(form);
            string[] menus = (string[])form.Invoke(new Func<string[]>(() =>
                form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
            Assert.Equal(new[] { "File", "View", "Tools", "Help" }, menus);

            form.Invoke(new Action(form.Close));
            Assert.True(ui.Join(10000));
            Assert.Null(failure);
        }
    }
}
