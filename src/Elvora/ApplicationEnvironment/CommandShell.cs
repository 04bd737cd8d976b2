using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using Elvora.ApplicationPlatform.Plugins;
using Elvora.Cad.Runtime.Drawings.Top;
using Elvora.Cad.View;
using Env = Elvora.Robur.Environment.Environment;

namespace Elvora.ApplicationEnvironment
{
    /// <summary>
    /// Runs typed commands. Its keywords are the [cmd] methods of the started plug-ins by command
    /// name and the objects the plug-ins register under names starting with $; names are matched
    /// whatever their case.
    /// </summary>
    public class CommandShell
    {
        private readonly KeywordCollection keywords = new KeywordCollection();
        private readonly PluginFactory pluginFactory = new PluginFactory();

        public IKeywordCollection Keywords
        {
            get { return keywords; }
        }

        public PluginFactory PluginFactory
        {
            get { return pluginFactory; }
        }

        /// <summary>The document of the active drawing window, or null.</summary>
        public ActiveDocument ActiveDocument
        {
            get { return ActiveDocument.Of(Env.App.ActiveDocument as CadView); }
        }

        /// <summary>Makes each [cmd] method of the plug-in a keyword under its command name.</summary>
        public void Register(object plugin)
        {
            foreach (MethodInfo method in plugin.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                foreach (cmdAttribute attribute in method.GetCustomAttributes(typeof(cmdAttribute), true))
                    keywords[attribute.Name] = new ShellCommand(plugin, method);
        }

        /// <summary>
        /// Runs a typed line: its first word is a keyword, the others are the arguments of the
        /// command it names. Gives what the command returns, or the object the keyword names.
        /// </summary>
        public object Execute(string line)
        {
            object[] words = Parse(line);
            object keyword;
            if (words.Length == 0)
                return null;
            if (!keywords.TryGetValue(Convert.ToString(words[0], CultureInfo.InvariantCulture), out keyword))
                throw new KeyNotFoundException("Unknown command: " + words[0]);
            ShellCommand command = keyword as ShellCommand;
            return command == null ? keyword : command.Invoke(words.Skip(1).ToArray());
        }

        /// <summary>
        /// The words of a line, split at blanks: a word in double quotes is text with its blanks,
        /// a whole number is an int, another number a double, anything else text.
        /// </summary>
        public static object[] Parse(string line)
        {
            List<object> words = new List<object>();
            foreach (Match match in Regex.Matches(line ?? "", "\"([^\"]*)\"|(\\S+)"))
            {
                string word = match.Groups[2].Value;
                int whole;
                double number;
                if (match.Groups[1].Success)
                    words.Add(match.Groups[1].Value);
                else if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
                    words.Add(whole);
                else if (double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    words.Add(number);
                else
                    words.Add(word);
            }

            return words.ToArray();
        }
    }

    /// <summary>The keywords of a shell: names and the commands or objects they stand for.</summary>
    public interface IKeywordCollection : IDictionary<string, object>
    {
    }

    internal class KeywordCollection : Dictionary<string, object>, IKeywordCollection
    {
        public KeywordCollection()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }

    /// <summary>A [cmd] method of a plug-in as a command of the shell.</summary>
    public class ShellCommand
    {
        private readonly object target;
        private readonly MethodInfo method;

        public ShellCommand(object target, MethodInfo method)
        {
            this.target = target;
            this.method = method;
        }

        /// <summary>
        /// Calls the method. One object[] parameter takes all the arguments; one parameter of
        /// another type takes the first argument (none gives null) turned into that type; a
        /// method without parameters takes none. Gives the method's result, null for void.
        /// </summary>
        public object Invoke(object[] arguments)
        {
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            if (parameters.Length == 1)
            {
                Type type = parameters[0].ParameterType;
                values[0] = type == typeof(object[]) ? arguments : arguments.Length == 0 || type == typeof(object) ? arguments.FirstOrDefault()
                    : Convert.ChangeType(arguments[0], type, CultureInfo.InvariantCulture);
            }

            try
            {
                return method.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
