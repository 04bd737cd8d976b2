/*
 * Carries the details of one license between the session classes and their callers, through five
 * fields with get and set pairs. The setters do no checks. Strings start as null and numbers as 0
 * until they are set. LicenseManager.CreateLicenseInfo fills the number, host and feature id, then
 * gives the object to a session's LicenceInfo method, which may fill it further.
 */
using System.Runtime.CompilerServices;

namespace LicenseModel
{
    class LicenseInfo
    {
        /// <summary>
        /// Only SetSource writes it. CreateLicenseInfo does not set it, so there it stays null.
        /// </summary>
        private IoRecord source;

        private string number;

        private string host;

        /// <summary>
        /// Filled from the session's FeatureId(). Network sessions give the feature number they
        /// were made for.
        /// </summary>
        private int featureId;

        /// <summary>
        /// Starts at 0 and changes only through SetFlags.
        /// </summary>
        private int flags;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IoRecord GetSource()
        {
            return this.source;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSource(IoRecord value)
        {
            this.source = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetNumber()
        {
            return this.number;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNumber(string value)
        {
            this.number = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHost()
        {
            return this.host;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHost(string value)
        {
            this.host = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFeatureId()
        {
            return this.featureId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFeatureId(int value)
        {
            this.featureId = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFlags()
        {
            return this.flags;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFlags(int value)
        {
            this.flags = value;
        }
    }
}
