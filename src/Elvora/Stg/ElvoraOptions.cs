using System;
using System.Globalization;
using System.Reflection;
using Elvora.ApplicationPlatform.UserSettings;

namespace Elvora.Stg
{
    /// <summary>The program's options.</summary>
    public class ElvoraOptions
    {
        private static readonly ElvoraOptions instance = new ElvoraOptions();

        public static ElvoraOptions Instance
        {
            get { return instance; }
        }

        /// <summary>The drafting modes, kept in the user settings under Edit.</summary>
        public StgEditOptions StgEdit
        {
            get { return RootDataSave.Current.GetPart<StgEditOptions>("Edit"); }
        }
    }

    /// <summary>
    /// The drafting modes of the drawing views: object snap and the kinds it snaps to, snap to
    /// ticks, grid, polar and object tracking, ortho, labels, dynamic coordinates, and whether
    /// fast graphics end when the view circles. Each is an attribute of its node.
    /// </summary>
    public class StgEditOptions : IStgSerializable
    {
        public StgEditOptions()
        {
            OsnapFlags = 37;
            ObjectSnap = true;
            ShowVLabels = true;
            UseDynamicCoordinates = true;
        }

        public int OsnapFlags { get; set; }

        public bool SnapToTicks { get; set; }

        public bool UseGrid { get; set; }

        public bool PolarTrack { get; set; }

        public bool OTrack { get; set; }

        public bool ObjectSnap { get; set; }

        public bool OrthoEnabled { get; set; }

        public bool ShowVLabels { get; set; }

        public bool UseDynamicCoordinates { get; set; }

        public bool FastGraphicsEximode { get; set; }

        public void LoadFromStg(StgNode node)
        {
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                string value = node.GetAttributeString(property.Name);
                if (value != null)
                    property.SetValue(this, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
            }
        }

        public void SaveToStg(StgNode node)
        {
            foreach (PropertyInfo property in GetType().GetProperties())
                node.SetAttributeString(property.Name, Convert.ToString(property.GetValue(this, null), CultureInfo.InvariantCulture));
        }
    }
}
