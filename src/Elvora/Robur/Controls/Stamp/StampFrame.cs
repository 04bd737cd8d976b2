using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elvora.Controls.Common;

namespace Elvora.Robur.Controls.Stamp
{
    /// <summary>The fields of a model's stamp (its title block), txtBlock1 to txtBlock30, each under its number.</summary>
    public class StampFrame : FlowLayoutPanel
    {
        public StampFrame()
        {
            AutoScroll = true;
            for (int i = 1; i <= 30; i++)
            {
                Panel cell = new Panel { Size = new Size(146, 40) };
                cell.Controls.Add(new Label { Text = i.ToString(), Location = new Point(0, 0), AutoSize = true });
                cell.Controls.Add(new PlaceHolderTextBox { PlaceHolderText = "txtBlock" + i, Name = "txtBlock" + i, Location = new Point(0, 16), Width = 140 });
                Controls.Add(cell);
            }
        }

        /// <summary>The field of the placeholder; null when the stamp has none.</summary>
        public PlaceHolderTextBox FindStamp(string name)
        {
            return Controls.Cast<Control>().SelectMany(cell => cell.Controls.OfType<PlaceHolderTextBox>()).FirstOrDefault(box => box.PlaceHolderText == name);
        }
    }
}
