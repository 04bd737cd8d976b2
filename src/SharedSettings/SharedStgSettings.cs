/*
 * Provides one process-wide instance, created in the static constructor after
 * Bootstrap.Startup2.EnsureInitialized has run, so the type's first use runs that start-up.
 * Saving, loading and Update do nothing.
 */
using Elvora.Stg;
using Elvora.ApplicationPlatform.UserSettings;
using Bootstrap;

namespace SharedSettings
{
    internal sealed class SharedStgSettings : IStgSerializable, IUpdatableSettings
    {
        private static readonly SharedStgSettings s_Instance;

        static SharedStgSettings()
        {
            Bootstrap.Startup2.EnsureInitialized();
            s_Instance = new SharedStgSettings();
        }

        public static SharedStgSettings GetInstance()
        {
            return s_Instance;
        }

        /// <summary>
        /// Private, so GetInstance is the only way to obtain an instance.
        /// </summary>
        private SharedStgSettings()
        {
        }

        #region Persistency

        public void SaveToStg(StgNode node)
        {
        }

        public void LoadFromStg(StgNode node)
        {
        }

        #endregion

        public void Update()
        {
        }
    }
}
