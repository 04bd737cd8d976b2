using System;
using System.Collections.Generic;

namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>Objects kept for the session under a GUID, mostly the type GUID of what they serve.</summary>
    public class SaveBag
    {
        private readonly Dictionary<Guid, object> items = new Dictionary<Guid, object>();

        /// <summary>The object kept under the key, or null.</summary>
        public object Get(Guid key)
        {
            object item;
            return items.TryGetValue(key, out item) ? item : null;
        }

        public void Set(Guid key, object item)
        {
            items[key] = item;
        }
    }
}
