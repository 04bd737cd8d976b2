/*
 * Holds ten fixed feature identifiers as static read-only Guid fields. The static constructor
 * fills them once, the first time the type is used. It first runs
 * Bootstrap.Startup2.EnsureInitialized, then builds each Guid from the value that
 * Startup2.RuntimeBootstrap.hkr returns for a number. No other code assigns the fields, so every
 * reader sees the same ten values for the life of the process.
 */
using System;
using System.Runtime.CompilerServices;

namespace FeatureCatalog
{
    class FeatureIds
    {
        /// <summary>
        /// Set only by the static constructor, so reading it first triggers that constructor.
        /// </summary>
        public static readonly Guid FeatureKeyOne;

        public static readonly Guid FeatureKeyTwo;

        public static readonly Guid FeatureKeyThree;

        public static readonly Guid FeatureKeyFour;

        public static readonly Guid FeatureKeyFive;

        public static readonly Guid FeatureKeySix;

        public static readonly Guid FeatureKeySeven;

        public static readonly Guid FeatureKeyEight;

        public static readonly Guid FeatureKeyNine;

        public static readonly Guid FeatureKeyTen;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeatureIds()
        {
        }

        /// <summary>
        /// If any step throws here, the runtime turns it into a TypeInitializationException, and
        /// every later use of the type fails in the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static FeatureIds()
        {
            // Runs before the hkr calls below, so the bootstrap is ready when they read from it.
            Bootstrap.Startup2.EnsureInitialized();
            // The other nine fields are built the same way, each from its own number passed to
            // hkr.
            FeatureKeyOne = new System.Guid(Startup2.RuntimeBootstrap.hkr(7658));
            FeatureKeyTwo = new System.Guid(Startup2.RuntimeBootstrap.hkr(7738));
            FeatureKeyThree = new System.Guid(Startup2.RuntimeBootstrap.hkr(7818));
            FeatureKeyFour = new System.Guid(Startup2.RuntimeBootstrap.hkr(7898));
            FeatureKeyFive = new System.Guid(Startup2.RuntimeBootstrap.hkr(7978));
            FeatureKeySix = new System.Guid(Startup2.RuntimeBootstrap.hkr(8058));
            FeatureKeySeven = new System.Guid(Startup2.RuntimeBootstrap.hkr(8138));
            FeatureKeyEight = new System.Guid(Startup2.RuntimeBootstrap.hkr(8218));
            FeatureKeyNine = new System.Guid(Startup2.RuntimeBootstrap.hkr(8298));
            FeatureKeyTen = new System.Guid(Startup2.RuntimeBootstrap.hkr(8378));
        }
    }
}
