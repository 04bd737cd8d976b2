/*
 * Keeps a model's variables as key-value pairs. The abstract base stores the key and the value as
 * text, and its two kinds add either a description or a stamp cell, offset and style. Load reads a
 * Variables file into a dictionary keyed by each node's Key attribute. Save writes each attribute
 * back as a Stamp or Constant node carrying the same attributes, so a saved file loads back to
 * equal values.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Elvora.Stg;

namespace Elvora.ApplicationPlatform.Core.ModelAttributes
{
    /// <summary>A variable of a model: its name and value; a model keeps them in a file beside it.</summary>
    public abstract class ModelAttribute
    {
        protected ModelAttribute(string key, string value)
        {
            Key = key;
            ValueAsString = value;
        }

        public string Key { get; private set; }

        public string ValueAsString { get; private set; }

        public void SetObject(object value)
        {
            // Converts with the invariant culture, so 1.5 becomes "1.5" in every locale; null
            // clears the value.
            ValueAsString = value == null ? null : System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The variables kept in the file; none when there is no file.</summary>
        public static Dictionary<string, ModelAttribute> Load(string file)
        {
            Dictionary<string, ModelAttribute> attributes = new Dictionary<string, ModelAttribute>();
            if (!File.Exists(file))
                return attributes;
            foreach (StgNode node in StgNode.Load(file).ValueNodes)
            {
                string key = node.GetAttributeString("Key");
                // Only nodes named Stamp become stamps; a node with any other name is read as a
                // constant. A repeated Key overwrites the earlier entry, and a node without a Key
                // throws, since a dictionary key cannot be null.
                if (node.Name == "Stamp")
                    attributes[key] = new StampModelAttribute(key, Parse(node, "Cell", s => new Point(int.Parse(s[0]), int.Parse(s[1]))),
                        Parse(node, "Offset", s => new PointF(float.Parse(s[0], CultureInfo.InvariantCulture), float.Parse(s[1], CultureInfo.InvariantCulture))),
                        int.Parse(node.GetAttributeString("Style") ?? "0"), node.Value);
                else
                    attributes[key] = new ConstantModelAttribute(key, node.Value, node.GetAttributeString("Description"));
            }

            return attributes;
        }

        public static void Save(string file, IDictionary<string, ModelAttribute> attributes)
        {
            StgNode root = new StgNode(null, "Variables");
            foreach (ModelAttribute attribute in attributes.Values)
            {
                StgNode node = new StgNode(root, attribute is StampModelAttribute ? "Stamp" : "Constant") { Value = attribute.ValueAsString };
                node.SetAttributeString("Key", attribute.Key);
                StampModelAttribute stamp = attribute as StampModelAttribute;
                if (stamp != null)
                {
                    node.SetAttributeString("Cell", stamp.Cell.X + " " + stamp.Cell.Y);
                    node.SetAttributeString("Offset", stamp.Offset.X.ToString(CultureInfo.InvariantCulture) + " " + stamp.Offset.Y.ToString(CultureInfo.InvariantCulture));
                    node.SetAttributeString("Style", stamp.Style.ToString(CultureInfo.InvariantCulture));
                }
                else
                    node.SetAttributeString("Description", ((ConstantModelAttribute)attribute).Description);
            }

            root.Save(file);
        }

        private static T Parse<T>(StgNode node, string name, System.Func<string[], T> parse)
        {
            string value = node.GetAttributeString(name);
            // Splits on single spaces, the separator Save writes. A value with fewer than two
            // parts makes the parse delegates throw.
            return value == null ? default(T) : parse(value.Split(' '));
        }
    }

    /// <summary>A variable the user names, with a title describing it.</summary>
    public class ConstantModelAttribute : ModelAttribute
    {
        public ConstantModelAttribute(string key, string value)
            : base(key, value)
        {
        }

        public ConstantModelAttribute(string key, string value, string description)
            : base(key, value)
        {
            Description = description;
        }

        public string Description { get; set; }
    }

    /// <summary>A field of the model's stamp (its title block): its cell, the offset of its text in the cell and its style.</summary>
    public class StampModelAttribute : ModelAttribute
    {
        /// <summary>
        /// The name becomes the base key and the text becomes its value.
        /// </summary>
        public StampModelAttribute(string name, Point cell, PointF offset, int style, string text)
            : base(name, text)
        {
            Cell = cell;
            Offset = offset;
            Style = style;
        }

        public Point Cell { get; private set; }

        public PointF Offset { get; private set; }

        public int Style { get; private set; }
    }
}
