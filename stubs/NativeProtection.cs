// Stand-in for the native protection and licensing library that Interop.Native.NativeApi binds at
// run time (its library name is empty in this build). It is a licence service, so it always
// refuses: no session is ever opened.
using Interop.Native;

namespace NativeProtection
{
    internal static class ProtectionLibrary
    {
        /// <summary>Asks the service for a licence session; it refuses and gives no session id.</summary>
        public static NativeApi.JjRecord OpenSession(out uint sessionId)
        {
            sessionId = 0;
            return NativeApi.JjRecord.Refused;
        }
    }
}
