using System;
namespace App.Configuration
{
    internal static class DateSettings
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static DateSettings()
        {
            // Runtime startup must run before setup check and reading the stored date text.
            Startup2.RuntimeBootstrap.hkx();
            Bootstrap.Startup2.EnsureInitialized();
            // DateTime.Parse throws FormatException if the stored text isn't a valid date, which
            // fails this type's initialization.
            ConfiguredDate = DateTime.Parse(Startup2.RuntimeBootstrap.hkr(0), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static System.DateTime ConfiguredDate;
    }
}
