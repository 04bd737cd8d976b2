using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Elvora.FoundationClasses.Diesel
{
    /// <summary>
    /// The engine that evaluates Diesel expressions for a window: text in which each
    /// $(name,argument,...) is replaced by what the function of that name in the scope gives for
    /// the arguments, themselves evaluated first; a quoted argument is taken as it is. A function
    /// the scope doesn't know gives $(name)??.
    /// </summary>
    public class DieselEngine
    {
        private static readonly DieselScope defaultScope = new DieselScope(null);

        public DieselEngine()
        {
            Scope = defaultScope;
        }

        /// <summary>The root scope, which knows no function.</summary>
        public static DieselScope DefaultScope
        {
            get { return defaultScope; }
        }

        public DieselScope Scope { get; set; }

        public string Evaluate(string text)
        {
            int index = 0;
            return Evaluate(text, ref index, false);
        }

        private string Evaluate(string text, ref int index, bool argument)
        {
            StringBuilder result = new StringBuilder();
            while (index < text.Length)
            {
                char c = text[index];
                if (argument && (c == ',' || c == ')'))
                    break;
                if (argument && c == '"')
                {
                    int end = text.IndexOf('"', index + 1);
                    end = end < 0 ? text.Length : end;
                    result.Append(text, index + 1, end - index - 1);
                    index = end + 1;
                }
                else if (c == '$' && index + 1 < text.Length && text[index + 1] == '(')
                {
                    index += 2;
                    List<string> parts = new List<string>();
                    do
                    {
                        parts.Add(Evaluate(text, ref index, true).Trim());
                    }
                    while (index < text.Length && text[index++] == ',');
                    result.Append(Call(parts[0], parts.Skip(1).ToArray()));
                }
                else
                {
                    result.Append(c);
                    index++;
                }
            }

            return result.ToString();
        }

        private string Call(string name, string[] arguments)
        {
            DieselFunction function = Scope.GetFunction(name);
            return function == null ? "$(" + name + ")??" : function.Evaluate(name, arguments);
        }
    }

    /// <summary>The functions a Diesel expression can call; a scope asks its parent for the names it doesn't know.</summary>
    public class DieselScope
    {
        public DieselScope(DieselScope parent)
        {
            Parent = parent;
        }

        public DieselScope Parent { get; private set; }

        public virtual DieselFunction GetFunction(string name)
        {
            return Parent == null ? null : Parent.GetFunction(name);
        }

        /// <summary>The function for a name among the names (in any case; a null slot matches none); else the parent's.</summary>
        protected DieselFunction GetFunc(string name, string[] names, DieselFunction function)
        {
            return names.Contains(name, System.StringComparer.OrdinalIgnoreCase) ? function : Parent == null ? null : Parent.GetFunction(name);
        }
    }

    /// <summary>A function of Diesel expressions, called by one of its names.</summary>
    public abstract class DieselFunction
    {
        public abstract string Evaluate(string name, string[] arguments);
    }
}
