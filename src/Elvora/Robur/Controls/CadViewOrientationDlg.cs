/*
 * Sets the rotation of a CadView, in radians, from a dragged compass, two 45° step buttons, four
 * quarter labels or degree, minute and second boxes. Every input path writes the normalising
 * Rotation property and pushes it straight to the view, so the plan turns live. ShowRotation
 * mirrors the value back into the boxes, and their shared TextChanged handler recomputes it from
 * the text. The angle at opening is kept in OldRotation for DoRollback, while DoCommit reapplies
 * the current one. A preview check box switches cadview.VisualOrientation and stores that choice
 * in the preferences.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Elvora.Controls.Dialogs;
using Elvora.Cad.View;
using Elvora.Robur.Session;
using Elvora.Robur.Tools;
using Elvora.Robur.Resources;
using System.Drawing;
using Elvora.Robur.Utils;

namespace Elvora.Robur.Controls
{
    class CadViewOrientationDlg : SimpleDlg
    {
        private Panel pCompass;
        private Label l90;
        private Label l270;
        private Label l180;
        private Label l0;
        private Button btnRotateLeft;
        private Button btnRotateRight;
        private CheckBox cbPreview;
        private Label lMinute;
        private Label lSecond;
        private Panel panel2;
        private TextBox tbDegrees;
        private Label lDegree;
        private CheckBox cbIsHard;
        private TextBox tbMinutes;
        private TextBox tbSeconds;
        private Label lbl450_19_1;
        private Label lbl450_19_2;
        private Label lbl450_19_3;
        private Label lbl450_19_4;
        private SensorLabel sl450_19_0;
        private SensorLabel sl450_19_1;
        private SensorLabel sl450_19_2;
        private Label lbl400_40_0;
        private SensorLabel sl400_40_0;
        private SensorLabel sl450_19_5;
        private SensorLabel sl450_19_4;
        private SensorLabel sl450_19_3;
        private Panel panel1;
        private Button btnPickFromPlan;
        private Button btn45;
        private Button btn90;
        private Label lbl210_16_0;
        private SensorLabel sl210_16_0;

        /// <summary>
        /// Never assigned by InitializeComponent; Dispose checks it for null before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CadView cadview;
        /// <summary>
        /// The dialog's angle in radians; the Rotation setter keeps it between 0 and 2π, and 2π
        /// itself is kept rather than folded to 0.
        /// </summary>
        private double rotation;
        /// <summary>
        /// The view's angle when the dialog opened, which DoRollback restores.
        /// </summary>
        private double oldrotation;
        /// <summary>
        /// The last minutes text that held a fraction, put back when a later entry exceeds 59; it
        /// starts empty, and restoring empty text counts as 0 minutes.
        /// </summary>
        private string minbackup = "";
        /// <summary>
        /// The same for the seconds box: the last fractional text, restored when seconds exceed 59.
        /// </summary>
        private string secbackup = "";
        /// <summary>
        /// Read once, when the type loads. Every parse swaps "." for it, so "12.5" becomes "12,5"
        /// in a culture that uses a comma.
        /// </summary>
        private static readonly string DecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        #region Construction/De-construction

        private CadViewOrientationDlg(CadView cadview)
        {
            InitializeComponent();
            CommitDocTrafo = false;
            LocalHelpId = HelpMap.CadViewDlg;

            // With the GDI+ renderer, the preview box is forced off and locked.
            if (Context.picturerenderer == "GDI+")
            {
                cbPreview.Checked = false;
                cbPreview.Enabled = false;
            }

            lDegree.Text = InvariantString.Degree;

            CadView = cadview;
            // Raw copy first; the setter call below then normalises it.
            rotation = CadView.Rotation;
            l0.Text = InvariantString.Zero;
            l90.Text = "90" + InvariantString.Degree;
            l180.Text = "180" + InvariantString.Degree;
            l270.Text = "270" + InvariantString.Degree;

            // Kept unnormalised; DoRollback sends it back through the setter.
            OldRotation = CadView.Rotation;
            Rotation = CadView.Rotation;
            // Each box write that changes its text re-enters tbAngle_TextChanged, which rebuilds
            // the angle from whole seconds and sends it to the view.
            ShowRotation();
        }
        #endregion

        #region Static Execute method
        static public bool Execute(CadView cadview)
        {
            CadViewOrientationDlg dlg = new CadViewOrientationDlg(cadview);
            // Returns whatever SimpleDlg.Navigate(true) reports.
            return dlg.Navigate(true);
        }
        #endregion

        protected override bool DoCommit()
        {
            // The view already follows each edit, so committing only reapplies the current angle
            // and redraws the compass.
            CommitRotation();
            return true;
        }

        protected override void DoRollback()
        {
            // Restores the opening angle, normalised, both here and on the view.
            Rotation = OldRotation;
            CadView.Rotation = Rotation;
        }

        public CadView CadView
        {
            get { return cadview; }
            set { cadview = value; }
        }

        public double Rotation
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return rotation; }
            set
            {
                rotation = value;
                // Values above 2π fold by remainder, so 5π/2 becomes π/2; exactly 2π fails the
                // test and stays.
                if (rotation > 2 * System.Math.PI) rotation %= 2 * System.Math.PI;
                else
                {
                    // Negative values climb one full turn at a time, so −π/4 becomes 7π/4.
                    while (rotation < 0.0)
                        rotation += 2 * System.Math.PI;
                }
            }
        }

        public double OldRotation
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return oldrotation; }
            set { oldrotation = value; }
        }

        private void CommitRotation()
        {

            // Assigning through the setter normalises the field before the view receives it.
            Rotation = rotation;

            CadView.Rotation = rotation;
            pCompass.Refresh();

        }

        #region Events

        private void pCompass_Paint(object sender, PaintEventArgs e)
        {
            // Moves the origin to the panel centre (integer halves), so the rotation below turns
            // the image about that point.
            e.Graphics.TranslateTransform(pCompass.Width / 2, pCompass.Height / 2);
            // Converts radians to degrees and negates. Positive GDI+ angles turn clockwise on
            // screen, so an angle of π/2 draws the compass a quarter turn counter-clockwise.
            e.Graphics.RotateTransform((float)(-Rotation * 180.0 / System.Math.PI));
            // Offset by half the panel size, so an image the size of the panel sits centred on the
            // pivot.
            e.Graphics.DrawImage(Resources.BitmapManager.GetCompassBitmap(ResourceFolder.Controls), -pCompass.Width / 2, -pCompass.Height / 2);
        }

        #region Validating Events
        /// <summary>
        /// One TextChanged handler serves the three boxes and reads all three. A fractional minute is
        /// carried into seconds and the box is truncated, so 10.5 minutes becomes 10 minutes plus 30 seconds. A
        /// fractional second is carried into degrees as residue/3600. Example: 20.5 seconds adds
        /// 0.5/3600 degrees to the 20 left in the box. Parse errors are swallowed, so a half-typed
        /// value leaves the rotation unchanged.
        /// </summary>
        private void tbAngle_TextChanged(object sender, EventArgs e)
        {
            try
            {
                double residue = 0;
                double deg = 0;
                double min = 0;
                double sec = 0;

                if (tbDegrees.Text != "") deg = Convert.ToDouble(tbDegrees.Text.Replace(".", DecimalSeparator));
                if (tbMinutes.Text != "") min = Convert.ToDouble(tbMinutes.Text.Replace(".", DecimalSeparator));
                if (tbSeconds.Text != "") sec = Convert.ToDouble(tbSeconds.Text.Replace(".", DecimalSeparator));

                // Minutes above 59 put back the last accepted text; that write fires the minutes
                // box's TextChanged, which turns the view by it, so the rejected value stops here.
                if (min > 59) { tbMinutes.Text = minbackup; return; }
                else
                {
                    residue = min - ((int)min);
                    if (residue != 0)
                    {
                        // The fractional text is saved before the box is truncated. The truncating
                        // write re-enters this handler, which works from the box texts alone. When
                        // it returns, this call goes on with its local sec, which holds the
                        // carried seconds, so its rotation is the one left.
                        minbackup = tbMinutes.Text;
                        sec += 60 * residue;
                        min -= residue;
                        tbMinutes.Text = ((int)min).ToString();
                    }
                }

                residue = 0.0;
                // No return follows here. Restoring the text runs a nested pass first; this call
                // then goes on with the sec it read and writes the last rotation.
                if (sec > 59) tbSeconds.Text = secbackup;
                else
                {
                    residue = sec - ((int)sec);
                    if (residue != 0)
                    {
                        deg += residue / 3600;
                        sec -= residue;
                        secbackup = tbSeconds.Text;
                        tbSeconds.Text = ((int)sec).ToString();
                    }
                }

                // Sums to decimal degrees and converts to radians: 30° 15′ 36″ gives 30 + 0.25 +
                // 0.01 = 30.26°, about 0.5281 rad. The setter folds anything beyond a full turn.
                Rotation = (deg + (min / 60) + (sec / 3600)) * System.Math.PI / 180.0;

                this.CadView.Rotation = Rotation;
                return;
            }
            catch { }
        }

        private void tbDegrees_Validating(object sender, CancelEventArgs e)
        {
            // Uses the same dot-to-separator swap as the TextChanged handler, so the check and the
            // parse below see the same text.
            string s = ((TextBox)sender).Text.Replace(".", DecimalSeparator);

            // Empty or non-numeric input is replaced by "0", and Cancel keeps focus in the box.
            // That write re-enters tbAngle_TextChanged, which pushes the recomputed rotation.
            if (s == "")
            {
                s = ((TextBox)sender).Text = "0";
                e.Cancel = true;
                return;
            }

            if (!DoubleEx.IsFloat(s))
            {
                s = ((TextBox)sender).Text = "0";
                e.Cancel = true;
                return;
            }

            double deg = Convert.ToDouble(s);
            // 360 itself passes. Above it, the three writes re-enter tbAngle_TextChanged, and the
            // assignment after them sets the angle to 0 whatever those passes left.
            if (deg > 360.0)
            {
                ((TextBox)sender).Text = "360";
                tbMinutes.Text = "0";
                tbSeconds.Text = "0";

                Rotation = 0.0;

            }
            this.CadView.Rotation = Rotation;
        }

        private void tbMinutes_Validating(object sender, CancelEventArgs e)
        {
            string s = ((TextBox)sender).Text.Replace(".", DecimalSeparator);

            if (s == "")
            {
                s = ((TextBox)sender).Text = "0";
                e.Cancel = true;
                return;
            }

            if (!DoubleEx.IsFloat(s))
            {
                s = ((TextBox)sender).Text = "0";
                e.Cancel = true;
                return;
            }

            double min = Convert.ToDouble(s);
            // Above 59, minutes and seconds are zeroed and the angle becomes 0, while the degrees
            // box keeps its text.
            if (min > 59.0)
            {
                ((TextBox)sender).Text = "0";
                tbSeconds.Text = "0";

                Rotation = 0.0;

            }
            this.CadView.Rotation = Rotation;
        }

        private void tbSeconds_Validating(object sender, CancelEventArgs e)
        {
            string s = ((TextBox)sender).Text.Replace(".", DecimalSeparator);

            if (s == "")
            {
                s = ((TextBox)sender).Text = "0";
                e.Cancel = true;
                return;
            }

            if (!DoubleEx.IsFloat(s))
            {
                s = ((TextBox)sender).Text = "0";
                e.Cancel = true;
                return;
            }

            double sec = Convert.ToDouble(s);
            // Same rule as the minutes box: above 59, the other part is zeroed and the angle
            // becomes 0.
            if (sec > 59.0)
            {
                ((TextBox)sender).Text = "0";
                tbMinutes.Text = "0";
                Rotation = 0.0;
            }
            this.CadView.Rotation = Rotation;
        }
        #endregion

        /// <summary>
        /// Adds 45°. A full turn is replaced by one step of the RotationSteps division short of
        /// 2π, but only when that preference is positive.
        /// </summary>
        private void btnRotateLeft_Click(object sender, EventArgs e)
        {
            Rotation += System.Math.PI / 4;
            // From 7π/4 the sum is 2π; with RotationSteps 8 this branch gives 2π − π/4 = 7π/4,
            // which is 315°.
            if (DoubleEx.ApproximatelyEqual(Rotation, 2 * System.Math.PI, 100.0) && Preferences.RotationSteps > 0)
            {
                Rotation = 2 * System.Math.PI - ((2 * System.Math.PI) / Preferences.RotationSteps);
            }
            else
            {
                if (Rotation > 2 * System.Math.PI)
                    Rotation = 0;
            }

            this.CadView.Rotation = Rotation;
            ShowRotation();
        }

        private void btnRotateRight_Click(object sender, EventArgs e)
        {
            // The setter has already lifted a negative result by 2π, so one click from 0 gives
            // 7π/4, which is 315°.
            Rotation -= System.Math.PI / 4;
            if (DoubleEx.ApproximatelyEqual(Rotation, 2 * System.Math.PI, 100.0) && Preferences.RotationSteps > 0)
            {
                // Near a full turn, with a positive RotationSteps, it lands one step above 0,
                // which is π/4 for 8 steps.
                Rotation = ((2 * System.Math.PI) / Preferences.RotationSteps);
            }
            else
            {
                if (Rotation < 0)
                    Rotation = 2 * System.Math.PI;
            }
            this.CadView.Rotation = Rotation;
            ShowRotation();

        }

        private void SetMouseRotation(MouseEventArgs e)
        {
            // Pointer offset from the panel centre, with y flipped to point up because screen y
            // grows downward.
            System.Double x = e.X - pCompass.Width / 2;
            System.Double y = pCompass.Height / 2 - e.Y;
            // Atan2(x, y) measures clockwise from straight up, in −π to π. The setter lifts
            // negatives, so pointing left gives −π/2, stored as 3π/2.
            Rotation = System.Math.Atan2(x, y);

            // Whole thousandths of a turn, truncated, so the pointer resolves the angle in 0.36°
            // steps.
            int thousandths = (int)(this.Rotation * 1000 / (2 * System.Math.PI));
            double[] bounds = { 0, 250, 500, 750, 1000 };
            double[] degrees = { 0, 270, 180, 90, 0 };

            // An exact hit returns the bound's index. A miss returns the complement of the next
            // bound's index, and the two steps below turn it into the lower bound's index: 100
            // gives ~1, then 1, then quarter 0.
            System.Int32 quarter = System.Array.BinarySearch(bounds, thousandths);
            if (quarter < 0)
            {
                quarter = ~quarter;//~quarter = -quarter -1
                quarter--;
            }

            // Mirrors the position inside the quarter and adds the next quarter's base, so the turn
            // is counted counter-clockwise and the compass's north follows the pointer. Example:
            // 100 thousandths give (250-100)+750 = 900 thousandths, which is 324°.
            double angle = ((bounds[quarter + 1]) - thousandths) + ((degrees[quarter + 1]) * 1000 / 360);

            // In every quarter, the sum above comes to 1000 minus thousandths. A click straight up
            // gives 1000, which is 360°, and the setter keeps that as 2π.
            angle = (angle * 360) / 1000;
            angle = (angle * System.Math.PI) / 180;

            Rotation = angle;

            this.CadView.Rotation = Rotation;
            ShowRotation();

            // Among the handlers here, only the compass path calls OnChanged.
            OnChanged(EventArgs.Empty);
        }
        private void pCompass_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            SetMouseRotation(e);
        }

        private void pCompass_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            SetMouseRotation(e);
        }

        private void pCompass_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without the left button held are ignored, so the angle follows only a drag.
            if (e.Button != MouseButtons.Left) return;
            SetMouseRotation(e);
        }

        /// <summary>
        /// The preview flag is written per entry of IntersectedRegions. If that fails, a
        /// single "ModoRender" key is written instead, and the view is restarted on both paths.
        /// </summary>
        private void cbPreview_CheckedChanged(object sender, EventArgs e)
        {
            // Set before the preference writes and outside the try, so the view flag changes
            // whichever path those writes take.
            cadview.VisualOrientation.Enabled = cbPreview.Checked;

            int i = 0;
            string NumActReg = "";
            try
            {
                for (i = 0; i < Preferences.IntersectedRegions.Count; i++)
                {
                    NumActReg = Preferences.IntersectedRegions[i];
                    Preferences.Write("ModoRender_" + NumActReg, cbPreview.Checked);
                }
                CadView.Restart();
            }

            catch
            {
                Preferences.Write("ModoRender", cbPreview.Checked);
                CadView.Restart();
            }

        }

        private void l0_Click(object sender, EventArgs e)
        {

            this.Rotation = 0;
            this.CadView.Rotation = Rotation;
            ShowRotation();

        }

        private void l90_Click(object sender, EventArgs e)
        {
            // Each quarter label sets its angle directly; at π/2 the compass draws a quarter turn
            // counter-clockwise.
            this.Rotation = System.Math.PI * 0.5;
            this.CadView.Rotation = Rotation;
            ShowRotation();

        }

        private void l180_Click(object sender, EventArgs e)
        {
            this.Rotation = System.Math.PI;
            this.CadView.Rotation = Rotation;
            ShowRotation();

        }

        private void l270_Click(object sender, EventArgs e)
        {
            this.Rotation = System.Math.PI * 1.5;
            this.CadView.Rotation = Rotation;
            ShowRotation();

        }
        #endregion

        /// <summary>
        /// Writes the rotation, rounded to whole seconds, into the degree, minute and second
        /// boxes; their handlers pass it back to the view. The compass is turned to it.
        /// </summary>
        private void ShowRotation()
        {
            // Total whole seconds, rounded once so the three parts agree: 1 rad is 206264.8″,
            // rounded to 206265, shown as 57° 17′ 45″.
            int seconds = (int)System.Math.Round(Rotation * 180.0 / System.Math.PI * 3600);
            // Each write that changes a box fires tbAngle_TextChanged while the later boxes still
            // hold old text. The view passes through mixed values until the last changing write.
            tbDegrees.Text = (seconds / 3600).ToString();
            tbMinutes.Text = (seconds / 60 % 60).ToString();
            tbSeconds.Text = (seconds % 60).ToString();
            pCompass.Refresh();
        }

        private void btnPickFromPlan_Click(object sender, EventArgs e)
        {
            // Closes a modally shown dialog with DialogResult.Yes, leaving Rotation and the view
            // as they are.
            this.DialogResult = DialogResult.Yes;
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

       

        #region Classes

        /// <summary>
        /// Draws off-screen and does all its painting in WM_PAINT itself, so the turning compass is
        /// shown in one step.
        /// </summary>
        class CompassPanel : Panel
        {
            public CompassPanel() : base()
            {
                this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
                this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            }
        }

        #endregion

        #region InitializeComponent
        /// <summary>
        /// Texts and positions come from the resources through ApplyResources. The code here wires
        /// the events: all three angle boxes share tbAngle_TextChanged, and each has its own
        /// Validating handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CadViewOrientationDlg));
            this.pCompass = new Elvora.Robur.Controls.CadViewOrientationDlg.CompassPanel();
            this.l0 = new System.Windows.Forms.Label();
            this.l90 = new System.Windows.Forms.Label();
            this.l180 = new System.Windows.Forms.Label();
            this.l270 = new System.Windows.Forms.Label();
            this.cbIsHard = new System.Windows.Forms.CheckBox();
            this.btnRotateLeft = new System.Windows.Forms.Button();
            this.btnRotateRight = new System.Windows.Forms.Button();
            this.cbPreview = new System.Windows.Forms.CheckBox();
            this.lMinute = new System.Windows.Forms.Label();
            this.lSecond = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbDegrees = new System.Windows.Forms.TextBox();
            this.lDegree = new System.Windows.Forms.Label();
            this.tbMinutes = new System.Windows.Forms.TextBox();
            this.tbSeconds = new System.Windows.Forms.TextBox();
            this.lbl450_19_1 = new System.Windows.Forms.Label();
            this.lbl450_19_2 = new System.Windows.Forms.Label();
            this.lbl450_19_3 = new System.Windows.Forms.Label();
            this.lbl450_19_4 = new System.Windows.Forms.Label();
            this.sl450_19_0 = new Elvora.Robur.Controls.SensorLabel();
            this.sl450_19_1 = new Elvora.Robur.Controls.SensorLabel();
            this.sl450_19_2 = new Elvora.Robur.Controls.SensorLabel();
            this.lbl400_40_0 = new System.Windows.Forms.Label();
            this.sl400_40_0 = new Elvora.Robur.Controls.SensorLabel();
            this.sl450_19_5 = new Elvora.Robur.Controls.SensorLabel();
            this.sl450_19_4 = new Elvora.Robur.Controls.SensorLabel();
            this.sl450_19_3 = new Elvora.Robur.Controls.SensorLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPickFromPlan = new System.Windows.Forms.Button();
            this.btn45 = new System.Windows.Forms.Button();
            this.btn90 = new System.Windows.Forms.Button();
            this.lbl210_16_0 = new System.Windows.Forms.Label();
            this.sl210_16_0 = new Elvora.Robur.Controls.SensorLabel();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pCompass
            // 
            resources.ApplyResources(this.pCompass, "pCompass");
            this.pCompass.Name = "pCompass";
            this.pCompass.Paint += new System.Windows.Forms.PaintEventHandler(this.pCompass_Paint);
            this.pCompass.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pCompass_MouseDown);
            this.pCompass.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pCompass_MouseUp);
            this.pCompass.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pCompass_MouseMove);
            // 
            // l0
            // 
            resources.ApplyResources(this.l0, "l0");
            this.l0.Name = "l0";
            this.l0.Click += new System.EventHandler(this.l0_Click);
            // 
            // l90
            // 
            resources.ApplyResources(this.l90, "l90");
            this.l90.Name = "l90";
            this.l90.Click += new System.EventHandler(this.l90_Click);
            // 
            // l180
            // 
            resources.ApplyResources(this.l180, "l180");
            this.l180.Name = "l180";
            this.l180.Click += new System.EventHandler(this.l180_Click);
            // 
            // l270
            // 
            resources.ApplyResources(this.l270, "l270");
            this.l270.Name = "l270";
            this.l270.Click += new System.EventHandler(this.l270_Click);
            // 
            // cbIsHard
            // 
            resources.ApplyResources(this.cbIsHard, "cbIsHard");
            this.cbIsHard.Name = "cbIsHard";
            // 
            // btnRotateLeft
            // 
            resources.ApplyResources(this.btnRotateLeft, "btnRotateLeft");
            this.btnRotateLeft.Name = "btnRotateLeft";
            this.btnRotateLeft.Click += new System.EventHandler(this.btnRotateLeft_Click);
            // 
            // btnRotateRight
            // 
            resources.ApplyResources(this.btnRotateRight, "btnRotateRight");
            this.btnRotateRight.Name = "btnRotateRight";
            this.btnRotateRight.Click += new System.EventHandler(this.btnRotateRight_Click);
            // 
            // cbPreview
            // 
            resources.ApplyResources(this.cbPreview, "cbPreview");
            this.cbPreview.Name = "cbPreview";
            this.cbPreview.CheckedChanged += new System.EventHandler(this.cbPreview_CheckedChanged);
            // 
            // lMinute
            // 
            resources.ApplyResources(this.lMinute, "lMinute");
            this.lMinute.Name = "lMinute";
            // 
            // lSecond
            // 
            resources.ApplyResources(this.lSecond, "lSecond");
            this.lSecond.Name = "lSecond";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbDegrees);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // tbDegrees
            // 
            resources.ApplyResources(this.tbDegrees, "tbDegrees");
            this.tbDegrees.Name = "tbDegrees";
            this.tbDegrees.TextChanged += new System.EventHandler(this.tbAngle_TextChanged);
            this.tbDegrees.Validating += new System.ComponentModel.CancelEventHandler(this.tbDegrees_Validating);
            // 
            // lDegree
            // 
            resources.ApplyResources(this.lDegree, "lDegree");
            this.lDegree.Name = "lDegree";
            // 
            // tbMinutes
            // 
            resources.ApplyResources(this.tbMinutes, "tbMinutes");
            this.tbMinutes.Name = "tbMinutes";
            this.tbMinutes.TextChanged += new System.EventHandler(this.tbAngle_TextChanged);
            this.tbMinutes.Validating += new System.ComponentModel.CancelEventHandler(this.tbMinutes_Validating);
            // 
            // tbSeconds
            // 
            resources.ApplyResources(this.tbSeconds, "tbSeconds");
            this.tbSeconds.Name = "tbSeconds";
            this.tbSeconds.TextChanged += new System.EventHandler(this.tbAngle_TextChanged);
            this.tbSeconds.Validating += new System.ComponentModel.CancelEventHandler(this.tbSeconds_Validating);
            // 
            // lbl450_19_1
            // 
            resources.ApplyResources(this.lbl450_19_1, "lbl450_19_1");
            this.lbl450_19_1.Name = "lbl450_19_1";
            // 
            // lbl450_19_2
            // 
            resources.ApplyResources(this.lbl450_19_2, "lbl450_19_2");
            this.lbl450_19_2.Name = "lbl450_19_2";
            // 
            // lbl450_19_3
            // 
            resources.ApplyResources(this.lbl450_19_3, "lbl450_19_3");
            this.lbl450_19_3.Name = "lbl450_19_3";
            // 
            // lbl450_19_4
            // 
            resources.ApplyResources(this.lbl450_19_4, "lbl450_19_4");
            this.lbl450_19_4.Name = "lbl450_19_4";
            // 
            // sl450_19_0
            // 
            resources.ApplyResources(this.sl450_19_0, "sl450_19_0");
            this.sl450_19_0.Name = "sl450_19_0";
            // 
            // sl450_19_1
            // 
            resources.ApplyResources(this.sl450_19_1, "sl450_19_1");
            this.sl450_19_1.Name = "sl450_19_1";
            // 
            // sl450_19_2
            // 
            resources.ApplyResources(this.sl450_19_2, "sl450_19_2");
            this.sl450_19_2.Name = "sl450_19_2";
            // 
            // lbl400_40_0
            // 
            resources.ApplyResources(this.lbl400_40_0, "lbl400_40_0");
            this.lbl400_40_0.Name = "lbl400_40_0";
            // 
            // sl400_40_0
            // 
            resources.ApplyResources(this.sl400_40_0, "sl400_40_0");
            this.sl400_40_0.Name = "sl400_40_0";
            // 
            // sl450_19_5
            // 
            resources.ApplyResources(this.sl450_19_5, "sl450_19_5");
            this.sl450_19_5.Name = "sl450_19_5";
            // 
            // sl450_19_4
            // 
            resources.ApplyResources(this.sl450_19_4, "sl450_19_4");
            this.sl450_19_4.Name = "sl450_19_4";
            // 
            // sl450_19_3
            // 
            resources.ApplyResources(this.sl450_19_3, "sl450_19_3");
            this.sl450_19_3.Name = "sl450_19_3";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnPickFromPlan);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnPickFromPlan
            // 
            resources.ApplyResources(this.btnPickFromPlan, "btnPickFromPlan");
            this.btnPickFromPlan.Name = "btnPickFromPlan";
            this.btnPickFromPlan.Click += new System.EventHandler(this.btnPickFromPlan_Click);
            // 
            // btn45
            // 
            resources.ApplyResources(this.btn45, "btn45");
            this.btn45.Name = "btn45";
            // 
            // btn90
            // 
            resources.ApplyResources(this.btn90, "btn90");
            this.btn90.Name = "btn90";
            // 
            // lbl210_16_0
            // 
            resources.ApplyResources(this.lbl210_16_0, "lbl210_16_0");
            this.lbl210_16_0.Name = "lbl210_16_0";
            // 
            // sl210_16_0
            // 
            resources.ApplyResources(this.sl210_16_0, "sl210_16_0");
            this.sl210_16_0.Name = "sl210_16_0";
            // 
            // CadViewOrientationDlg
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn90);
            this.Controls.Add(this.btn45);
            this.Controls.Add(this.sl210_16_0);
            this.Controls.Add(this.lbl210_16_0);
            this.Controls.Add(this.sl400_40_0);
            this.Controls.Add(this.lbl400_40_0);
            this.Controls.Add(this.sl450_19_3);
            this.Controls.Add(this.sl450_19_4);
            this.Controls.Add(this.sl450_19_5);
            this.Controls.Add(this.sl450_19_2);
            this.Controls.Add(this.sl450_19_1);
            this.Controls.Add(this.sl450_19_0);
            this.Controls.Add(this.lbl450_19_4);
            this.Controls.Add(this.lbl450_19_3);
            this.Controls.Add(this.lbl450_19_2);
            this.Controls.Add(this.lbl450_19_1);
            this.Controls.Add(this.tbSeconds);
            this.Controls.Add(this.tbMinutes);
            this.Controls.Add(this.lDegree);
            this.Controls.Add(this.cbIsHard);
            this.Controls.Add(this.lSecond);
            this.Controls.Add(this.lMinute);
            this.Controls.Add(this.cbPreview);
            this.Controls.Add(this.btnRotateRight);
            this.Controls.Add(this.btnRotateLeft);
            this.Controls.Add(this.l270);
            this.Controls.Add(this.l0);
            this.Controls.Add(this.l90);
            this.Controls.Add(this.l180);
            this.Controls.Add(this.pCompass);
            this.Controls.Add(this.panel2);
            this.Name = "CadViewOrientationDlg";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
