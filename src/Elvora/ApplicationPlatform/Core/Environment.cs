/*
 * Owns one PersistenceVault and one UserInterfaceManager, created with the instance and never
 * replaced. The static CurrentEnvironment is assigned by the code that creates the environment and
 * stays null until then.
 */
namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>The running platform's environment.</summary>
    public class Environment
    {
        private readonly PersistenceVault persistenceVault = new PersistenceVault();
        private readonly UserInterfaceManager userInterfaceManager = new UserInterfaceManager();

        public static Environment CurrentEnvironment { get; set; }

        public PersistenceVault PersistenceVault
        {
            get { return persistenceVault; }
        }

        public UserInterfaceManager UserInterfaceManager
        {
            get { return userInterfaceManager; }
        }

        /// <summary>The running application's host.</summary>
        public ApplicationHost ApplicationHost
        {
            // Reads the static ApplicationHost.Current, so every environment returns the same
            // host.
            get { return ApplicationHost.Current; }
        }
    }
}
