/*
 * Keeps one process-wide set of CAD view preferences, persists it to an Stg node and hands it to
 * the drawing views. Every public writable property is saved and restored by reflection under its
 * own name, so adding or renaming one changes the stored keys with no further code. Loading
 * applies stored values over the current ones, restores the driver name, drops multisampling that
 * CadView reports unavailable and passes the object to CadView.SetViewSettings; Save does the same
 * handover without reading storage. The settings dialog gets four pages from GetMonikers;
 * CreatePanel builds them, three of them bound to this same instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;

using Elvora.Stg;
using Elvora.ApplicationPlatform.UserSettings;

using Elvora.Cad.View;
using Elvora.Cad.Foundation;
using Elvora.Robur.Properties;

namespace CadViewSettings
{
    /// <summary>
    /// Single shared holder of the view preferences. The same object is saved through
    /// IStgSerializable and is the provider of the view's settings pages. The grips and selection
    /// settings are the drawing views' own (CadViewSettings), handed to them by Save.
    /// </summary>
    internal sealed class ViewSettings : Elvora.Cad.View.CadViewSettings, IStgSerializable, IUserSettingsProvider
    {
        /// <summary>
        /// Created once when the type is initialised; together with the private constructor, every
        /// caller, the serializer and the settings pages share this one object.
        /// </summary>
        private static readonly ViewSettings m_instance = new ViewSettings();

        public static ViewSettings Instance
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to reach the object.
        /// </summary>
        private ViewSettings()
        {
        }

        /// <summary>
        /// Tolerance, Zoom and Opacity start at 0, and their setters take any value; nothing in
        /// this class checks a range.
        /// </summary>
        private float m_Tolerance = 0.0f;

        public float Tolerance
        {
            get
            {
                return m_Tolerance;
            }
            set
            {
                m_Tolerance = value;
            }
        }

        private float m_Zoom = 0.0f;

        public float Zoom
        {
            get
            {
                return m_Zoom;
            }
            set
            {
                m_Zoom = value;
            }
        }

        private float m_Opacity = 0.0f;

        public float Opacity
        {
            get
            {
                return m_Opacity;
            }
            set
            {
                m_Opacity = value;
            }
        }

        private int m_LineWidth = 0;

        public int LineWidth
        {
            get
            {
                return m_LineWidth;
            }
            set
            {
                m_LineWidth = value;
            }
        }

        private int m_PickAperture = 0;

        public int PickAperture
        {
            get
            {
                return m_PickAperture;
            }
            set
            {
                m_PickAperture = value;
            }
        }

        /// <summary>
        /// White is the starting value for the selection, hover, grid, background and highlight
        /// colours; a stored ARGB value replaces it on load.
        /// </summary>
        private CadColor m_SelectionColor = new CadColor(255, 255, 255);

        public CadColor SelectionColor
        {
            get
            {
                return m_SelectionColor;
            }
            set
            {
                m_SelectionColor = value; 
            }
        }

        private CadColor m_HoverColor = new CadColor(255, 255, 255);

        public CadColor HoverColor
        {
            get
            {
                return m_HoverColor;
            }
            set
            {
                m_HoverColor = value;            
            }
        }

        private CadColor m_GridColor = new CadColor(255, 255, 255);

        public CadColor GridColor
        {
            get
            {
                return m_GridColor;
            }
            set
            {
                m_GridColor = value;
            }
        }

        private CadColor m_BackgroundColor = new CadColor(255, 255, 255);

        public CadColor BackgroundColor
        {
            get
            {
                return m_BackgroundColor;
            }
            set
            {
                m_BackgroundColor = value;
            }
        }

        private CadColor m_HighlightColor = new CadColor(255, 255, 255);

        public CadColor HighlightColor
        {
            get
            {
                return m_HighlightColor;
            }
            set
            {
                m_HighlightColor = value;
            }
        }

        /// <summary>
        /// CursorColor, LockedColor, AccentColor and GuideColor have no initializer and start at
        /// CadColor's default; if that default is null, SaveToStg writes no attribute for them, and
        /// a load changes them only when the node holds a value.
        /// </summary>
        private CadColor m_CursorColor;

        public CadColor CursorColor
        {
            get
            {
                return m_CursorColor;
            }
            set
            {
                m_CursorColor = value;
            }
        }

        private CadColor m_LockedColor;

        public CadColor LockedColor
        {
            get
            {
                return m_LockedColor;
            }
            set
            {
                m_LockedColor = value;
            }
        }

        /// <summary>
        /// UndoLimit starts at 0 and AutoSaveMinutes at 1; as with the other numbers, any int is
        /// accepted, negatives included.
        /// </summary>
        private int m_UndoLimit = 0;

        public int UndoLimit
        {
            get
            {
                return m_UndoLimit;
            }
            set
            {
                m_UndoLimit = value;
            }
        }

        private int m_AutoSaveMinutes = 1;

        public int AutoSaveMinutes
        {
            get
            {
                return m_AutoSaveMinutes;
            }
            set
            {
                m_AutoSaveMinutes = value;
            }
        }

        private bool m_ShowGrid = true;

        public bool ShowGrid
        {
            get
            {
                return m_ShowGrid;
            }
            set
            {
                m_ShowGrid = value;
            }
        }

        private bool m_SnapToGrid = true;

        public bool SnapToGrid
        {
            get
            {
                return m_SnapToGrid;
            }
            set
            {
                m_SnapToGrid = value;
            }
        }

        private bool m_ShowRulers = true;
        public bool ShowRulers
        {
            get
            {
                return m_ShowRulers;
            }
            set
            {
                m_ShowRulers = value;
            }
        }

        /// <summary>
        /// No initializer, so this starts at 0 until a stored value is loaded.
        /// </summary>
        private int m_MaxRecentFiles;
        public int MaxRecentFiles
        {
            get
            {
                return m_MaxRecentFiles;
            }
            set
            {
                m_MaxRecentFiles = value;
            }
        }

        private LayerSelectMode m_LayerSelectMode = LayerSelectMode.Context;
        public LayerSelectMode LayerSelectMode
        {
            get
            {
                return m_LayerSelectMode;
            }
            set
            {
                m_LayerSelectMode = value;
            }
        }

        private bool m_ConfirmDelete = true;
        public bool ConfirmDelete
        {
            get
            {
                return m_ConfirmDelete;
            }
            set
            {
                m_ConfirmDelete = value;
            }
        }
        private bool m_EnableTooltips = true;
        public bool EnableTooltips
        {
            get
            {
                return m_EnableTooltips;
            }
            set
            {
                m_EnableTooltips = value;
            }
        }
        /// <summary>
        /// The right-click and unselect behaviours default to Entered, while SelectBehavior
        /// defaults to ContextMenu; all three are stored as their type converter's invariant text.
        /// </summary>
        private ContextMenuBehavior m_RightClickBehavior = ContextMenuBehavior.Entered;
        public ContextMenuBehavior RightClickBehavior
        {
            get
            {
                return m_RightClickBehavior;
            }
            set
            {
                m_RightClickBehavior = value;
            }
        }
        private ContextMenuBehavior m_UnselectBehavior = ContextMenuBehavior.Entered;
        public ContextMenuBehavior UnselectBehavior
        {
            get
            {
                return m_UnselectBehavior;
            }
            set
            {
                m_UnselectBehavior = value;
            }
        }
        private ContextMenuBehavior m_SelectBehavior = ContextMenuBehavior.ContextMenu;
        public ContextMenuBehavior SelectBehavior
        {
            get
            {
                return m_SelectBehavior;
            }
            set
            {
                m_SelectBehavior = value;
            }
        }
        private bool m_ContextMenuEnabled = true;
        public bool ContextMenuEnabled
        {
            get
            {
                return m_ContextMenuEnabled;
            }
            set
            {
                m_ContextMenuEnabled = value;
            }
        }
        private bool m_MenuClickDurationEnabled = true;
        public bool MenuClickDurationEnabled
        {
            get
            {
                return m_MenuClickDurationEnabled;
            }
            set
            {
                m_MenuClickDurationEnabled = value;
            }
        }
        /// <summary>
        /// Unlike the other click switches, which start on, double-click starts disabled.
        /// </summary>
        private bool m_DoubleClickEnabled = false;
        public bool DoubleClickEnabled
        {
            get
            {
                return m_DoubleClickEnabled;
            }
            set
            {
                m_DoubleClickEnabled = value;
            }
        }
        /// <summary>
        /// Starts at 500; the value is stored and passed on as is, with no unit or range fixed in
        /// this class.
        /// </summary>
        private int m_MenuClickDuration = 500;
        public int MenuClickDuration
        {
            get
            {
                return m_MenuClickDuration;
            }
            set
            {
                m_MenuClickDuration = value;
            }
        }
        private CadColor m_AccentColor;
        public CadColor AccentColor
        {
            get
            {
                return m_AccentColor;
            }
            set
            {
                m_AccentColor = value;
            }
        }
        private CadColor m_GuideColor;
        public CadColor GuideColor
        {
            get
            {
                return m_GuideColor;
            }
            set
            {
                m_GuideColor = value;
            }
        }

        /// <summary>
        /// Hands the grips and selection settings to the drawing views. Multisampling is the driver
        /// page's, set on the views directly, so it is taken from them, as far as their driver has it.
        /// </summary>
        public void Save()
        {
            // Multisampling stays on only if the views have it on now and CadView reports it
            // available; for example, views on but unavailable hands over false.
            Multisampling = CadView.GetViewSettings().Multisampling && CadView.IsMultisamplingAvailable;
            // Must follow the Multisampling line so the views receive the adjusted flag.
            CadView.SetViewSettings(this);
        }

        #region IStgSerializable Members

        /// <summary>
        /// Each settable property is kept under its name, a colour as its ARGB value; the render
        /// driver and multisampling are kept as the drawing views have them.
        /// </summary>
        public void SaveToStg(StgNode node)
        {
            // Taken without the availability check that Save applies; LoadFromStg applies that
            // check after reading it back.
            Multisampling = CadView.GetViewSettings().Multisampling;
            // Written before the property loop; LoadFromStg reads it after its own loop and keeps
            // the current driver when the attribute is absent.
            node.SetAttributeString("DriverName", CadView.DriverName);
            // GetProperties with no flags returns public properties, inherited CadViewSettings
            // ones included; the getter-only static Instance fails CanWrite and is skipped.
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                // Read-only properties yield null here, so they are never written; a writable
                // property whose value is null is skipped too and leaves no attribute.
                object value = property.CanWrite ? property.GetValue(this, null) : null;
                if (value != null)
                {
                    // Colours are written as the decimal ARGB integer, so an opaque red,
                    // 0xFFFF0000, becomes -65536. Everything else uses the type's TypeConverter in
                    // the invariant culture, so floats are written with a dot.
                    node.SetAttributeString(property.Name, value is CadColor ? ((CadColor)value).ToColor().ToArgb().ToString(CultureInfo.InvariantCulture)
                        : TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value));
                }
            }
        }

        /// <summary>A value missing from the node keeps the one set before; the drawing views take the result.</summary>
        public void LoadFromStg(StgNode node)
        {
            // Properties are set one after another; an attribute missing from the node gives null
            // text here, and the current value stays.
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                string text = node.GetAttributeString(property.Name);
                // CanWrite is checked so that read-only names such as Instance are never set, even
                // if the node holds an attribute by that name.
                if (property.CanWrite && text != null)
                {
                    // Colour text must be an Int32: int.Parse throws FormatException on other text
                    // and OverflowException outside the range. Other types go through their
                    // converter, which likewise throws on text it cannot read.
                    property.SetValue(this, property.PropertyType == typeof(CadColor) ? (CadColor)Color.FromArgb(int.Parse(text, CultureInfo.InvariantCulture))
                        : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text), null);
                }
            }

            // The null-coalescing operator keeps the current driver when the node has no
            // DriverName attribute.
            CadView.DriverName = node.GetAttributeString("DriverName") ?? CadView.DriverName;
            // Runs after the driver name is restored and before the handover, so the views are
            // never given multisampling that CadView reports unavailable.
            Multisampling = Multisampling && CadView.IsMultisamplingAvailable;
            // The views see the loaded values only here at the end; an exception thrown earlier
            // leaves the properties already set in place but the views on their previous settings.
            CadView.SetViewSettings(this);
        }

        #endregion

        #region IUserSettingsProvider Members

        /// <summary>
        /// Return an enumerable list of the providers managed properties (can be any object)
        /// </summary>
        /// <returns></returns>
        public IEnumerable GetMonikers()
        {
            // The behaviour page's moniker is the provider itself; the driver, grips and selection
            // pages are named by their titles. GetSortOrder ignores the moniker.
            yield return this;
            yield return Resources.sDriver;
            yield return Resources.sGrips;
            yield return Resources.sSelectMode;
        }

        public string GetPath(object moniker)
        {
            // A reference comparison, so only the provider itself gets the fixed behaviour path;
            // every other moniker is appended to Resources.sCadView, so "A" and moniker "B" give
            // "A/B".
            return moniker == this ? "Рабочая среда/Элементы управления/Поведение" : Resources.sCadView + "/" + moniker;
        }

        public int GetSortOrder(object moniker)
        {
            // Every page of this provider sorts at 30, so the moniker plays no part in ordering.
            return 30;
        }

        public UserSettingsPanel CreatePanel(object moniker)
        {
            // Each call builds a new panel bound to this instance. Edits reach these properties
            // only when that panel's OnCommit runs, picked colours at once.
            if (Equals(moniker, Resources.sDriver))
            {
                // The driver page gets no reference to this instance.
                return new Elvora.Robur.UserSettings.CadViewDriverFrame();
            }

            if (Equals(moniker, Resources.sGrips))
            {
                return new Elvora.Robur.UserSettings.CadViewGripsFrame(this);
            }

            if (Equals(moniker, Resources.sSelectMode))
            {
                return new Elvora.Robur.UserSettings.CadViewSelectModeFrame(this);
            }

            // Fallback for the provider moniker and for any moniker not matched above.
            return new Elvora.Robur.UserSettings.CadViewBehaviorFrame(this);
        }

        #endregion
    }
}
