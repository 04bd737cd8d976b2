using System;

namespace Elvora.ApplicationPlatform.Errors
{
    /// <summary>A failure of the platform told to the user in its own words.</summary>
    public class ApplicationPlatformException : Exception
    {
        public ApplicationPlatformException(string message)
            : base(message)
        {
        }
    }
}
