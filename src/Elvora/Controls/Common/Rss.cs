using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Elvora.Controls.Common
{
    /// <summary>
    /// The news of an RSS feed: each item's title, date and text, one under another, scrolled by
    /// Offset. A feed that cannot be read shows the error text instead.
    /// </summary>
    internal class Rss : Control
    {
        private const int Gap = 8;

        private readonly object sync = new object();
        private List<string[]> items = new List<string[]>();
        private string error;
        private int offset;

        public Rss()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        /// <summary>The title, date and text of each item read.</summary>
        public IList<string[]> Items
        {
            get { lock (sync) return items; }
        }

        /// <summary>The text shown in place of the news; null when they were read.</summary>
        public string Error
        {
            get { lock (sync) return error; }
        }

        public int Offset
        {
            get { return offset; }
            set { offset = value; Invalidate(); }
        }

        /// <summary>The height all items take, for the scroll bar beside the news.</summary>
        public int ContentHeight { get; private set; }

        public event EventHandler Loaded;

        /// <summary>Reads the feed at the address (a file or a URL) on a worker thread; no address gives the error text.</summary>
        public void LoadFeed(string address, string errorText)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                List<string[]> read = new List<string[]>();
                string failure = null;
                try
                {
                    if (string.IsNullOrEmpty(address))
                        throw new ArgumentException(address);
                    foreach (XElement item in XDocument.Load(address).Descendants("item"))
                        read.Add(new[] { (string)item.Element("title"), (string)item.Element("pubDate"), Regex.Replace(Regex.Replace((string)item.Element("description") ?? "", "<[^>]*>", " "), @"\s+", " ").Trim() });
                }
                catch (Exception e) when (!(e is ThreadAbortException))
                {
                    failure = errorText.Replace("<br>", Environment.NewLine);
                }

                lock (sync)
                {
                    items = read;
                    error = failure;
                }

                if (IsHandleCreated)
                    BeginInvoke(new Action(OnLoaded));
            });
        }

        /// <summary>A feed read before the control was shown is measured once it is.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            OnLoaded();
        }

        private void OnLoaded()
        {
            using (Graphics g = CreateGraphics())
                ContentHeight = Measure(g, false);
            Invalidate();
            if (Loaded != null)
                Loaded(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Measure(e.Graphics, true);
        }

        /// <summary>Lays the news out from the top, drawing them when asked; returns their height.</summary>
        private int Measure(Graphics g, bool draw)
        {
            int y = -offset;
            Size area = new Size(Math.Max(1, Width - 4), int.MaxValue);
            const TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                string failure = Error;
                IEnumerable<string[]> lines = failure != null ? new[] { new[] { failure } } : Items.AsEnumerable();
                foreach (string[] item in lines)
                {
                    for (int i = 0; i < item.Length; i++)
                    {
                        Font font = i == 0 && failure == null ? bold : Font;
                        int height = TextRenderer.MeasureText(g, item[i] ?? "", font, area, flags).Height;
                        if (draw)
                            TextRenderer.DrawText(g, item[i], font, new Rectangle(2, y, area.Width, height), i == 1 ? SystemColors.GrayText : ForeColor, flags);
                        y += height;
                    }

                    y += Gap;
                }
            }

            return y + offset;
        }
    }
}
