using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Elvora.FoundationClasses
{
    /// <summary>
    /// Named values made at run time. A name is either a plain value or a property of another
    /// object, read and written through the getter and setter it was defined with.
    /// </summary>
    public class DynamicDictionary : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<string, KeyValuePair<Func<object>, Action<object>>> properties = new Dictionary<string, KeyValuePair<Func<object>, Action<object>>>();

        public object this[string name]
        {
            get
            {
                KeyValuePair<Func<object>, Action<object>> property;
                return properties.TryGetValue(name, out property) ? property.Key() : values[name];
            }
            set
            {
                KeyValuePair<Func<object>, Action<object>> property;
                if (properties.TryGetValue(name, out property))
                    property.Value(value);
                else
                    values[name] = value;
            }
        }

        /// <summary>Makes the name a property read by the getter and written by the setter.</summary>
        public void Define(string name, Func<object> get, Action<object> set)
        {
            values.Remove(name);
            properties[name] = new KeyValuePair<Func<object>, Action<object>>(get, set);
        }

        public bool ContainsKey(string name)
        {
            return properties.ContainsKey(name) || values.ContainsKey(name);
        }

        /// <summary>Takes out the plain values; the properties stay.</summary>
        public void Clear()
        {
            values.Clear();
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return properties.Select(p => new KeyValuePair<string, object>(p.Key, p.Value.Key())).Concat(values).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
