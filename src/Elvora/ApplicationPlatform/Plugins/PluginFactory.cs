using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Plugins;
using App.Plugins.Models;
using Elvora.ApplicationEnvironment;
using Elvora.ApplicationEnvironment.UI.Ribbon;
using Elvora.FoundationClasses.Diagnostics;

namespace Elvora.ApplicationPlatform.Plugins
{
    /// <summary>
    /// Starts the plug-ins of the plug-in list beside the program and keeps what they offer: the
    /// companies they know, their assemblies, and their commands in the shell.
    /// </summary>
    public class PluginFactory
    {
        /// <summary>The plug-in list's file name, in the program's folder.</summary>
        public const string ListFileName = "plugins.xml";

        private readonly KnownCompanies companies = new KnownCompanies();
        private readonly RibbonCommands ribbon = new RibbonCommands();
        private readonly List<Assembly> assemblies = new List<Assembly>();
        private readonly List<Guid> started = new List<Guid>();

        public KnownCompanies Companies
        {
            get { return companies; }
        }

        public RibbonCommands RibbonCommands
        {
            get { return ribbon; }
        }

        public IList<Assembly> Assemblies
        {
            get { return assemblies; }
        }

        /// <summary>The plug-ins of the list read at start.</summary>
        internal PluginList Plugins { get; private set; }

        internal bool IsStarted(PluginInfo plugin)
        {
            return started.Contains(plugin.GetId());
        }

        /// <summary>
        /// Reads the plug-in list in the folder and starts each plug-in once, those it depends on
        /// first. A list or plug-in that cannot be read or started is written to the log.
        /// </summary>
        internal void Start(string folder)
        {
            Plugins = new PluginList();
            try
            {
                Plugins.LoadFromPath(Path.Combine(folder, ListFileName));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is System.Xml.XmlException || e is FormatException || e is ArgumentException)
            {
                Log(ListFileName, e.Message, e);
            }

            foreach (PluginInfo plugin in Plugins)
                Start(plugin, folder, new List<Guid>());
        }

        /// <summary>
        /// Creates the initializators of the plug-in's assembly, initializes them with this
        /// factory and registers their commands in the shell.
        /// </summary>
        private bool Start(PluginInfo plugin, string folder, List<Guid> starting)
        {
            if (IsStarted(plugin))
                return true;
            if (starting.Contains(plugin.GetId()))
                return Log(plugin.GetName(), "The plug-in depends on itself.", null);
            starting.Add(plugin.GetId());
            foreach (Guid id in plugin.GetDependencies() ?? new Guid[0])
            {
                PluginInfo dependency = Plugins.FindById(id);
                if (dependency == null || !Start(dependency, folder, starting))
                    return Log(plugin.GetName(), "The plug-in " + id + " it depends on did not start.", null);
            }

            try
            {
                Assembly assembly = Assembly.Load(AssemblyName.GetAssemblyName(Path.Combine(folder, plugin.GetPath())));
                foreach (Type type in assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(PluginInitializator)) && !t.IsAbstract))
                {
                    PluginInitializator initializator = (PluginInitializator)Activator.CreateInstance(type, true);
                    initializator.Initialize(this);
                    ApplicationEnvironment.Application.Environment.ActiveShell.Register(initializator);
                }

                assemblies.Add(assembly);
            }
            catch (Exception e) when (e is IOException || e is BadImageFormatException || e is ArgumentException || e is ReflectionTypeLoadException)
            {
                return Log(plugin.GetName(), e.Message, e);
            }

            started.Add(plugin.GetId());
            return true;
        }

        private static bool Log(string task, string message, Exception e)
        {
            ApplicationLogger.Write(new TaskRecord(null, new TaskIdentity(task), message, TaskState.Error, e, null));
            return false;
        }
    }

    /// <summary>The companies whose plug-ins and serialized objects the program knows.</summary>
    public class KnownCompanies
    {
        private readonly List<string> names = new List<string>();

        public IEnumerable<string> Names
        {
            get { return names; }
        }

        public void AddKnownCompany(string name)
        {
            if (!names.Contains(name))
                names.Add(name);
        }
    }

    /// <summary>
    /// A plug-in's entry: the program creates it when the plug-in starts and initializes it with
    /// the plug-in factory; its [cmd] methods become commands of the shell.
    /// </summary>
    public abstract class PluginInitializator
    {
        /// <summary>The key the plug-in's serialized objects are written under.</summary>
        public abstract string SerializationKey { get; }

        public abstract void Initialize(PluginFactory factory);

        /// <summary>Finds a type named in serialized data in the plug-in's own assembly.</summary>
        protected Assembly OnSerializeableType(object sender, ResolveEventArgs args)
        {
            return GetType().Assembly.GetType(args.Name) != null ? GetType().Assembly : null;
        }
    }

    /// <summary>Makes a plug-in's method the shell command of the name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class cmdAttribute : Attribute
    {
        public cmdAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
