/*
 * Shows logged task records in a scrollable, sortable four-column list that the control paints
 * itself. A shared listener, one of two static instances, collects records under a lock. It adds
 * one to a version number on each write or clear. After a write it asks each registered view that
 * has a handle to repaint, through BeginInvoke. On paint the view compares that version with the
 * one it last showed. If they differ, it rebuilds its list of record positions, reapplies the
 * current sort, refits column widths and resizes the scroll bar. Header clicks cycle the sort;
 * clicks in the body select a row by its vertical position.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Elvora.FoundationClasses.Diagnostics;
using Elvora.Controls.Common;
using Elvora.Controls;
using Env = Elvora.Robur.Environment.Environment;

namespace Elvora.Robur.Controls
{
    class ErrorsListener : Control
    {
        /// <summary>
        /// Wraps one logged record together with a counter that starts at 1. GetIndex and SetIndex
        /// read and set that counter, not the record's place in the list.
        /// </summary>
        public class TaskRecordItem
        {
            private TaskRecord m_Record;
            private int m_Cycles;

            public TaskRecordItem(TaskRecord record)
            {
                m_Record = record;
                m_Cycles = 1;
            }

            public TaskRecord GetTaskRecord()
            {
                return m_Record;
            }

            public int GetIndex()
            {
                return m_Cycles;
            }

            public void SetIndex(int value)
            {
                m_Cycles = value;
            }
        }

        /// <summary>
        /// Collects the records written to it. The private constructor makes the two static
        /// instances below the only ones.
        /// </summary>
        public class TaskLogListener : ILoggerListener
        {

            /// <summary>
            /// The view's constructor compares its wrapper with Primary to choose between the
            /// application logger and the project logger.
            /// </summary>
            public static TaskLogListener Primary = new TaskLogListener();
            public static TaskLogListener Secondary = new TaskLogListener();

            private List<TaskRecordItem> m_Records = new List<TaskRecordItem>();
            /// <summary>
            /// Grows by one on every Clear and Write. A view compares it with the version it last
            /// painted to tell that the list changed.
            /// </summary>
            private int m_Version;
            private object m_DataAccessor = 0;
            /// <summary>
            /// Guards the record list and the version during Clear and Write.
            /// </summary>
            private object m_Lock = new object();
            private bool m_Updated;

            /// <summary>
            /// Views are held by weak reference, so the wrapper alone does not keep a view alive.
            /// Entries whose target is gone are skipped when notifying.
            /// </summary>
            internal List<WeakReference> registeredViews = new List<WeakReference>();


            private TaskLogListener()
            {
            }

            /// <summary>
            /// Forgets all registered views; the records and the version stay as they are.
            /// </summary>
            public void Reset()
            {
                registeredViews.Clear();
            }

            /// <summary>
            /// Removes every record whatever task is passed. No view is asked to repaint here, so
            /// views pick up the empty list at their next paint.
            /// </summary>
            public void Clear(TaskIdentity task)
            {
                lock (m_Lock)
                {
                    m_Records.Clear();
                    m_Version++;
                    m_Updated = true;
                }
            }

            /// <summary>
            /// Each record becomes its own item, so duplicate records are kept twice. An empty
            /// array still bumps the version. The registered views are asked to repaint, and take
            /// the new records in then.
            /// </summary>
            public void Write(TaskRecord[] records)
            {
                // The view list is copied under the lock and the views are notified after it is
                // released.
                WeakReference[] views;
                lock (m_Lock)
                {
                    foreach (TaskRecord record in records)
                    {
                        m_Records.Add(new TaskRecordItem(record));
                    }
                    m_Version++;
                    views = registeredViews.ToArray();
                }
                foreach (WeakReference reference in views)
                {
                    Control view = reference.Target as Control;
                    // BeginInvoke posts the repaint to the view's own UI thread, so the call works
                    // from any thread. A view without a handle cannot take BeginInvoke and is
                    // skipped.
                    if (view != null && view.IsHandleCreated)
                        view.BeginInvoke(new MethodInvoker(view.Invalidate));
                }
            }

            /// <summary>
            /// Returns the live list, not a copy. Views index it by the positions stored in their
            /// display order.
            /// </summary>
            public List<TaskRecordItem> GetItems()
            {
                return m_Records;
            }

            public int GetVersion()
            {
                return m_Version;
            }
        }



        /// <summary>
        /// Column positions in the header, from left to right. They also choose the comparer in
        /// SortDisplayOrder and the text measured in UpdateRecordHeight.
        /// </summary>
        private const int StateColumn = 0;
        private const int IndexColumn = 1;
        private const int DescriptionColumn = 2;
        private const int SourceColumn = 3;

        /// <summary>
        /// Padding in pixels: X inside each column, Y above and below a row's text. A row is
        /// therefore the text height plus 2 * ColumnOffsetY.
        /// </summary>
        private const int ColumnOffsetX = 3;
        private const int ColumnOffsetY = 2;
        /// <summary>
        /// ILoggerListener
        /// </summary>
        TaskLogListener m_Wrapper;
        HeaderControl m_Header;
        VScrollBar m_Scroll;
        /// <summary>
        /// A place in the display order, not in the record list; -1 means nothing is selected.
        /// </summary>
        int m_SelectedIndex;
        /// <summary>
        /// 0 is unsorted (newest first), 1 ascending and 2 descending. Header clicks cycle through
        /// these values.
        /// </summary>
        int m_SortDirection;
        int m_SortColumn;
        /// <summary>
        /// The wrapper's version whose records the display order holds.
        /// </summary>
        int m_ShownVersion = -1;
        /// <summary>
        /// Store indexes of Records, to display errors with special sorting method, the sort data is not changed
        /// </summary>
        List<int> m_DisplayOrder;
        /// <summary>
        /// Shared by every DrawString in OnPaint: one line, trimmed by character, centred
        /// vertically in the row.
        /// </summary>
        StringFormat m_Format;
        /// <summary>
        /// ErrImage, WrnImage, InfImage
        /// </summary>
        Image im_error;
        Image im_warning;
        Image im_information;


        /// <summary>
        /// Setting a new value scrolls that row into view before storing it, then repaints. Setting
        /// the current value does nothing.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return m_SelectedIndex;
            }
            set
            {
                if (m_SelectedIndex != value)
                {
                    ScrollToItem(value);
                    m_SelectedIndex = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Loads the three state icons as resources found next to this type. Sets up the header
        /// with four captions and fixed widths, and makes the source column expand.
        /// </summary>
        public ErrorsListener(TaskLogListener wrapper)
        {
            im_error = new Bitmap(GetType(), "ErrImage.png");
            im_warning = new Bitmap(GetType(), "WrnImage.png");
            im_information = new Bitmap(GetType(), "InfImage.png");
            m_Scroll = new VScrollBar();
            m_Scroll.ValueChanged += new EventHandler(Scroll_ValueChanged);
            m_Wrapper = wrapper;
            m_DisplayOrder = new List<int>();
            m_SelectedIndex = -1;
            m_SortDirection = 0;
            m_SortColumn = 0;

            Controls.Add(m_Scroll);
            m_Header = new HeaderControl();
            m_Header.AddRangeItems(new string[] { "Состояние", "Номер", "ОПИСАНИЕ ОШИБКИ", "Источник" });
            m_Header.BackgroundGradientEndColor = System.Drawing.Color.FromArgb(245, 245, 245);
            m_Header.BackgroundGradientStartColor = System.Drawing.Color.FromArgb(182, 182, 182);
            m_Header.BorderColor = Color.FromArgb(128, 128, 128);
            m_Header.Columns[ErrorsListener.IndexColumn].Width = 50;
            m_Header.Columns[ErrorsListener.DescriptionColumn].Width = 200;
            m_Header.Columns[ErrorsListener.SourceColumn].AutoResize = HeaderColumn.Mode.Expande;
            m_Header.Click += new HeaderControlEventHandler(Header_Click);
            m_Header.ItemChanged += new HeaderControlEventHandler(Header_ItemChanged);
            m_Header.BeforeTrack += new HeaderControlCancelEventHandler(Header_BeforeTrack);
            m_Header.Resize += new EventHandler(Header_Resize);
            Controls.Add(m_Header);

            m_Format = new StringFormat();
            m_Format.Trimming = StringTrimming.Character;
            m_Format.FormatFlags |= StringFormatFlags.NoWrap;
            m_Format.Alignment = StringAlignment.Near;
            m_Format.LineAlignment = StringAlignment.Center;

            // Walks the console listeners of the application logger (for the Primary wrapper) or
            // of the project logger, from index -1 up to the first null. Writes one message record
            // with no text into each.
            for (int i = -1; ; ++i)
            {
                ILoggerListener listener = wrapper == TaskLogListener.Primary ? ApplicationLogger.ConsoleListener(i) : ProjectLogger.ConsoleListener(i);
                if (listener == null)
                    break;
                listener.Write(new TaskRecord[] {
					new TaskRecord(listener, null, null, TaskState.Message, null, null) 
				});
            }


            // From now on each Write asks this view to repaint.
            wrapper.registeredViews.Add(new WeakReference(this));
        }

        /// <summary>
        /// Clicking the sorted column again steps from ascending to descending, then back to
        /// unsorted. Unsorted restores newest-first order and sets the sort column to 0. Clicking
        /// any other column starts an ascending sort on it. Example: with column 2 ascending, a
        /// click on 2 gives direction 2 (descending), and a second click gives direction 0 with the
        /// order reset.
        /// </summary>
        private void Header_Click(object sender, HeaderControlEventArgs e)
        {
            if (m_SortColumn == e.Index)
            {
                m_SortDirection = (m_SortDirection + 1) % 3;
                if (m_SortDirection != 0)
                    SortDisplayOrder();
                else
                {
                    ResetDisplayOrder();
                    m_SortColumn = 0;
                }
            }
            else
            {
                m_SortDirection = 1;
                m_SortColumn = e.Index;
                if (m_SortDirection != 0)
                    SortDisplayOrder();
                else
                {
                    ResetDisplayOrder();
                    m_SortColumn = 0;
                }
            }
            m_Header.Invalidate();
            Invalidate();
        }

        /// <summary>
        /// Shows every record, newest first.
        /// </summary>
        private void ResetDisplayOrder()
        {
            m_DisplayOrder.Clear();
            // Example: with three records the order becomes 2, 1, 0.
            for (int i = m_Wrapper.GetItems().Count - 1; i >= 0; --i)
                m_DisplayOrder.Add(i);
        }

        /// <summary>
        /// A change to a header column refits every width, the index column included, over all
        /// rows.
        /// </summary>
        private void Header_ItemChanged(object sender, HeaderControlEventArgs e)
        {
            UpdateRecordHeight(true);
            Invalidate();
        }

        private void Header_BeforeTrack(object sender, HeaderControlCancelEventArgs e)
        {
        }

        /// <summary>
        /// OnPaint reads the scroll value directly, so a repaint is all that scrolling needs.
        /// </summary>
        private void Scroll_ValueChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Refits the widths but leaves the index column alone, then resizes the scroll bar, whose
        /// bounds depend on the header height.
        /// </summary>
        private void Header_Resize(object sender, EventArgs e)
        {
            UpdateRecordHeight(false);
            UpdateScrollBar();
        }

        /// <summary>
        /// Keeps the header as wide as the control. The null check covers any call made before the
        /// constructor creates the header.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);
            if (m_Header != null)
                m_Header.Width = Width;
        }

        /// <summary>
        /// Marks the arrow keys as input keys, so they reach the control's key events instead of
        /// moving focus.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Right:
                case Keys.Down:
                case Keys.Left:
                case Keys.Up:
                    e.IsInputKey = true;
                    break;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Scrolls by a quarter of the wheel delta, clamped to the scroll range. Example: one
            // notch forward (delta 120) at value 100 gives 100 - 30 = 70.
            m_Scroll.Value = Math.Max(m_Scroll.Minimum, Math.Min(m_Scroll.Maximum, m_Scroll.Value - e.Delta / 4));
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // The selected row is drawn differently with and without focus, so a focus change
            // needs a repaint.
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Clears any transform left on the Graphics, so the row coordinates below are client
            // pixels.
            e.Graphics.ResetTransform();

            // Records written since the last paint join the display order in the current sort.
            if (m_Wrapper.GetVersion() != m_ShownVersion)
            {
                m_ShownVersion = m_Wrapper.GetVersion();
                ResetDisplayOrder();
                if (m_SortDirection != 0)
                    SortDisplayOrder();
                UpdateRecordHeight(false);
                UpdateScrollBar();
            }
           
            // Header colours are read from the palette on every paint, replacing those set in the
            // constructor.
            uint palette = Env.GraphManager.Palette;

            m_Header.BackgroundGradientStartColor = Color.FromArgb((int)Env.GraphManager.GetColor(palette, 80));

            m_Header.BackgroundGradientEndColor = Color.FromArgb((int)Env.GraphManager.GetColor(palette, 60));

            m_Header.BorderColor = Color.FromArgb((int)Env.GraphManager.GetColor(palette, 81));

            m_Header.ForeColor = Color.FromArgb((int)Env.GraphManager.GetColor(palette, 82));

            uint textColor = Env.GraphManager.GetColor(palette, 51);
            uint backColor = Env.GraphManager.GetColor(palette, 50);

            // Fills the body below the header with the palette background; the header paints
            // itself as a child control.
            e.Graphics.FillRectangle(Env.GraphManager.GetSolidBrush(backColor), Rectangle.FromLTRB(DisplayRectangle.Left, m_Header.Height, DisplayRectangle.Right, DisplayRectangle.Bottom));
            Rectangle clip = e.ClipRectangle;
            Font font = Font;
            Brush lightGray = Env.GraphManager.GetSolidBrush(textColor);
            int top;

            int startY = m_Header.Height;
            int startIndex;
            int endIndex;

            int i;
            int fontHeight = font.Height;
            // Starting from the font height, each loop subtracts a column's width while the height
            // is larger than that column's width less its padding, and counts the subtractions in
            // i. The result, less i * 2 * ColumnOffsetY, is the text height of a row. The same
            // steps appear in GetNearestIndex and ScrollToItem, and all three must agree.
            for (i = 0; fontHeight > m_Header.Columns[StateColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[StateColumn].Width;
            }
            for (; fontHeight > m_Header.Columns[IndexColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[IndexColumn].Width;
            }
            for (; fontHeight > m_Header.Columns[SourceColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[SourceColumn].Width;
            }
            for (; fontHeight > m_Header.Columns[DescriptionColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[DescriptionColumn].Width;
            }

            // Example: with a 13 px font and every column wider than 7 px, i stays 0 and the
            // text keeps the full 13 px, so each row takes 13 + 4 = 17 px.
            fontHeight -= i * ColumnOffsetY * 2;
            // Skips rows that end above the scroll value, adding one row height to startY for
            // each. Example: 17 px rows, a 20 px header and scroll value 50. Row 0 ends at 37,
            // below 50, so it is skipped. Row 1 ends at 54, so startIndex is 1.
            for (startIndex = 0; startIndex < m_DisplayOrder.Count && startY + fontHeight + ColumnOffsetY * 2 < m_Scroll.Value; ++startIndex)
            {
                startY += fontHeight + ColumnOffsetY * 2;
            }
            // Counts rows until the next would start below the clip rectangle. Only rows from
            // startIndex to endIndex are drawn.
            for (endIndex = startIndex; endIndex < m_DisplayOrder.Count && startY - m_Scroll.Value < clip.Bottom; ++endIndex)
            {
                startY += fontHeight + ColumnOffsetY * 2;
            }
            for (i = startIndex; i < endIndex; ++i)
            {
                // Example: for i = 1 with 17 px rows, a 20 px header and scroll value 50, top is
                // 20 + 17 - 50 = -13. That row lies partly under the header.
                top = m_Header.Height + i * (fontHeight + ColumnOffsetY * 2) - m_Scroll.Value;
                TaskRecord record = m_Wrapper.GetItems()[m_DisplayOrder[i]].GetTaskRecord();

                string description = record.Message;
                string source = string.Empty;

                // The source text is the task's string form, or empty when the record has no task.
                if (record.Task != null)
                {
                    if (source.Length > 0)
                        source = ", " + source;
                    source = record.Task.ToString() + source;
                }

                // The selected row uses palette colours while the control has focus, and a hatched
                // system highlight otherwise. The hatch brush is made on each paint and disposed
                // after use.
                if (i == m_SelectedIndex && Focused)
                {
                    Brush bg = Env.GraphManager.GetSolidBrush(palette, 91);
                    Pen border = Env.GraphManager.GetPen(palette, 90);

                    e.Graphics.FillRectangle(bg, DisplayRectangle.Left + ColumnOffsetX, top, DisplayRectangle.Width - ColumnOffsetX * 2, fontHeight + ColumnOffsetY * 2);
                    e.Graphics.DrawRectangle(border, DisplayRectangle.Left + ColumnOffsetX, top, DisplayRectangle.Width - ColumnOffsetX * 2, fontHeight + ColumnOffsetY * 2);


                }
                else if (i == m_SelectedIndex)
                {
                    Brush bg = new HatchBrush(HatchStyle.Percent25, SystemColors.Highlight);
                    e.Graphics.FillRectangle(bg, DisplayRectangle.Left + ColumnOffsetX, top, DisplayRectangle.Width - ColumnOffsetX * 2, fontHeight + ColumnOffsetY * 2);
                    e.Graphics.DrawRectangle(SystemPens.Highlight, DisplayRectangle.Left + ColumnOffsetX, top, DisplayRectangle.Width - ColumnOffsetX * 2, fontHeight + ColumnOffsetY * 2);
                    bg.Dispose();
                }

                // The icon is a fontHeight square in the first column. States other than error,
                // warning and message get no icon.
                switch (record.State)
                {
                    case TaskState.Error:
                        e.Graphics.DrawImage(im_error, new Rectangle(DisplayRectangle.Left + ColumnOffsetX + ColumnOffsetX, top + ColumnOffsetY + ColumnOffsetY,
                                                                    fontHeight, fontHeight));
                        break;
                    case TaskState.Warning:
                        e.Graphics.DrawImage(im_warning, new Rectangle(DisplayRectangle.Left + ColumnOffsetX + ColumnOffsetX, top + ColumnOffsetY + ColumnOffsetY,
                                                                    fontHeight, fontHeight));
                        break;
                    case TaskState.Message:
                        e.Graphics.DrawImage(im_information, new Rectangle(DisplayRectangle.Left + ColumnOffsetX + ColumnOffsetX, top + ColumnOffsetY + ColumnOffsetY,
                                                                    fontHeight, fontHeight));
                        break;
                }

                // The number shown is the record's position in the wrapper's list, so it stays
                // with the record under any sort.
                e.Graphics.DrawString(m_DisplayOrder[i].ToString(), font, lightGray, new Rectangle(DisplayRectangle.Left + m_Header.Columns[StateColumn].Width + ColumnOffsetX * 4, top + ColumnOffsetY * 2, m_Header.Columns[IndexColumn].Width - ColumnOffsetX * 6, fontHeight), m_Format);
                // Each text column starts after the widths of the columns before it, plus padding
                // that grows by 2 * ColumnOffsetX per column.
                e.Graphics.DrawString(description, font, lightGray,
                                        new Rectangle(DisplayRectangle.Left + m_Header.Columns[StateColumn].Width + m_Header.Columns[IndexColumn].Width + ColumnOffsetX * 6,
                    top + ColumnOffsetY * 2, m_Header.Columns[DescriptionColumn].Width - ColumnOffsetX * 4, fontHeight), m_Format);
                e.Graphics.DrawString(source, font, lightGray,
                                        new Rectangle(DisplayRectangle.Left + m_Header.Columns[StateColumn].Width + m_Header.Columns[IndexColumn].Width + m_Header.Columns[DescriptionColumn].Width + ColumnOffsetX * 8,
                    top + ColumnOffsetY * 2, m_Header.Columns[SourceColumn].Width - ColumnOffsetX * 4, fontHeight), m_Format);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Selects the row under the pointer, or -1 when no row is there, then takes focus so
            // the focused highlight is drawn.
            SelectedIndex = GetNearestIndex(e.Location);
            Focus();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        /// <summary>
        /// Sets the index column to the widest measured index text from the given display place
        /// onwards. With no rows there the width becomes 0.
        /// </summary>
        private void UpdateIndexColumn(int index, Graphics g, Font font)
        {
            SizeF size;
            int width = 0;

            for (int i = index; i < m_DisplayOrder.Count; ++i)
            {
                size = g.MeasureString(m_DisplayOrder[i].ToString(), font);
                width = Math.Max(width, (int)size.Width);
            }
            m_Header.Columns[IndexColumn].Width = width;
        }

        /// <summary>
        /// Fits column widths, not row heights. Each expanding column gets the width of its widest
        /// text over the rows from the given record onwards. The index column can only grow to fit
        /// its numbers, and minimum widths are applied last. An index of -1 starts from the first
        /// row.
        /// </summary>
        private void UpdateRecordHeight(int index, Graphics g, Font font, bool updateIndexColumn)
        {
            SizeF size;
            HeaderColumn column;
            List<HeaderColumn> columns = new List<HeaderColumn>();
            List<SizeF> widths = new List<SizeF>();
            // Gathers the expanding columns, each with a running widest measurement that starts at
            // zero.
            for (int i = 0; i < m_Header.Columns.Count; ++i, column = null)
            {
                column = m_Header.Columns[i];
                if (column.AutoResize == HeaderColumn.Mode.Expande)
                {
                    columns.Add(column);
                    widths.Add(new SizeF(0, 0));
                }
            }

            if (index == -1)
            {
                index = 0;
            }
            else
            {
                // Turns a record position into its place in the display order. Example: with order
                // 2, 1, 0, record 1 is at place 1. A record not in the order gives Count, so no
                // rows are measured.
                int record = index;
                index = 0;
                foreach (int j in m_DisplayOrder)
                {
                    if (j == record)
                    {
                        break;
                    }
                    ++index;
                }
            }

            for (int j = index; j < m_DisplayOrder.Count; ++j)
            {
                TaskRecord record = m_Wrapper.GetItems()[m_DisplayOrder[j]].GetTaskRecord();

                string message = record.Message;

                string source = "";

                if (record.Task != null)
                {
                    if (source.Length > 0)
                    {
                        source = ", " + source;
                    }

                    source = record.Task.ToString() + source;
                }

                if (updateIndexColumn)
                {
                    size = g.MeasureString(m_DisplayOrder[j].ToString(), font);
                    m_Header.Columns[IndexColumn].Width = Math.Max(m_Header.Columns[IndexColumn].Width, (int)size.Width);
                }

                for (int k = 0; k < columns.Count; ++k)
                {
                    column = columns[k];
                    // Measures the description for the description column and the source text for
                    // any other expanding column.
                    size = g.MeasureString(column.Index == DescriptionColumn ? message : source, font);
                    if (size.Width > widths[k].Width)
                        widths[k] = size;
                }
            }

            for (int i = 0; i < columns.Count; i++)
                columns[i].Width = (int)Math.Ceiling(widths[i].Width);

            // Minimums in pixels: 50 for the index column (only when it was refitted), 200 for the
            // description and 100 for the source. Example: a widest description of 140.3 px
            // becomes 141, then 200.
            if (updateIndexColumn)
                m_Header.Columns[IndexColumn].Width = Math.Max(50, m_Header.Columns[IndexColumn].Width);

            m_Header.Columns[DescriptionColumn].Width = Math.Max(200, m_Header.Columns[DescriptionColumn].Width);
            m_Header.Columns[SourceColumn].Width = Math.Max(100, m_Header.Columns[SourceColumn].Width);
        }

        private void UpdateRecordHeight(int index, bool updateIndexColumn)
        {
            // Makes a Graphics for the control's window only to measure text, and disposes it at
            // once. Reading Handle creates the window if it does not exist yet.
            Graphics g = Graphics.FromHwnd(Handle);
            UpdateRecordHeight(index, g, Font, updateIndexColumn);
            g.Dispose();
        }

        private void UpdateRecordHeight(bool updateIndexColumn)
        {
            UpdateRecordHeight(-1, updateIndexColumn);
        }

        //метод сортировки
        //сортировка по возрастанию и убыванию
        private void SortDisplayOrder()
        {
            switch (m_SortColumn)
            {
                case StateColumn:
                    if (m_SortDirection == 1)
                        m_DisplayOrder.Sort(StateSort);
                    else
                        m_DisplayOrder.Sort(delegate(int a, int b) { return StateSort(b, a); });
                    break;
                case IndexColumn:
                    if (m_SortDirection == 1)
                        m_DisplayOrder.Sort(IndexSort);
                    else
                        m_DisplayOrder.Sort(delegate(int a, int b) { return IndexSort(b, a); });
                    break;
                case DescriptionColumn:
                    if (m_SortDirection == 1)
                        m_DisplayOrder.Sort(DescriptionSort);
                    else
                        m_DisplayOrder.Sort(delegate(int a, int b) { return DescriptionSort(b, a); });
                    break;
                case SourceColumn:
                    if (m_SortDirection == 1)
                        m_DisplayOrder.Sort(SourceSort);
                    else
                        m_DisplayOrder.Sort(delegate(int a, int b) { return SourceSort(b, a); });
                    break;
            }
        }

        private void UpdateScrollBar()
        {
            // The maximum is the height of all rows at the full font height plus padding. When it
            // is larger than the control, the bar is placed on the right edge below the header and
            // shown, with its value clamped. Otherwise the bar is hidden and reset to 0.
            m_Scroll.Maximum = m_Wrapper.GetItems().Count * (Font.Height + ColumnOffsetY * 2);
            // Integer arithmetic: 100 rows of 17 px, a control height of 300 and a 20 px header
            // give 17 * 300 / 1720 = 2.
            m_Scroll.SmallChange = (Font.Height + ColumnOffsetY * 2) * Height / (m_Scroll.Maximum + m_Header.Height);
            m_Scroll.LargeChange = Height - m_Header.Height;
            if (m_Scroll.Maximum > Height)
            {
                m_Scroll.Bounds = Rectangle.FromLTRB(Width - m_Scroll.Width, m_Header.Height, Width, Height);
                m_Scroll.Value = Math.Min(m_Scroll.Value, m_Scroll.Maximum - m_Header.Height);
                m_Scroll.Visible = true;
            }
            else
            {
                m_Scroll.Value = 0;
                // At least 1, so a zero or negative free height still leaves a valid range.
                m_Scroll.Maximum = Math.Max(1, Height - m_Header.Height);
                m_Scroll.SmallChange = m_Scroll.Maximum / 4;
                m_Scroll.Visible = false;
            }
        }

        /// <summary>
        /// Finds the display row whose band holds the point's Y, using the same row height as
        /// OnPaint, and returns its place or -1. X is ignored.
        /// </summary>
        private int GetNearestIndex(Point p)
        {
            int top;
            int startY = m_Header.Height;
            Graphics g = Graphics.FromHwnd(Handle);
            Font font = Font;
            int fontHeight = font.Height;
            int i;
            for (i = 0; fontHeight > m_Header.Columns[StateColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[StateColumn].Width;
            }
            for (; fontHeight > m_Header.Columns[IndexColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[IndexColumn].Width;
            }
            for (; fontHeight > m_Header.Columns[SourceColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[SourceColumn].Width;
            }
            for (; fontHeight > m_Header.Columns[DescriptionColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[DescriptionColumn].Width;
            }
            fontHeight -= i * ColumnOffsetY * 2;
            for (i = 0; i < m_DisplayOrder.Count; ++i)
            {
                top = startY - m_Scroll.Value;
                // Row i covers [top, top + row height) in client coordinates after scrolling.
                // Example: with a 20 px header, 17 px rows and scroll 0, Y = 40 falls in row 1,
                // which covers 37 to 53.
                if (p.Y >= top && p.Y < top + fontHeight + ColumnOffsetY * 2)
                {
                    g.Dispose();
                    return i;
                }
                startY += fontHeight + ColumnOffsetY * 2;
            }
            g.Dispose();
            return -1;
        }

        /// <summary>
        /// Comparers take positions in the wrapper's list, since that is what the display order
        /// holds.
        /// </summary>
        private int StateSort(int a, int b)
        {
            return m_Wrapper.GetItems()[a].GetTaskRecord().State.CompareTo(m_Wrapper.GetItems()[b].GetTaskRecord().State);
        }

        private int IndexSort(int a, int b)
        {
            // Positions follow write order, so ascending puts the oldest first. Positions are
            // never negative, so the subtraction cannot overflow.
            return a - b;
        }

        private int DescriptionSort(int a, int b)
        {
            // string.CompareTo compares using the current culture.
            return m_Wrapper.GetItems()[a].GetTaskRecord().Message.CompareTo(m_Wrapper.GetItems()[b].GetTaskRecord().Message);
        }

        /// <summary>
        /// A record without a task sorts as an empty source, before every non-empty one.
        /// </summary>
        private int SourceSort(int a, int b)
        {
            TaskRecord recordA = m_Wrapper.GetItems()[a].GetTaskRecord();
            TaskRecord recordB = m_Wrapper.GetItems()[b].GetTaskRecord();
            string sourceA = recordA.Task != null ? recordA.Task.ToString() : string.Empty;
            string sourceB = recordB.Task != null ? recordB.Task.ToString() : string.Empty;
            return string.Compare(sourceA, sourceB);
        }

        /// <summary>
        /// Scrolls only when the row is out of view. A row above the scroll value becomes the top.
        /// A row near the bottom moves up to about two rows above the bottom edge. Negative places
        /// are ignored. Example: a 20 px header and 17 px rows put place 3 at startY 20 + 51 = 71.
        /// With a 200 px display height the lower limit is value + 146, so at value 0 nothing
        /// scrolls.
        /// </summary>
        private void ScrollToItem(int selected)
        {
            if (selected < 0)
            {
                return;
            }

            int startY = m_Header.Height;
            int fontHeight = Font.Height;
            int i;
            for (i = 0; fontHeight > m_Header.Columns[StateColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[StateColumn].Width;
            }
            for (; fontHeight > m_Header.Columns[IndexColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[IndexColumn].Width;
            }
            for (; fontHeight > m_Header.Columns[SourceColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[SourceColumn].Width;
            }
            for (; fontHeight > m_Header.Columns[DescriptionColumn].Width - ColumnOffsetX * 2; ++i)
            {
                fontHeight -= m_Header.Columns[DescriptionColumn].Width;
            }
            fontHeight -= i * ColumnOffsetY * 2;
            for (i = 0; i < selected; ++i)
            {
                startY += fontHeight + ColumnOffsetY * 2;
            }
            if (startY < m_Scroll.Value)
                m_Scroll.Value = startY;
            else if (startY >= m_Scroll.Value + DisplayRectangle.Height - m_Header.Height - ColumnOffsetY * 4 - fontHeight * 2)
                m_Scroll.Value = startY - DisplayRectangle.Height + m_Header.Height + ColumnOffsetY * 4 + fontHeight * 2;
        }

        /// <summary>
        /// Releases the three icons and the string format made in the constructor. A disposed view
        /// has no handle, so Write skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                im_error.Dispose();
                im_warning.Dispose();
                im_information.Dispose();
                m_Format.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cuts the string to the given length and appends three dots, so the result can be three
        /// characters longer than the length. Shorter or equal strings come back unchanged.
        /// Example: ("abcdef", 3) gives "abc...".
        /// </summary>
        private static string TrimString(string s, int length)
        {
            return s.Length > length ? s.Substring(0, length) + "..." : s;
        }
    }
}
