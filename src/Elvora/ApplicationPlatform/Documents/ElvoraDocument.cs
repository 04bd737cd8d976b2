using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Elvora.ApplicationPlatform.Documents
{
    /// <summary>A document read from an XML file.</summary>
    public class ElvoraDocument
    {
        public XElement Root { get; private set; }

        public static T Create<T>(string path) where T : ElvoraDocument, new()
        {
            return new T { Root = XDocument.Load(path).Root };
        }
    }

    /// <summary>
    /// The settings of an application a template brings: its description and the commands it
    /// adds, each a Command element named by its Name attribute.
    /// </summary>
    public class WindowsFormsApplicationDocument : ElvoraDocument
    {
        public IList<string> Commands
        {
            get { return Root.Descendants("Command").Select(command => (string)command.Attribute("Name")).ToList(); }
        }
    }
}
