using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using CommonWindows;
using Elvora.ApplicationPlatform;
using Shell;

namespace Elvora.UI.Dock
{
    /// <summary>
    /// The command line: a typed line runs in the shell when Enter is pressed, and the line, then
    /// the command's result or error, go to the history above it. A keyword of an object ($name)
    /// also shows the tool window of that name.
    /// </summary>
    public class CommandLineView : UserControl
    {
        private static CommandLineView instance;
        private readonly TextBox history = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly TextBox input = new TextBox { Dock = DockStyle.Fill };

        public CommandLineView()
        {
            Panel line = new Panel { Dock = DockStyle.Bottom, Height = input.PreferredHeight };
            line.Controls.Add(input);
            line.Controls.Add(new Label { Text = "Command:", Dock = DockStyle.Left, AutoSize = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
            Controls.Add(history);
            Controls.Add(line);
            input.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode != Keys.Enter)
                    return;
                e.SuppressKeyPress = true;
                Execute(input.Text);
                input.Clear();
            };
        }

        public static CommandLineView Instance
        {
            get { return instance ?? (instance = new CommandLineView()); }
        }

        public TextBox Input
        {
            get { return input; }
        }

        public string History
        {
            get { return history.Text; }
        }

        /// <summary>Runs the line and writes it with what came of it to the history.</summary>
        public void Execute(string line)
        {
            if (string.IsNullOrWhiteSpace(line))
                return;
            Write("Command: " + line);
            try
            {
                object result = ApplicationEnvironment.Application.Environment.ActiveShell.Execute(line);
                ICommonWindow window;
                if (result is Control && ((MainFormHost)ApplicationPlatform.ApplicationHost.Current.MainForm).Windows.Windows.TryGetValue(line.Trim().TrimStart('$'), out window))
                    window.Activate(null);
                if (result != null)
                    Write(Format(result));
            }
            catch (Exception e)
            {
                Write("Error: " + e.Message);
            }
        }

        private void Write(string text)
        {
            history.AppendText((history.TextLength > 0 ? Environment.NewLine : "") + text);
        }

        private static string Format(object value)
        {
            object[] values = value as object[];
            Control control = value as Control;
            return values != null ? string.Join(", ", values.Select(Format)) : control != null ? control.GetType().Name : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
