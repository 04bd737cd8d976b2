using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Elvora.Stg
{
    /// <summary>
    /// A node of the settings tree: a name, an optional value, named string attributes and child
    /// nodes. A tree is kept in an XML file, one element per node.
    /// </summary>
    public class StgNode
    {
        private readonly List<StgNode> nodes = new List<StgNode>();
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
        private StgNode parent;

        /// <summary>A new node, added as the last child of the parent when there is one.</summary>
        public StgNode(StgNode parent, string name)
        {
            Name = name;
            SetParent(parent);
        }

        /// <summary>A deep copy of the source, with no parent.</summary>
        public StgNode(StgNode source)
        {
            Name = source.Name;
            Value = source.Value;
            foreach (KeyValuePair<string, string> attribute in source.attributes)
            {
                attributes.Add(attribute.Key, attribute.Value);
            }

            foreach (StgNode node in source.nodes)
            {
                new StgNode(node).SetParent(this);
            }
        }

        public string Name { get; private set; }

        public string Value { get; set; }

        /// <summary>The child nodes in the order they were added.</summary>
        public IEnumerable<StgNode> ValueNodes
        {
            get { return nodes.ToArray(); }
        }

        /// <summary>Moves the node under another parent (last child), or takes it out with null.</summary>
        public void SetParent(StgNode newParent)
        {
            if (parent != null)
            {
                parent.nodes.Remove(this);
            }

            parent = newParent;
            if (parent != null)
            {
                parent.nodes.Add(this);
            }
        }

        /// <summary>The first child of that name, or null.</summary>
        public StgNode GetNode(string name)
        {
            return nodes.Find(node => node.Name == name);
        }

        /// <summary>The attribute's value, or null when the node has none of that name.</summary>
        public string GetAttributeString(string name)
        {
            string value;
            return attributes.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>Sets the attribute; null removes it.</summary>
        public void SetAttributeString(string name, string value)
        {
            if (value == null)
            {
                attributes.Remove(name);
            }
            else
            {
                attributes[name] = value;
            }
        }

        /// <summary>
        /// Writes the tree to the file through a temporary file beside it, so a failed write
        /// leaves the old file whole.
        /// </summary>
        public void Save(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            string temporary = fileName + ".tmp";
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(temporary, settings))
            {
                Write(writer);
            }

            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            File.Move(temporary, fileName);
        }

        /// <summary>Reads a tree written by Save; throws XmlException when the file is damaged.</summary>
        public static StgNode Load(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            if (document.DocumentElement.Name != "node")
            {
                throw new XmlException("Not a settings file: " + fileName);
            }

            return Read(document.DocumentElement, null);
        }

        private void Write(XmlWriter writer)
        {
            writer.WriteStartElement("node");
            writer.WriteAttributeString("name", Name);
            if (Value != null)
            {
                writer.WriteAttributeString("value", Value);
            }

            foreach (KeyValuePair<string, string> attribute in attributes)
            {
                writer.WriteStartElement("attribute");
                writer.WriteAttributeString("name", attribute.Key);
                writer.WriteAttributeString("value", attribute.Value);
                writer.WriteEndElement();
            }

            foreach (StgNode node in nodes)
            {
                node.Write(writer);
            }

            writer.WriteEndElement();
        }

        private static StgNode Read(XmlElement element, StgNode parent)
        {
            StgNode node = new StgNode(parent, element.GetAttribute("name"));
            if (element.HasAttribute("value"))
            {
                node.Value = element.GetAttribute("value");
            }

            foreach (XmlNode child in element.ChildNodes)
            {
                XmlElement childElement = child as XmlElement;
                if (childElement == null)
                {
                    continue;
                }

                if (childElement.Name == "attribute")
                {
                    node.attributes[childElement.GetAttribute("name")] = childElement.GetAttribute("value");
                }
                else if (childElement.Name == "node")
                {
                    Read(childElement, node);
                }
            }

            return node;
        }
    }
}
