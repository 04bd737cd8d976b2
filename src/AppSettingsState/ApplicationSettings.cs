/*
 * Holds the display options as plain properties, gives the settings page a panel bound to this
 * instance, and writes and reads the options as string attributes of a settings node. Booleans and
 * the hatch pattern are stored as their ToString text and read back with bool.Parse and
 * Enum.Parse. Colours are stored as HTML colour strings and the scale fields exactly as they are.
 * A stored text that does not parse makes loading throw.
 */
using System;
using System.Drawing;
using DisplaySettings;
using Elvora.ApplicationPlatform.UserSettings;
using Elvora.Cad.Foundation;
using Elvora.Stg;

namespace AppSettingsState
{
    /// <summary>
    /// How models are displayed: as lines or as fills of a colour, the hatch pattern and its
    /// colour, and the scale of the pattern. Shown on the display page.
    /// </summary>
    internal class ApplicationSettings : SimpleUserSettings, IStgSerializable
    {
        public enum HatchPattern
        {
            None,
            WithPattern,
            CrossHatch
        }

        /// <summary>
        /// Defaults before any load are cross hatch with automatic scale, no fills, and null
        /// colours and scale strings.
        /// </summary>
        public ApplicationSettings()
        {
            Pattern = HatchPattern.CrossHatch;
            AutoAdjustScale = true;
        }

        public bool ModelsAsFills { get; set; }

        public CadColor FillColor { get; set; }

        public HatchPattern Pattern { get; set; }

        public CadColor PatternColor { get; set; }

        public string ScaleFactor { get; set; }

        public string CustomScale { get; set; }

        public bool AutoAdjustScale { get; set; }

        public bool Proportional { get; set; }

        protected override string Path
        {
            get { return "Display"; }
        }

        protected override UserSettingsPanel CreatePanel()
        {
            return new DisplaySettingsPanel(this);
        }

        /// <summary>A value missing from the node keeps the one set before loading.</summary>
        public void LoadFromStg(StgNode node)
        {
            // The fallback works by parsing the current value's own text, so with no Pattern
            // attribute Pattern.ToString() is parsed and the value stays as it was. For the colour
            // and string fields, ?? keeps the current object directly.
            ModelsAsFills = bool.Parse(node.GetAttributeString("ModelsAsFills") ?? ModelsAsFills.ToString());
            FillColor = LoadColor(node, "FillColor") ?? FillColor;
            Pattern = (HatchPattern)Enum.Parse(typeof(HatchPattern), node.GetAttributeString("Pattern") ?? Pattern.ToString());
            PatternColor = LoadColor(node, "PatternColor") ?? PatternColor;
            ScaleFactor = node.GetAttributeString("ScaleFactor") ?? ScaleFactor;
            CustomScale = node.GetAttributeString("CustomScale") ?? CustomScale;
            AutoAdjustScale = bool.Parse(node.GetAttributeString("AutoAdjustScale") ?? AutoAdjustScale.ToString());
            Proportional = bool.Parse(node.GetAttributeString("Proportional") ?? Proportional.ToString());
        }

        public void SaveToStg(StgNode node)
        {
            node.SetAttributeString("ModelsAsFills", ModelsAsFills.ToString());
            SaveColor(node, "FillColor", FillColor);
            node.SetAttributeString("Pattern", Pattern.ToString());
            SaveColor(node, "PatternColor", PatternColor);
            node.SetAttributeString("ScaleFactor", ScaleFactor);
            node.SetAttributeString("CustomScale", CustomScale);
            node.SetAttributeString("AutoAdjustScale", AutoAdjustScale.ToString());
            node.SetAttributeString("Proportional", Proportional.ToString());
        }

        private static CadColor LoadColor(StgNode node, string name)
        {
            string value = node.GetAttributeString(name);
            // A missing attribute gives null, which the caller replaces with the current colour;
            // otherwise the HTML text is parsed to a Color and converted to CadColor.
            return value == null ? null : (CadColor)ColorTranslator.FromHtml(value);
        }

        private static void SaveColor(StgNode node, string name, CadColor color)
        {
            // A null colour is written as a null attribute value, any other as its HTML form,
            // which LoadColor parses back.
            node.SetAttributeString(name, color == null ? null : ColorTranslator.ToHtml(color.ToColor()));
        }
    }
}
