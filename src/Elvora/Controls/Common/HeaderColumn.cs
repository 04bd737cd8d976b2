/*
 * Holds one column's caption, its position among the owner's columns and its width, which starts
 * at 100 pixels; AutoResize is only stored here.
 */
namespace Elvora.Controls.Common
{
    /// <summary>A column of a HeaderControl.</summary>
    public class HeaderColumn
    {
        public enum Mode
        {
            None,
            /// <summary>The column's owner widens it to its content.</summary>
            Expande
        }

        private readonly HeaderControl owner;
        private int width = 100;

        public HeaderColumn(HeaderControl owner, int index, string text)
        {
            this.owner = owner;
            Index = index;
            Text = text;
        }

        public int Index { get; private set; }

        public string Text { get; private set; }

        public Mode AutoResize { get; set; }

        public int Width
        {
            get { return width; }
            set
            {
                width = value;
                // Every width change repaints the owning header, so the owner must not be null.
                owner.Invalidate();
            }
        }
    }
}
