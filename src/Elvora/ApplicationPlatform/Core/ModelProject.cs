using System.Collections.Generic;
using System.Linq;

namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>A project of the model store, as the project settings page knows it (its moniker).</summary>
    public class ModelProject
    {
        /// <summary>The models the project holds.</summary>
        public virtual IEnumerable<IProjectModel> Models
        {
            get { return Enumerable.Empty<IProjectModel>(); }
        }
    }
}
