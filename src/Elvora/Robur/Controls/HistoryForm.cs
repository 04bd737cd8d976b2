/*
 * Paints the transaction manager's history as rows, from a remembered starting transaction
 * downwards. It adds a labelled row for each checkpoint, a marker row before the transaction that
 * precedes the manager's last one, and a current-position footer. It subscribes to the manager's
 * order-change event. While painting, it moves that subscription when the application returns a
 * different manager. A right click opens the history context menu. The click handler steps through
 * rows exactly as painting does, so the two must change together.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elvora.ApplicationPlatform;
using Elvora.Cad.View;
using Elvora.FoundationClasses.Undo;
using Elvora.FoundationClasses.Persist;
using Env = Elvora.Robur.Environment.Environment;

namespace Elvora.Robur.Controls
{
    /// <summary>
    /// Shows the transaction history of the application's transaction manager; clicking a row
    /// undoes or redoes up to that transaction.
    /// </summary>
    class HistoryForm : UserControl
    {
        private const int ScrollWidth = 10;

        private static readonly Color HeaderBorder;
        private static readonly Color StartGradient;
        private static readonly Color EndGradient;
        private static readonly Color StartHightlitedGradient;
        private static readonly Color EndHightlitedGradient;
        /// <summary>
        /// m_LastFirstTransaction is the transaction painting starts from. m_LastCount and
        /// m_LastTransactionManager are what OnPaint compares against to spot a change.
        /// </summary>
        private int m_ScrollValue;
        private ITransactionManager m_LastTransactionManager;
        private ITransaction m_LastFirstTransaction;
        private int m_LastCount;
        /// <summary>
        /// While set, the next left mouse-up only clears it instead of acting on a row.
        /// </summary>
        private bool m_ScrollCaptured;
        private int m_ScrollClick;

        private System.ComponentModel.IContainer components = null;

        private IDocumentWindow ActiveWindow
        {
            get
            {
                return Env.App.ActiveDocument as IDocumentWindow;
            }
        }

        private CadView CadView
        {
            get
            {
                return ActiveWindow as CadView;
            }
        }

        private ITransactionManager TransactionManager
        {
            get
            {
                return Env.App.TransactionManager;
            }
        }

        /// <summary>
        /// Subscribes to the current manager, if any, and remembers it, so OnPaint can tell when
        /// the application switches managers.
        /// </summary>
        public HistoryForm()
        {
            InitializeComponent();
            if (TransactionManager != null)
            {
                TransactionManager.TransactionOrderModified += ScrollToView;
                TransactionManager.TransactionOrderModified += Invalidate;
            }
            m_LastTransactionManager = TransactionManager;
        }

        static HistoryForm()
        {
            HeaderBorder = Color.FromArgb(182, 182, 182);
            StartGradient = Color.FromArgb(250, 250, 250);
            EndGradient = Color.FromArgb(220, 220, 220);
            StartHightlitedGradient = Color.FromArgb(234, 234, 234);
            EndHightlitedGradient = Color.FromArgb(195, 195, 195);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
              uint palette = Env.GraphManager.Palette;
              Env.GraphManager.Draw(e.Graphics, Rectangle.FromLTRB(0, 0, Width, Height), 36, null);
              Rectangle client = ClientRectangle;
              client.Inflate(-3, -3);
              Rectangle traceRect = Env.GraphManager.Trace(36, ClientRectangle);

              Brush brush = Env.GraphManager.GetSolidBrush(palette, 60);
              Pen pen = Env.GraphManager.GetPen(palette, 25);
              uint headerColor = Env.GraphManager.GetColor(palette, 60);

              // A 21 px rounded header strip with a line under it; rows start at its bottom.
              e.Graphics.DrawRounded(client.Left, client.Top, client.Width, 21, 4, pen,
                      Color.FromArgb((int)headerColor));
              e.Graphics.DrawLine(pen, client.Left, client.Top + 21, client.Right, client.Top + 21);

              // The starting transaction is recomputed only when the manager, its first
              // transaction or its count changes, which keeps the scroll position during ordinary
              // repaints. A new manager (a project closed or opened) is listened to from then on.
              if (TransactionManager != null &&
                  (TransactionManager.FirstTransaction != m_LastFirstTransaction ||
                   TransactionManager.Count != m_LastCount ||
                   TransactionManager != m_LastTransactionManager))
              {
                  if (TransactionManager != m_LastTransactionManager)
                  {
                      if (m_LastTransactionManager != null)
                      {
                          m_LastTransactionManager.TransactionOrderModified -= ScrollToView;
                          m_LastTransactionManager.TransactionOrderModified -= Invalidate;
                      }
                      TransactionManager.TransactionOrderModified += ScrollToView;
                      TransactionManager.TransactionOrderModified += Invalidate;
                  }
                  m_LastTransactionManager = TransactionManager;
                  m_LastFirstTransaction = TransactionManager.FirstTransaction;
                  m_LastCount = TransactionManager.Count;
                  ScrollToView();
              }
              else if (TransactionManager == null)
                  m_LastFirstTransaction = null;

              // Rows are the font height plus 10 px. client.Height tracks the bottom of the last
              // row drawn, measured from client.Top.
              int textOffset = 25;
              int fontHeight = Font.Height +10;
              client.Height = 21;
              for (ITransaction t = m_LastFirstTransaction; t != null; t = t.NextTransaction)
              {
                  // A checkpoint gets its own labelled row above the transaction's row.
                  if (t.IsCheckPoint)
                  {
                      e.Graphics.DrawLine(pen, client.Left, client.Top + client.Height, client.Right, client.Top + client.Height);
                      e.Graphics.DrawString("----- Контрольная точка -----", Font, Env.GraphManager.GetSolidBrush(palette, 29),
                                  new Rectangle(client.Left + client.Height, client.Top + client.Height, client.Width - client.Height, fontHeight));
                      client.Height += fontHeight;
                  }

                  e.Graphics.DrawLine(pen, client.Left, client.Top + client.Height, client.Right, client.Top + client.Height);

                  // When the next transaction is the manager's last, a marker row is drawn above
                  // this transaction's own row.
                  if (t.NextTransaction == TransactionManager.LastTransaction)
                  {
                      e.Graphics.DrawString("---- Конец откаченного участка ---- ", Font, Env.GraphManager.GetSolidBrush(palette, 29),
                                  new Rectangle(client.Left + textOffset, client.Top + client.Height, client.Width - textOffset, fontHeight));

                      client.Height += fontHeight;

                      e.Graphics.DrawLine(pen, client.Left, client.Top + client.Height, client.Right, client.Top + client.Height);

                  }

                  // Joins the objects' name and the action description, each with its label,
                  // leaving out an empty part. A transaction with neither gets a blank row.
                  String text = t.IdObject.Name;
                  if (text.Length > 0)
                      text = "Объекты: " + text;
                  if (t.Description.Length > 0)
                  {
                      if (text.Length > 0)
                          text += ", Действие: " + t.Description;
                      else
                          text += "Действие: " + t.Description;
                  }

                  e.Graphics.DrawString(text, Font, Env.GraphManager.GetSolidBrush(palette, 29),
                              new Rectangle(client.Left + textOffset, client.Top + client.Height, client.Width - textOffset, fontHeight));
                  client.Height += fontHeight;
                  // Stops after a row that ends more than 3 px past Bottom, which is the control's
                  // bottom edge in its parent's coordinates.
                  if (client.Top + client.Height - 3 > Bottom)
                  {
                      break;
                  }
              }

              // The footer is drawn only when the control is taller than three rows plus 15 px.
              // Example: a 13 px font gives 23 px rows, so Height must be above 84.
              if (Height > fontHeight * 3 + 15)
              {
                  e.Graphics.DrawLine(pen, client.Left, client.Top + client.Height, client.Right, client.Top + client.Height);
                  client.Height += 20;
                  e.Graphics.FillRectangle(brush, client.Left, client.Top + client.Height - 20, client.Width, 20);
                  e.Graphics.DrawString("Текущая позиция", Font, Env.GraphManager.GetSolidBrush(palette, 29),
                              new Rectangle(client.Left + 12 , client.Top + client.Height - 17, client.Width, client.Height));
              }
          
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (TransactionManager == null)
                return;
            if (m_ScrollCaptured)
            {
                if (e.Button == MouseButtons.Left)
                {
                    m_ScrollCaptured = false;
                }
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                Env.App.Menus["History"].ContextMenu.Show(this, new Point(e.X, e.Y));
                return;
            }

            // Insetting by 30 px sideways and 3 px down, then setting Height to 21, puts
            // client.Bottom at 24: the bottom of the header strip.
            int textOffset = 25;
            Rectangle client = ClientRectangle;
            Rectangle traceRect = Env.GraphManager.Trace(36, ClientRectangle);
            int fontHeight = Font.Height + 10;
            client.Inflate(-textOffset-5, -3);
            client.Height = 21;
            // Row stepping must match OnPaint: a checkpoint row and the marker row come before
            // the transaction's own row.
            for (ITransaction t = m_LastFirstTransaction; t != null; t = t.NextTransaction)
            {
                if (t.IsCheckPoint)
                    client.Height += fontHeight;
                if (t.NextTransaction == TransactionManager.LastTransaction)
                    client.Height += fontHeight;
                // The click must fall in the fontHeight band just below client.Bottom, which after
                // the separator rows is t's own row. Example: with 23 px rows and no separators,
                // the first transaction takes Y 25 to 47.
                if (e.Y > client.Bottom && e.Y <= client.Bottom + fontHeight)
                {
                    // Undoes when the last transaction in effect comes after t, else redoes, until
                    // t is the last one in effect.
                    bool undo = false;
                    for (ITransaction n = t.NextTransaction; n != null; n = n.NextTransaction)
                        undo |= n == TransactionManager.LastTransaction;
                    // Each Undo or Redo is expected to move the last transaction one step toward
                    // t; the loop ends only when it reaches t.
                    while (TransactionManager.LastTransaction != t)
                    {
                        if (undo)
                            TransactionManager.Undo();
                        else
                            TransactionManager.Redo();
                    }
                    break;
                }
                client.Height += fontHeight;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (TransactionManager == null)
                return;
            // Leaving the control clears the capture flag, so a later mouse-up acts on a row
            // again.
            m_ScrollCaptured = false;
        }

        /// <summary>
        /// Runs on every order change. If the remembered starting transaction is no longer in the
        /// manager, painting restarts from the manager's first transaction.
        /// </summary>
        private void ScrollToView()
        {
            if (TransactionManager == null)
                return;
            if (!TransactionManager.Contains(m_LastFirstTransaction))
            {
                m_LastFirstTransaction = TransactionManager.FirstTransaction;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes from the manager the application returns at this point, before
            // releasing components.
            if (TransactionManager != null)
            {
                TransactionManager.TransactionOrderModified -= ScrollToView;
                TransactionManager.TransactionOrderModified -= Invalidate;
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            // 
            // HistoryForm
            // 
            this.Name = "HistoryForm";
            this.BackColor = System.Drawing.Color.White;
        }
    }
}
