using System.Collections.Generic;
using System.IO;
using System.Xml;
using Elvora.Stg;

namespace Elvora.ApplicationPlatform.UserSettings
{
    /// <summary>
    /// The user settings store: one settings tree kept in one file. Each part registers under a
    /// name, is loaded from the child node of that name and written back to it on Save; named
    /// strings sit in the "Strings" node. The program creates it at start and puts it in the
    /// SaveBag under IUserSettings.
    /// </summary>
    public class RootDataSave : IUserSettings, IUpdatableSettings
    {
        /// <summary>Environment variable naming the folder of the settings file.</summary>
        public const string FolderVariable = "ROBUR_SETTINGS_FOLDER";

        private const string StringsNode = "Strings";

        private readonly Dictionary<string, IStgSerializable> parts = new Dictionary<string, IStgSerializable>();
        private readonly StgNode root;

        /// <summary>
        /// Loads the file; a missing file gives empty settings, and so does a damaged one, which
        /// is first copied aside to "name.damaged".
        /// </summary>
        public RootDataSave(string fileName)
        {
            FileName = fileName;
            if (File.Exists(fileName))
            {
                try
                {
                    root = StgNode.Load(fileName);
                }
                catch (XmlException)
                {
                    File.Copy(fileName, fileName + ".damaged", true);
                }
            }

            root = root ?? new StgNode(null, "UserSettings");
        }

        /// <summary>The store of the running program.</summary>
        public static RootDataSave Current
        {
            get
            {
                return (RootDataSave)Core.Environment.CurrentEnvironment.UserInterfaceManager.SaveBag.Get(typeof(IUserSettings).GUID);
            }
        }

        /// <summary>
        /// UserSettings.xml in the folder FolderVariable names, or else in Elvora/Robur under the
        /// user's application-data folder.
        /// </summary>
        public static string DefaultFileName
        {
            get
            {
                string folder = System.Environment.GetEnvironmentVariable(FolderVariable);
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Elvora", "Robur");
                }

                return Path.Combine(folder, "UserSettings.xml");
            }
        }

        public string FileName { get; private set; }

        /// <summary>The part registered under the name, created and loaded on first use.</summary>
        public T GetPart<T>(string name) where T : class, IStgSerializable, new()
        {
            IStgSerializable part;
            return parts.TryGetValue(name, out part) ? (T)part : Register(name, new T());
        }

        /// <summary>
        /// Registers the part under the name and loads it from its node; when the name is taken,
        /// returns the part registered first and leaves the new one alone.
        /// </summary>
        public T Register<T>(string name, T part) where T : class, IStgSerializable
        {
            IStgSerializable registered;
            if (parts.TryGetValue(name, out registered))
            {
                return (T)registered;
            }

            StgNode node = root.GetNode(name);
            if (node != null)
            {
                part.LoadFromStg(node);
            }

            parts.Add(name, part);
            return part;
        }

        /// <summary>Writes every registered part to a fresh node and the tree to the file.</summary>
        public void Save()
        {
            foreach (KeyValuePair<string, IStgSerializable> part in parts)
            {
                StgNode old = root.GetNode(part.Key);
                if (old != null)
                {
                    old.SetParent(null);
                }

                part.Value.SaveToStg(new StgNode(root, part.Key));
            }

            root.Save(FileName);
        }

        /// <summary>Tells every registered part that can apply its settings to do so.</summary>
        public void Update()
        {
            foreach (IStgSerializable part in parts.Values)
            {
                IUpdatableSettings updatable = part as IUpdatableSettings;
                if (updatable != null)
                {
                    updatable.Update();
                }
            }
        }

        public bool TryGetString(string key, out string value)
        {
            StgNode strings = root.GetNode(StringsNode);
            value = strings == null ? null : strings.GetAttributeString(key);
            return value != null;
        }

        public void SetString(string key, string value)
        {
            (root.GetNode(StringsNode) ?? new StgNode(root, StringsNode)).SetAttributeString(key, value);
        }

        public void RemoveString(string key)
        {
            StgNode strings = root.GetNode(StringsNode);
            if (strings != null)
            {
                strings.SetAttributeString(key, null);
            }
        }
    }
}
