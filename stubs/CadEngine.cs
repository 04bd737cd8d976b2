// Stand-in for the CAD engine and drawing database (Elvora.Cad.*, Elvora.Dwg.*), which are outside
// code and not rebuilt. A drawing holds layers and simple entities (points, lines, text) with
// coordinates and is read from a small text file, one item a line:
//   LAYER <name> [hidden]
//   POINT <layer> <x> <y>
//   LINE <layer> <x1> <y1> <x2> <y2>
//   TEXT <layer> <x> <y> <text...>
// Lines that are empty or start with '#' are skipped. CadView is a control that draws the entities
// as lines, holds its rotation and view settings and a selection set. Each change of an entity goes
// into the drawing's undo transactions. Drawing colours (CadColor) are red, green and blue parts,
// picked in a CadColorComboBox; the layer standards table (Elvora.Dwg.Smt) is a fixed short list.
// All views draw with one set of view settings (grips of the selection, selection frame and fill,
// multisampling) and one render driver: GDI+ smooths, GDI not. A view also draws, hit-tests and
// selects through its layers (CadViewLayer), which draw with a CadPen in drawing coordinates and
// give the grips of their selection by kind.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elvora.Cad.Foundation;
using Elvora.Cad.Layer;
using Elvora.Cad.View;
using Elvora.Dwg;
using Elvora.FoundationClasses.Persist;
using Elvora.FoundationClasses.Undo;

namespace Elvora.Dwg
{
    public class DwgException : Exception
    {
        public DwgException(string message) : base(message)
        {
        }
    }

    public static class Helper
    {
        /// <summary>Reports an engine error to the user in a message box.</summary>
        public static void ShowError(Exception error, IWin32Window owner)
        {
            MessageBox.Show(owner, error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>The drawing database: layers and entities read from a drawing file.</summary>
    public class Drawing : IDataLink
    {
        private readonly List<DrawingLayer> layers = new List<DrawingLayer>();
        private readonly List<Entity> entities = new List<Entity>();

        public Drawing(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>The full path of the file the drawing was read from; null for a new one.</summary>
        public string FileName { get; private set; }

        /// <summary>The password the drawing is protected with; null for none.</summary>
        public string Password { get; set; }

        public IList<DrawingLayer> Layers
        {
            get { return layers; }
        }

        public IList<Entity> Entities
        {
            get { return entities; }
        }

        /// <summary>Where each change of an entity is recorded; none records nothing.</summary>
        public TransactionManager UndoManager { get; set; }

        /// <summary>Opened read-only: its project refuses the changes of its entities.</summary>
        public bool ReadOnly { get; set; }

        public event EventHandler Changed;

        public static Drawing Open(string path)
        {
            Drawing drawing = new Drawing(System.IO.Path.GetFileName(path)) { FileName = System.IO.Path.GetFullPath(path) };
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    drawing.Read(parts, line);
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
                {
                    throw new DwgException(string.Format("{0}, line {1}: {2}", drawing.Name, i + 1, line));
                }
            }

            return drawing;
        }

        private void Read(string[] parts, string line)
        {
            switch (parts[0].ToUpperInvariant())
            {
                case "LAYER":
                    layers.Add(new DrawingLayer(this, parts[1], parts.Length > 2 && parts[2] == "hidden"));
                    break;
                case "POINT":
                    Add(new DwgPoint(Number(parts[2]), Number(parts[3])), parts[1]);
                    break;
                case "LINE":
                    Add(new DwgLine(Number(parts[2]), Number(parts[3]), Number(parts[4]), Number(parts[5])), parts[1]);
                    break;
                case "TEXT":
                    string text = string.Join(" ", parts, 4, parts.Length - 4);
                    Add(new DwgText(Number(parts[2]), Number(parts[3]), text), parts[1]);
                    break;
                default:
                    throw new FormatException(line);
            }
        }

        private static double Number(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        private void Add(Entity entity, string layer)
        {
            if (GetLayer(layer) == null)
                layers.Add(new DrawingLayer(this, layer, false));
            entity.Drawing = this;
            entity.Layer = layer;
            entity.Name = entity.GetType().Name.Substring(3) + " " + (entities.Count + 1);
            entities.Add(entity);
        }

        public DrawingLayer GetLayer(string name)
        {
            return layers.FirstOrDefault(l => l.Name == name);
        }

        /// <summary>Applies a change and records it as one undo transaction.</summary>
        internal void Change(IDataLink item, string description, Action undo, Action redo)
        {
            redo();
            if (UndoManager != null)
                UndoManager.Add(description, item, delegate { undo(); OnChanged(); }, delegate { redo(); OnChanged(); });
            OnChanged();
        }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    public class DrawingLayer : ILayer
    {
        private readonly Drawing drawing;
        private VisibilityMode visibility;

        public DrawingLayer(Drawing drawing, string name, bool hidden)
        {
            this.drawing = drawing;
            Name = name;
            visibility = hidden ? VisibilityMode.Hidden : VisibilityMode.Visible;
            Category = new LayerCategory(true);
            LayerContentDescriptor = new LayerContentDescriptor(false);
        }

        public string Name { get; private set; }

        public LayerCategory Category { get; private set; }

        public LayerContentDescriptor LayerContentDescriptor { get; private set; }

        public VisibilityMode Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                drawing.OnChanged();
            }
        }
    }

    /// <summary>An entity of the drawing; its properties are what the object inspector shows.</summary>
    public abstract class Entity : ISelectable, IDataLink, Elvora.ComponentModel.Drawings.Interface.IEntity, HProp
    {
        /// <summary>Every entity can give its properties to others.</summary>
        [Browsable(false)]
        public Elvora.ComponentModel.ComponentType ComponentType
        {
            get { return new Elvora.ComponentModel.ComponentType(Elvora.ComponentModel.ComponentType.EseType.PropSource); }
        }

        [Browsable(false)]
        public Drawing Drawing { get; internal set; }

        [ReadOnly(true)]
        public string Name { get; internal set; }

        [ReadOnly(true)]
        public string Layer { get; internal set; }

        /// <summary>The document the entity was last selected in.</summary>
        [Browsable(false)]
        public IDataLink SelectedIn { get; private set; }

        public void OnSelection(IDataLink document)
        {
            SelectedIn = document;
        }

        protected void Set(string property, double old, double value, Action<double> store)
        {
            Drawing.Change(this, property + " = " + value.ToString(CultureInfo.InvariantCulture), () => store(old), () => store(value));
        }

        /// <summary>Draws the entity in view coordinates.</summary>
        internal abstract void Draw(Graphics g, CadView view, Pen pen);

        /// <summary>Distance in pixels from a point of the view.</summary>
        internal abstract double Distance(CadView view, PointF p);

        internal abstract IEnumerable<PointF> Points { get; }

        protected static double Distance(PointF p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
            double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
            double x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y);
        }
    }

    /// <summary>A point, drawn as a small cross.</summary>
    public class DwgPoint : Entity
    {
        private double x, y;

        public DwgPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double X
        {
            get { return x; }
            set { Set("X", x, value, v => x = v); }
        }

        public double Y
        {
            get { return y; }
            set { Set("Y", y, value, v => y = v); }
        }

        internal override IEnumerable<PointF> Points
        {
            get { yield return new PointF((float)x, (float)y); }
        }

        internal override void Draw(Graphics g, CadView view, Pen pen)
        {
            PointF p = view.ToScreen(x, y);
            g.DrawLine(pen, p.X - 4, p.Y, p.X + 4, p.Y);
            g.DrawLine(pen, p.X, p.Y - 4, p.X, p.Y + 4);
        }

        internal override double Distance(CadView view, PointF p)
        {
            PointF a = view.ToScreen(x, y);
            return Distance(p, a, a);
        }
    }

    /// <summary>A straight line between two points.</summary>
    public class DwgLine : Entity
    {
        private double x1, y1, x2, y2;

        public DwgLine(double x1, double y1, double x2, double y2)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
        }

        public double StartX
        {
            get { return x1; }
            set { Set("StartX", x1, value, v => x1 = v); }
        }

        public double StartY
        {
            get { return y1; }
            set { Set("StartY", y1, value, v => y1 = v); }
        }

        public double EndX
        {
            get { return x2; }
            set { Set("EndX", x2, value, v => x2 = v); }
        }

        public double EndY
        {
            get { return y2; }
            set { Set("EndY", y2, value, v => y2 = v); }
        }

        internal override IEnumerable<PointF> Points
        {
            get
            {
                yield return new PointF((float)x1, (float)y1);
                yield return new PointF((float)x2, (float)y2);
            }
        }

        internal override void Draw(Graphics g, CadView view, Pen pen)
        {
            g.DrawLine(pen, view.ToScreen(x1, y1), view.ToScreen(x2, y2));
        }

        internal override double Distance(CadView view, PointF p)
        {
            return Distance(p, view.ToScreen(x1, y1), view.ToScreen(x2, y2));
        }
    }

    /// <summary>A text placed at its point.</summary>
    public class DwgText : DwgPoint
    {
        private string text;

        public DwgText(double x, double y, string text) : base(x, y)
        {
            this.text = text;
        }

        public string Text
        {
            get { return text; }
            set
            {
                string old = text;
                Drawing.Change(this, "Text = " + value, () => text = old, () => text = value);
            }
        }

        internal override void Draw(Graphics g, CadView view, Pen pen)
        {
            PointF p = view.ToScreen(X, Y);
            GraphicsState state = g.Save();
            g.TranslateTransform(p.X, p.Y);
            g.RotateTransform((float)(-view.Rotation * 180 / Math.PI));
            using (Brush brush = new SolidBrush(pen.Color))
                g.DrawString(text, view.Font, brush, 0, -view.Font.Height);
            g.Restore(state);
        }

        internal override double Distance(CadView view, PointF p)
        {
            PointF a = view.ToScreen(X, Y);
            return Distance(p, a, new PointF(a.X + 6 * text.Length, a.Y));
        }
    }
}

namespace Elvora.Cad.Layer
{
    public enum VisibilityMode
    {
        Visible,
        Hidden,
        Transparent
    }

    public interface ILayer
    {
        string Name { get; }

        LayerCategory Category { get; }

        LayerContentDescriptor LayerContentDescriptor { get; }

        VisibilityMode Visibility { get; set; }
    }

    public class LayerCategory
    {
        public LayerCategory(bool isProjectCategory)
        {
            IsProjectCategory = isProjectCategory;
        }

        public bool IsProjectCategory { get; private set; }
    }

    public class LayerContentDescriptor
    {
        public LayerContentDescriptor(bool isIDUObjects)
        {
            IsIDUObjects = isIDUObjects;
        }

        public bool IsIDUObjects { get; private set; }
    }
}

namespace Elvora.Cad.Foundation
{
    /// <summary>An object that is told when it is selected in a document.</summary>
    public interface ISelectable
    {
        void OnSelection(IDataLink document);
    }
}

namespace Elvora.Cad.View
{
    public interface ICadView
    {
        Drawing Document { get; }
    }

    /// <summary>A window that shows a drawing's view.</summary>
    public interface ICadViewForm
    {
        CadView CadView { get; }
    }

    /// <summary>The compass mark the view draws in its corner while enabled.</summary>
    public class VisualOrientation
    {
        private readonly Control view;
        private bool enabled;

        public VisualOrientation(Control view)
        {
            this.view = view;
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                view.Invalidate();
            }
        }
    }

    /// <summary>
    /// Draws a drawing's entities on visible layers, turned by Rotation about the drawing's
    /// centre and scaled to fit; a click selects the nearest entity (Ctrl adds to the selection),
    /// a drag on empty ground draws a selection frame (to the right: what it contains, to the left:
    /// what it touches). The selection shows its grips; a clicked grip is the selected one. All
    /// views draw with the same view settings and render driver.
    /// </summary>
    public class CadView : Control, ICadView
    {
        private static readonly List<CadView> views = new List<CadView>();
        private static CadViewSettings viewSettings = new CadViewSettings();
        private static ProgramDriver driver = ProgramDriver.Drivers[0];
        private readonly Drawing drawing;
        private readonly List<Entity> selection = new List<Entity>();
        private double rotation;
        private PointF centre;
        private float scale;
        private Point? frameStart;
        private Point frameEnd;
        private PointF? hoverGrip, selectedGrip;

        public CadView(Drawing drawing)
        {
            views.Add(this);
            this.drawing = drawing;
            VisualOrientation = new VisualOrientation(this);
            Layers = new CadViewLayerCollection(this);
            Window = new CadViewWindow();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.FromArgb(33, 40, 48);
            ForeColor = Color.White;
            drawing.Changed += delegate { Invalidate(); };
        }

        public Drawing Document
        {
            get { return drawing; }
        }

        /// <summary>The turn of the view in radians, counter-clockwise.</summary>
        public double Rotation
        {
            get { return rotation; }
            set
            {
                rotation = value;
                Invalidate();
            }
        }

        public VisualOrientation VisualOrientation { get; private set; }

        /// <summary>The points given to the view's pointer, in drawing coordinates, for the next command.</summary>
        public List<Vector3D> Pointer { get; } = new List<Vector3D>();

        public IList<Entity> Selection
        {
            get { return selection.AsReadOnly(); }
        }

        public event EventHandler SelectionChanged;

        /// <summary>The render driver of every view; a driver without multisampling draws unsmoothed.</summary>
        public static string DriverName
        {
            get { return driver.Name; }
            set
            {
                ProgramDriver next = ProgramDriver.Drivers.FirstOrDefault(d => d.Name == value);
                if (next == null)
                    throw new DwgException("There is no render driver " + value + ".");
                driver = next;
                views.ForEach(v => v.Restart());
            }
        }

        public static bool IsMultisamplingAvailable
        {
            get { return driver.Multisampling; }
        }

        /// <summary>No driver is ever locked in this stand-in.</summary>
        public static bool IsDriverLocked
        {
            get { return false; }
        }

        /// <summary>A copy of the settings the views draw with.</summary>
        public static CadViewSettings GetViewSettings()
        {
            return Copy(viewSettings);
        }

        /// <summary>Every view draws again with a copy of the settings; multisampling the driver lacks is refused.</summary>
        public static void SetViewSettings(CadViewSettings settings)
        {
            if (settings.Multisampling && !IsMultisamplingAvailable)
                throw new DwgException("The render driver " + driver.Name + " has no multisampling.");
            viewSettings = Copy(settings);
            views.ForEach(v => v.Restart());
        }

        private static CadViewSettings Copy(CadViewSettings settings)
        {
            CadViewSettings copy = new CadViewSettings();
            foreach (System.Reflection.PropertyInfo property in typeof(CadViewSettings).GetProperties())
                property.SetValue(copy, property.GetValue(settings, null), null);
            return copy;
        }

        /// <summary>Starts drawing again with the current settings.</summary>
        public void Restart()
        {
            Invalidate();
        }

        public void Select(IEnumerable<Entity> entities)
        {
            selection.Clear();
            selection.AddRange(entities);
            hoverGrip = selectedGrip = null;
            Invalidate();
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        public PointF ToScreen(double x, double y)
        {
            double dx = x - centre.X, dy = y - centre.Y;
            double cos = Math.Cos(rotation), sin = Math.Sin(rotation);
            return new PointF((float)(Width / 2.0 + scale * (dx * cos - dy * sin)), (float)(Height / 2.0 - scale * (dx * sin + dy * cos)));
        }

        /// <summary>The layers the view draws over the drawing, hit-tests and selects through.</summary>
        public CadViewLayerCollection Layers { get; private set; }

        public CadViewWindow Window { get; private set; }

        /// <summary>The drawing's point under a point of the view.</summary>
        public Vector3D ToDrawing(PointF p)
        {
            double u = (p.X - Width / 2.0) / scale, v = (Height / 2.0 - p.Y) / scale;
            double cos = Math.Cos(rotation), sin = Math.Sin(rotation);
            return new Vector3D(centre.X + u * cos + v * sin, centre.Y - u * sin + v * cos, 0);
        }

        /// <summary>The corners of the limits of the visible layers.</summary>
        private IEnumerable<PointF> LayerLimits
        {
            get
            {
                foreach (CadViewLayer layer in Layers.Where(l => l.Visible))
                {
                    BoundingBox2D box;
                    if (layer.GetLimits(out box))
                    {
                        yield return new PointF((float)box.MinX, (float)box.MinY);
                        yield return new PointF((float)box.MaxX, (float)box.MaxY);
                    }
                }
            }
        }

        /// <summary>The grips of each kind the view edits, of the current layer's selection.</summary>
        private IEnumerable<PointF> LayerGrips
        {
            get
            {
                CadViewLayer layer = Window.CurrentLayer;
                if (layer == null || !layer.Visible || layer.SelectionSet.Count == 0)
                    return Enumerable.Empty<PointF>();
                return CadViewLayer.GripKinds.SelectMany(kind => layer.SelectionSet.GetObjectGrips(kind) ?? Enumerable.Empty<IGrip>())
                    .Select(grip => new PointF((float)grip.Location.X, (float)grip.Location.Y));
            }
        }

        /// <summary>Each visible layer draws its objects, then its selected ones highlighted.</summary>
        private void PaintLayers(Graphics g)
        {
            foreach (CadViewLayer layer in Layers.Where(l => l.Visible))
            {
                layer.Paint(new CadPen(g, this, ForeColor));
                foreach (object item in layer.SelectionSet)
                    layer.HilightObject(new CadPen(g, this, Color.DeepSkyBlue), item);
            }
        }

        /// <summary>
        /// Clears the layers' selections; with pick, selects the enabled layer object nearest the
        /// point, within six pixels, and makes its layer the current one.
        /// </summary>
        private bool PickLayerObject(Point location, bool pick)
        {
            foreach (CadViewLayer layer in Layers)
                layer.SelectionSet.Clear();
            Window.CurrentLayer = null;
            Vector3D point = ToDrawing(location);
            var nearest = Layers.Where(l => pick && l.Visible)
                .SelectMany(l => l.SelectionSet.GetObjectsAtPoint(point, l.SelectionSet.IsEnable, 1).Select(hit => new { Layer = l, Hit = hit }))
                .Where(h => h.Hit.Key * scale <= 6).OrderBy(h => h.Hit.Key).FirstOrDefault();
            if (nearest == null)
                return false;
            Window.CurrentLayer = nearest.Layer;
            nearest.Layer.SelectionSet.Select(nearest.Hit.Value, true);
            Invalidate();
            return true;
        }

        private IEnumerable<Entity> Visible
        {
            get
            {
                return drawing.Entities.Where(e =>
                {
                    DrawingLayer layer = drawing.GetLayer(e.Layer);
                    return layer == null || layer.Visibility != VisibilityMode.Hidden;
                });
            }
        }

        /// <summary>The points of the selected entities, where their grips are.</summary>
        private IEnumerable<PointF> Grips
        {
            get { return selection.SelectMany(e => e.Points).Concat(LayerGrips).Distinct(); }
        }

        private PointF? GripAt(Point location)
        {
            int half = 2 * viewSettings.GripSize + 1;
            return Grips.Cast<PointF?>().FirstOrDefault(p =>
            {
                PointF s = ToScreen(p.Value.X, p.Value.Y);
                return Math.Abs(s.X - location.X) <= half && Math.Abs(s.Y - location.Y) <= half;
            });
        }

        private Rectangle Frame
        {
            get { return Rectangle.FromLTRB(Math.Min(frameStart.Value.X, frameEnd.X), Math.Min(frameStart.Value.Y, frameEnd.Y), Math.Max(frameStart.Value.X, frameEnd.X), Math.Max(frameStart.Value.Y, frameEnd.Y)); }
        }

        private void Fit()
        {
            List<PointF> points = drawing.Entities.SelectMany(e => e.Points).Concat(LayerLimits).ToList();
            if (points.Count == 0)
            {
                scale = 1;
                return;
            }

            float minX = points.Min(p => p.X), maxX = points.Max(p => p.X), minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);
            centre = new PointF((minX + maxX) / 2, (minY + maxY) / 2);
            double radius = Math.Max(1e-6, points.Max(p => Math.Sqrt((p.X - centre.X) * (p.X - centre.X) + (p.Y - centre.Y) * (p.Y - centre.Y))));
            scale = (float)(Math.Max(10, Math.Min(Width, Height) / 2 - 20) / radius);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Fit();
            e.Graphics.SmoothingMode = viewSettings.Multisampling && IsMultisamplingAvailable ? SmoothingMode.AntiAlias : SmoothingMode.None;
            using (Pen pen = new Pen(ForeColor))
            using (Pen selected = new Pen(Color.DeepSkyBlue, 2))
            {
                foreach (Entity entity in Visible)
                    entity.Draw(e.Graphics, this, selection.Contains(entity) ? selected : pen);
            }

            PaintLayers(e.Graphics);

            using (GripDrawing grips = new GripDrawing(viewSettings))
            {
                foreach (PointF p in Grips)
                    grips.DrawGrip(new CadGripsPoint { Location = Point.Round(ToScreen(p.X, p.Y)), Highlighted = p == hoverGrip, Selected = p == selectedGrip }, e.Graphics);
            }

            if (frameStart != null && viewSettings.ShowFrame)
            {
                bool contains = frameEnd.X >= frameStart.Value.X;
                Color color = (contains ? viewSettings.FrameContainsBackColor : viewSettings.FrameIntersectBackColor).ToColor();
                if (viewSettings.FillFrame)
                    using (Brush fill = new SolidBrush(Color.FromArgb(255 - viewSettings.FillTransparency, color)))
                        e.Graphics.FillRectangle(fill, Frame);
                using (Pen border = new Pen(color) { DashStyle = contains ? DashStyle.Solid : DashStyle.Dash })
                    e.Graphics.DrawRectangle(border, Frame);
            }

            if (VisualOrientation.Enabled)
            {
                PointF c = new PointF(Width - 30, 30);
                PointF n = new PointF(c.X - 20 * (float)Math.Sin(rotation), c.Y - 20 * (float)Math.Cos(rotation));
                using (Pen arrow = new Pen(Color.OrangeRed, 2) { EndCap = LineCap.ArrowAnchor })
                    e.Graphics.DrawLine(arrow, c, n);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left)
                return;
            Fit();
            selectedGrip = GripAt(e.Location);
            if (selectedGrip != null)
            {
                Invalidate();
                return;
            }

            Entity hit = Visible.OrderBy(x => x.Distance(this, e.Location)).FirstOrDefault(x => x.Distance(this, e.Location) <= 6);
            List<Entity> entities = (ModifierKeys & Keys.Control) != 0 ? new List<Entity>(selection) : new List<Entity>();
            if (hit != null && !entities.Remove(hit))
                entities.Add(hit);
            Select(entities);
            if (!PickLayerObject(e.Location, hit == null) && hit == null)
                frameStart = frameEnd = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            PointF? grip = frameStart == null ? GripAt(e.Location) : null;
            if (frameStart != null || grip != hoverGrip)
            {
                frameEnd = e.Location;
                hoverGrip = grip;
                Invalidate();
            }
        }

        /// <summary>A frame dragged to the right selects what it contains, to the left what it touches.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (frameStart == null)
                return;
            frameEnd = e.Location;
            Rectangle frame = Frame;
            Func<PointF, bool> inside = p => frame.Contains(Point.Round(ToScreen(p.X, p.Y)));
            bool contains = frameEnd.X >= frameStart.Value.X;
            frameStart = null;
            if (frame.Width > 2 || frame.Height > 2)
                Select(Visible.Where(x => contains ? x.Points.All(inside) : x.Points.Any(inside)).ToList());
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            views.Remove(this);
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// What every CadView draws with: multisampling (smoothing), the grips of the selection and
    /// the selection frame, its fill and colours.
    /// </summary>
    public class CadViewSettings
    {
        public CadViewSettings()
        {
            Multisampling = true;
            GripSize = 2;
            GripColor = new CadColor(0, 0, 255);
            SelectedGripColor = new CadColor(255, 0, 0);
            HighlightedGripColor = new CadColor(255, 0, 255);
            GripBorderColor = new CadColor(255, 255, 255);
            DynamicFrame = true;
            ShowFrame = true;
            FillFrame = true;
            FillTransparency = 180;
            FrameContainsBackColor = new CadColor(0, 0, 255);
            FrameIntersectBackColor = new CadColor(0, 255, 0);
        }

        public bool Multisampling { get; set; }

        /// <summary>1 to 4; a grip is a square of 4 x GripSize + 3 pixels.</summary>
        public int GripSize { get; set; }

        public CadColor GripColor { get; set; }

        public CadColor SelectedGripColor { get; set; }

        /// <summary>The colour of the grip under the mouse.</summary>
        public CadColor HighlightedGripColor { get; set; }

        public CadColor GripBorderColor { get; set; }

        public bool LayerPickMode { get; set; }

        public bool DynamicFrame { get; set; }

        public bool ShowFrame { get; set; }

        public bool FillFrame { get; set; }

        /// <summary>0 (opaque) to 255 (clear): how much of the drawing shows through the frame's fill.</summary>
        public int FillTransparency { get; set; }

        /// <summary>The fill of a frame dragged to the right, which selects what it contains.</summary>
        public CadColor FrameContainsBackColor { get; set; }

        /// <summary>The fill of a frame dragged to the left, which selects what it touches.</summary>
        public CadColor FrameIntersectBackColor { get; set; }
    }

    /// <summary>A render driver of the views: GDI+ smooths (multisampling), GDI does not.</summary>
    public class ProgramDriver
    {
        public static readonly IList<ProgramDriver> Drivers = new[] { new ProgramDriver("GDI+", true), new ProgramDriver("GDI", false) };

        private ProgramDriver(string name, bool multisampling)
        {
            Name = name;
            Multisampling = multisampling;
        }

        public string Name { get; private set; }

        public bool Multisampling { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>A grip to draw: where, and whether it is under the mouse or the selected one.</summary>
    public class CadGripsPoint
    {
        public Point Location { get; set; }

        public bool Highlighted { get; set; }

        public bool Selected { get; set; }
    }

    /// <summary>Draws grips as squares of the settings' size and colours, with their border colour.</summary>
    public class GripDrawing : IDisposable
    {
        private readonly CadViewSettings settings;
        private readonly Pen border;

        public GripDrawing(CadViewSettings settings)
        {
            this.settings = settings;
            border = new Pen(settings.GripBorderColor.ToColor());
        }

        public void DrawGrip(CadGripsPoint grip, Graphics g)
        {
            int half = 2 * settings.GripSize + 1;
            Rectangle box = new Rectangle(grip.Location.X - half, grip.Location.Y - half, 2 * half, 2 * half);
            CadColor color = grip.Selected ? settings.SelectedGripColor : grip.Highlighted ? settings.HighlightedGripColor : settings.GripColor;
            using (Brush brush = new SolidBrush(color.ToColor()))
                g.FillRectangle(brush, box);
            g.DrawRectangle(border, box);
        }

        public void Dispose()
        {
            border.Dispose();
        }
    }

    /// <summary>What a right click does: act as Enter, open the context menu, or open it where there is one.</summary>
    public enum ContextMenuBehavior
    {
        Entered,
        ContextMenu,
        ContextMenuIfSupported
    }

    /// <summary>How a layer is picked for selection.</summary>
    public enum LayerSelectMode
    {
        Context
    }

    /// <summary>The layers of a drawing as property categories, each with its index.</summary>
    public class CategoryProperties
    {
        private readonly List<KeyValuePair<string, int>> categories = new List<KeyValuePair<string, int>>();

        public void InitializeCategories(Drawing document)
        {
            categories.Clear();
            for (int i = 0; i < document.Layers.Count; i++)
                categories.Add(new KeyValuePair<string, int>(document.Layers[i].Name, i));
        }

        public ICollection<KeyValuePair<string, int>> GetPairCategoryInIndexCategory()
        {
            return categories;
        }
    }
}

namespace Elvora.Cad.Foundation
{
    /// <summary>A drawing colour given by its red, green and blue parts; equal parts, equal colours.</summary>
    public class CadColor
    {
        public CadColor(int red, int green, int blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public int Red { get; private set; }

        public int Green { get; private set; }

        public int Blue { get; private set; }

        public static implicit operator CadColor(Color color)
        {
            return new CadColor(color.R, color.G, color.B);
        }

        public Color ToColor()
        {
            return Color.FromArgb(Red, Green, Blue);
        }

        public override bool Equals(object obj)
        {
            CadColor other = obj as CadColor;
            return other != null && other.Red == Red && other.Green == Green && other.Blue == Blue;
        }

        public override int GetHashCode()
        {
            return (Red << 16) | (Green << 8) | Blue;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", Red, Green, Blue);
        }
    }
}

namespace Elvora.Cad.View
{
    /// <summary>
    /// A drop-down list of drawing colours, each drawn as a swatch; a colour not in the list is
    /// added when it is set. Identifier names the setting the colour belongs to.
    /// </summary>
    public class CadColorComboBox : ComboBox
    {
        public CadColorComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            foreach (Color color in new[] { Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.White, Color.Gray, Color.Black })
            {
                Items.Add((CadColor)color);
            }
        }

        public event EventHandler ColorChanged;

        public string Identifier { get; set; }

        public CadColor SelectedCadColor
        {
            get { return SelectedItem as CadColor; }
            set
            {
                if (value != null && !Items.Contains(value))
                {
                    Items.Add(value);
                }

                SelectedItem = value;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (ColorChanged != null)
            {
                ColorChanged(this, e);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                CadColor color = (CadColor)Items[e.Index];
                Rectangle swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, 20, e.Bounds.Height - 4);
                using (Brush brush = new SolidBrush(color.ToColor()))
                {
                    e.Graphics.FillRectangle(brush, swatch);
                }

                e.Graphics.DrawRectangle(Pens.Black, swatch);
                TextRenderer.DrawText(e.Graphics, color.ToString(), e.Font, new Point(swatch.Right + 4, e.Bounds.Y + 1), e.ForeColor);
            }

            e.DrawFocusRectangle();
        }
    }

    /// <summary>A 3D drawing canvas; a legend canvas only shows the legend of another one.</summary>
    public class Panel3d : Control
    {
        public bool LegendCanvas { get; set; }
    }
}

namespace Elvora.Dwg.Smt
{
    /// <summary>
    /// A row of the engine's layer standards table: what a layer holds and the field it belongs to.
    /// </summary>
    public class LayerStandard
    {
        private static readonly LayerStandard[] standards =
        {
            new LayerStandard("Axes", "Layout"),
            new LayerStandard("Walls", "Model"),
            new LayerStandard("Openings", "Model"),
            new LayerStandard("Dimensions", "Annotation"),
            new LayerStandard("Text", "Annotation"),
            new LayerStandard("Hatching", "Annotation"),
        };

        private LayerStandard(string description, string field)
        {
            DescriptionStandard = description;
            this.field = field;
        }

        /// <summary>The standards table.</summary>
        public static IList<LayerStandard> Standards
        {
            get { return standards; }
        }

        public string DescriptionStandard { get; private set; }

        public string field { get; private set; }
    }
}

namespace Elvora.Cad.Foundation
{
    /// <summary>A point or direction in the drawing's space.</summary>
    public struct Vector3D
    {
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X;
        public double Y;
        public double Z;
    }

    public struct Vector2D
    {
        public Vector2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X;
        public double Y;
    }

    public struct RectangleD
    {
        public RectangleD(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X;
        public double Y;
        public double Width;
        public double Height;
    }
}

namespace Elvora.Cad.View.Hints
{
    /// <summary>Whether a selection frame takes the objects inside it or those it crosses too.</summary>
    public enum FrameSelectType
    {
        Window,
        Crossing
    }
}

namespace Elvora.Cad.View
{
    /// <summary>A handle of an object that the view draws and the user drags.</summary>
    public interface IGrip
    {
        Vector3D Location { get; set; }
    }

    /// <summary>
    /// The objects a view or a layer of it can select, and which of them are selected. This one
    /// holds the objects it is given; a layer's own set overrides what it keeps differently.
    /// </summary>
    public class SelectionSet : System.Collections.IEnumerable
    {
        private readonly List<object> objects = new List<object>();
        private readonly List<object> selected = new List<object>();

        public SelectionSet()
        {
        }

        public SelectionSet(System.Collections.IEnumerable objects)
        {
            foreach (object item in objects)
            {
                this.objects.Add(item);
                selected.Add(item);
            }
        }

        public virtual int Count
        {
            get { return selected.Count; }
        }

        public virtual void Clear()
        {
            selected.Clear();
        }

        /// <summary>Takes the selected objects out of the set.</summary>
        public virtual void Erase()
        {
            objects.RemoveAll(selected.Contains);
            selected.Clear();
        }

        public virtual System.Collections.IEnumerator GetEnumerator()
        {
            return selected.GetEnumerator();
        }

        public virtual IEnumerable<KeyValuePair<double, object>> GetObjectsAtPoint(Vector3D point, Predicate<object> match, int count)
        {
            return Enumerable.Empty<KeyValuePair<double, object>>();
        }

        public virtual void GetObjectsByFrame(Hints.FrameSelectType type, RectangleD frame, Predicate<object> match, Action<object> action)
        {
        }

        public virtual void GetObjectsByPolygon(Hints.FrameSelectType type, List<Vector2D> points, Predicate<object> match, Action<object> action)
        {
        }

        public virtual System.Collections.IEnumerable GetSelectable()
        {
            return objects;
        }

        public virtual bool IsEnable(object item)
        {
            return true;
        }

        public virtual bool IsOwned(object item)
        {
            return objects.Contains(item);
        }

        public virtual bool IsSelected(object item)
        {
            return selected.Contains(item);
        }

        public virtual void Select(object item, bool select)
        {
            if (!select)
                selected.Remove(item);
            else if (IsOwned(item) && !selected.Contains(item))
                selected.Add(item);
        }

        public virtual IEnumerable<IGrip> GetObjectGrips(object item)
        {
            return Enumerable.Empty<IGrip>();
        }
    }
}

namespace Elvora.Cad.Foundation
{
    /// <summary>A box of the drawing's plane given by its lowest and highest corners.</summary>
    public struct BoundingBox2D
    {
        public BoundingBox2D(double minX, double minY, double maxX, double maxY)
        {
            MinX = minX;
            MinY = minY;
            MaxX = maxX;
            MaxY = maxY;
        }

        public double MinX;
        public double MinY;
        public double MaxX;
        public double MaxY;
    }
}

namespace Elvora.Cad.View
{
    /// <summary>
    /// A layer of a view over the drawing: it draws its own objects, gives their limits, and
    /// hit-tests, selects and gives grips through its selection set. Its objects take edits
    /// while it is enabled.
    /// </summary>
    public abstract class CadViewLayer
    {
        /// <summary>The kinds of grips a view asks a selection set for: points that move, directions that turn.</summary>
        public static readonly string[] GripKinds = { "POINT", "ALIGN DIRECTION" };

        protected CadViewLayer()
        {
            IsEnabled = true;
        }

        /// <summary>The view the layer was added to.</summary>
        public CadView View { get; internal set; }

        public bool IsEnabled { get; set; }

        public abstract Guid LayerGuid { get; }

        public abstract string Name { get; }

        public abstract SelectionSet SelectionSet { get; }

        public abstract bool Visible { get; set; }

        internal bool GetLimits(out BoundingBox2D limits)
        {
            return OnGetLimits(out limits);
        }

        internal void Paint(CadPen pen)
        {
            OnPaint(pen);
        }

        internal void HilightObject(CadPen pen, object item)
        {
            OnHilightObject(pen, item);
        }

        /// <summary>The box the layer's objects take; false when it has none.</summary>
        protected abstract bool OnGetLimits(out BoundingBox2D limits);

        protected abstract void OnGetSnapObjects(ObjectSnapEventArgs e);

        protected abstract void OnPaint(CadPen pen);

        protected abstract void OnHilightObject(CadPen pen, object item);

        protected abstract void OnDynamicDraw(CadPen pen, Vector3D location);

        protected abstract string OnGetAuxiliaryText(Vector3D location);
    }

    /// <summary>The layers of a view; a layer added or taken out is drawn or gone at once.</summary>
    public class CadViewLayerCollection : System.Collections.ObjectModel.Collection<CadViewLayer>
    {
        private readonly CadView view;

        public CadViewLayerCollection(CadView view)
        {
            this.view = view;
        }

        protected override void InsertItem(int index, CadViewLayer item)
        {
            item.View = view;
            base.InsertItem(index, item);
            view.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            view.Invalidate();
        }
    }

    /// <summary>The state of a view's window: the layer whose selection is edited.</summary>
    public class CadViewWindow
    {
        public CadViewLayer CurrentLayer { get; set; }
    }

    /// <summary>The points a layer offers to object snap.</summary>
    public class ObjectSnapEventArgs : EventArgs
    {
    }

    /// <summary>Draws in the drawing's coordinates on a view: lines, circles of a size in pixels and text.</summary>
    public class CadPen
    {
        private readonly Graphics graphics;
        private readonly CadView view;

        public CadPen(Graphics graphics, CadView view, Color color)
        {
            this.graphics = graphics;
            this.view = view;
            Color = color;
        }

        public Color Color { get; set; }

        public void DrawLine(Vector3D from, Vector3D to)
        {
            using (Pen pen = new Pen(Color))
                graphics.DrawLine(pen, view.ToScreen(from.X, from.Y), view.ToScreen(to.X, to.Y));
        }

        public void DrawCircle(Vector3D centre, float radius)
        {
            PointF p = view.ToScreen(centre.X, centre.Y);
            using (Pen pen = new Pen(Color))
                graphics.DrawEllipse(pen, p.X - radius, p.Y - radius, 2 * radius, 2 * radius);
        }

        /// <summary>Writes the text from the point along the direction, in the view's font.</summary>
        public void DrawText(Vector3D position, Vector3D direction, string text)
        {
            PointF p = view.ToScreen(position.X, position.Y);
            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(p.X, p.Y);
            graphics.RotateTransform((float)(-(Math.Atan2(direction.Y, direction.X) + view.Rotation) * 180 / Math.PI));
            using (Brush brush = new SolidBrush(Color))
                graphics.DrawString(text, view.Font, brush, 0, -view.Font.Height);
            graphics.Restore(state);
        }
    }
}

namespace Elvora.ComponentModel
{
    /// <summary>What kind of component an entity is.</summary>
    public class ComponentType
    {
        public enum EseType
        {
            PropSource
        }

        public ComponentType(EseType type)
        {
            Type = type;
        }

        public EseType Type { get; private set; }
    }
}

namespace Elvora.ComponentModel.Drawings.Interface
{
    public interface IEntity
    {
        ComponentType ComponentType { get; }
    }

    /// <summary>An input device of a document: what is pushed to it is input typed into the drawing.</summary>
    public interface IInputDevice
    {
        void Push(string text);
    }
}

namespace Elvora.Dwg
{
    /// <summary>An object whose properties (its layer) can be given to others.</summary>
    public interface HProp
    {
        string Layer { get; }
    }

    /// <summary>Copies, additions, removals and layer changes of entities; each change is undoable.</summary>
    public static class EntityCopier
    {
        /// <summary>A copy of the entity that belongs to no drawing, moved by dx and dy.</summary>
        public static Entity Clone(Entity entity, double dx, double dy)
        {
            DwgLine line = entity as DwgLine;
            DwgText text = entity as DwgText;
            DwgPoint point = entity as DwgPoint;
            Entity copy = line != null ? new DwgLine(line.StartX + dx, line.StartY + dy, line.EndX + dx, line.EndY + dy)
                : text != null ? new DwgText(text.X + dx, text.Y + dy, text.Text) : (Entity)new DwgPoint(point.X + dx, point.Y + dy);
            copy.Layer = entity.Layer;
            return copy;
        }

        internal static Entity Add(Drawing drawing, Entity entity)
        {
            entity.Drawing = drawing;
            entity.Name = entity.GetType().Name.Substring(3) + " " + (drawing.Entities.Max(e => (int?)int.Parse(e.Name.Substring(e.Name.LastIndexOf(' ') + 1))) + 1 ?? 1);
            drawing.Change(entity, "Add " + entity.Name, () => drawing.Entities.Remove(entity), () => drawing.Entities.Add(entity));
            return entity;
        }

        internal static void Erase(Entity entity)
        {
            Drawing drawing = entity.Drawing;
            int index = drawing.Entities.IndexOf(entity);
            drawing.Change(entity, "Erase " + entity.Name, () => drawing.Entities.Insert(index, entity), () => drawing.Entities.Remove(entity));
        }

        internal static void SetLayer(Entity entity, string layer)
        {
            string old = entity.Layer;
            entity.Drawing.Change(entity, "Layer = " + layer, () => entity.Layer = old, () => entity.Layer = layer);
        }

        /// <summary>Moves each point of the entity to where the function takes it.</summary>
        internal static void Transform(Entity entity, Func<Vector3D, Vector3D> move)
        {
            DwgLine line = entity as DwgLine;
            DwgPoint point = entity as DwgPoint;
            if (line != null)
            {
                Vector3D start = move(new Vector3D(line.StartX, line.StartY, 0)), end = move(new Vector3D(line.EndX, line.EndY, 0));
                line.StartX = start.X;
                line.StartY = start.Y;
                line.EndX = end.X;
                line.EndY = end.Y;
            }
            else
            {
                Vector3D p = move(new Vector3D(point.X, point.Y, 0));
                point.X = p.X;
                point.Y = p.Y;
            }
        }
    }
}

namespace Elvora.Dwg.Smt
{
    /// <summary>Gives the properties of a source entity to others.</summary>
    public static class EntityPropertiesHelper
    {
        internal static Entity Source { get; set; }

        internal static bool Keep { get; set; }

        /// <summary>
        /// The source's layer goes to the entities selected next in the source's drawing, in one
        /// undo transaction; once, or each time until the command is ended when keep is set.
        /// </summary>
        public static void Import(HProp source, bool keep)
        {
            Source = (Entity)source;
            Keep = keep;
        }
    }
}

namespace Elvora.Cad.Runtime.Drawings.Top
{
    using System.Runtime.CompilerServices;
    using Elvora.ComponentModel.Drawings.Interface;
    using Elvora.Dwg.Smt;

    /// <summary>
    /// The engine's side of a drawing shown in a view: its selection (the main working group),
    /// its undo transactions, its input devices, and the commands it runs on a selection with
    /// the points given to the view's pointer. A command takes the pointer's points and leaves
    /// the pointer empty.
    /// </summary>
    public class ActiveDocument
    {
        private static readonly ConditionalWeakTable<CadView, ActiveDocument> documents = new ConditionalWeakTable<CadView, ActiveDocument>();
        private readonly CadView view;

        private ActiveDocument(CadView view)
        {
            this.view = view;
            MainWorkingGroup = new WorkingGroup(view);
            InputDevices = new InputDeviceCollection();
            InputDevices.Add("STRINGER", new StringerDevice(view));
            view.SelectionChanged += delegate { GiveProperties(); };
        }

        /// <summary>The document of the view; null for none.</summary>
        public static ActiveDocument Of(CadView view)
        {
            return view == null ? null : documents.GetValue(view, v => new ActiveDocument(v));
        }

        public WorkingGroup MainWorkingGroup { get; private set; }

        public InputDeviceCollection InputDevices { get; private set; }

        public Transaction CreateTransaction(string name)
        {
            return new Transaction(view.Document.UndoManager, name, view.Document);
        }

        /// <summary>Ends what is under way: the pointer's points and a giving of properties are dropped.</summary>
        public void End()
        {
            view.Pointer.Clear();
            EntityPropertiesHelper.Source = null;
        }

        /// <summary>
        /// Runs a command on the entities of the set: arx.move and arx.copy from the first point
        /// to the second; arx.scale about the first point by the distance to the second;
        /// arx.spin about the first point by the angle of the second; arx.mirror across the line
        /// through both; arx.align moves the first point to the second and, with four, turns the
        /// line from the first to the third along the line from the second to the fourth;
        /// arx.erase needs none. Gives the entities changed, or the copies made.
        /// </summary>
        public IList<Entity> ExecuteCommand(string command, SelectionSet set, Vector3D[] points)
        {
            List<Entity> entities = set.OfType<Entity>().ToList();
            int needed = command == "arx.erase" ? 0 : 2;
            if (points.Length < needed)
                throw new DwgException(command + " needs " + needed + " points given to the pointer, as x,y; it has " + points.Length + ".");
            Vector3D a = needed > 0 ? points[0] : new Vector3D(), b = needed > 0 ? points[1] : new Vector3D();
            double dx = b.X - a.X, dy = b.Y - a.Y, length = Math.Sqrt(dx * dx + dy * dy);
            if (length == 0 && (command == "arx.scale" || command == "arx.spin" || command == "arx.mirror"))
                throw new DwgException(command + " needs two different points.");
            Func<Vector3D, Vector3D> move = p => new Vector3D(p.X + dx, p.Y + dy, p.Z);
            switch (command)
            {
                case "arx.move":
                    break;
                case "arx.copy":
                    entities = entities.Select(e => EntityCopier.Add(view.Document, EntityCopier.Clone(e, 0, 0))).ToList();
                    break;
                case "arx.scale":
                    move = p => new Vector3D(a.X + (p.X - a.X) * length, a.Y + (p.Y - a.Y) * length, p.Z);
                    break;
                case "arx.spin":
                    move = Turn(a, Math.Atan2(dy, dx), p => p);
                    break;
                case "arx.mirror":
                    move = p =>
                    {
                        double along = ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / (length * length);
                        return new Vector3D(2 * (a.X + along * dx) - p.X, 2 * (a.Y + along * dy) - p.Y, p.Z);
                    };
                    break;
                case "arx.align":
                    if (points.Length >= 4)
                        move = Turn(b, Math.Atan2(points[3].Y - b.Y, points[3].X - b.X) - Math.Atan2(points[2].Y - a.Y, points[2].X - a.X), move);
                    break;
                case "arx.erase":
                    entities.ForEach(EntityCopier.Erase);
                    return entities;
                default:
                    throw new DwgException("There is no command " + command + ".");
            }

            entities.ForEach(e => EntityCopier.Transform(e, move));
            view.Pointer.Clear();
            return entities;
        }

        /// <summary>The function, then a turn by the angle about the centre.</summary>
        private static Func<Vector3D, Vector3D> Turn(Vector3D centre, double angle, Func<Vector3D, Vector3D> before)
        {
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            return v =>
            {
                Vector3D p = before(v);
                return new Vector3D(centre.X + (p.X - centre.X) * cos - (p.Y - centre.Y) * sin, centre.Y + (p.X - centre.X) * sin + (p.Y - centre.Y) * cos, p.Z);
            };
        }

        /// <summary>The source of Import gives its layer to the entities newly selected in its drawing.</summary>
        private void GiveProperties()
        {
            Entity source = EntityPropertiesHelper.Source;
            List<Entity> targets = view.Selection.Where(e => source != null && e != source && e.Drawing == source.Drawing && e.Layer != source.Layer).ToList();
            if (targets.Count == 0)
                return;
            using (CreateTransaction("PROPERTIES"))
                targets.ForEach(e => EntityCopier.SetLayer(e, source.Layer));
            if (!EntityPropertiesHelper.Keep)
                EntityPropertiesHelper.Source = null;
        }
    }

    public class WorkingGroup
    {
        public WorkingGroup(CadView view)
        {
            Selection = new DocumentSelection(view);
        }

        public DocumentSelection Selection { get; private set; }
    }

    /// <summary>The entities selected in the document's view.</summary>
    public class DocumentSelection : System.Collections.IEnumerable
    {
        private readonly CadView view;

        public DocumentSelection(CadView view)
        {
            this.view = view;
        }

        public System.Collections.IEnumerable GetOnlyMyElements(Type type)
        {
            return view.Selection.Where(type.IsInstanceOfType).ToList();
        }

        public void Clear()
        {
            view.Select(Enumerable.Empty<Entity>());
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return view.Selection.GetEnumerator();
        }
    }

    /// <summary>The input devices of a document by name; a name without a device gives null.</summary>
    public class InputDeviceCollection
    {
        private readonly Dictionary<string, IInputDevice> devices = new Dictionary<string, IInputDevice>();

        public IInputDevice this[string name]
        {
            get
            {
                IInputDevice device;
                return devices.TryGetValue(name, out device) ? device : null;
            }
        }

        public void Add(string name, IInputDevice device)
        {
            devices.Add(name, device);
        }
    }

    /// <summary>
    /// The typed input of a drawing. Each word of the text pushed, separated by blanks, ';' or
    /// control characters, is a point x,y or x,y,z given to the view's pointer.
    /// </summary>
    internal class StringerDevice : IInputDevice
    {
        private readonly CadView view;

        public StringerDevice(CadView view)
        {
            this.view = view;
        }

        public void Push(string text)
        {
            foreach (string word in (text ?? "").Split(new[] { ' ', ';', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                double[] parts = word.Split(',').Select(p =>
                {
                    double value;
                    return double.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : double.NaN;
                }).ToArray();
                if (parts.Length < 2 || parts.Length > 3 || parts.Any(double.IsNaN))
                    throw new DwgException("The drawing takes points as x,y or x,y,z, not " + word + ".");
                view.Pointer.Add(new Vector3D(parts[0], parts[1], parts.Length > 2 ? parts[2] : 0));
            }
        }
    }

    /// <summary>
    /// An undo transaction of a drawing: the changes made while it is open are undone and redone
    /// as one step under its name; set Cancel and they are undone when it closes.
    /// </summary>
    public class Transaction : IDisposable
    {
        private readonly TransactionManager manager;

        public Transaction(TransactionManager manager, string name, Drawing drawing)
        {
            this.manager = manager;
            if (manager != null)
                manager.BeginGroup(name, drawing);
        }

        public bool Cancel { get; set; }

        public void Dispose()
        {
            if (manager != null)
                manager.EndGroup(Cancel);
        }
    }
}
