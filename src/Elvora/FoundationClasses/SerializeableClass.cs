using System;
using Elvora.FoundationClasses.Diagnostics;

namespace Elvora.FoundationClasses
{
    /// <summary>
    /// The serialization of the program's objects: the key they are written under, and the
    /// plug-ins that resolve the types named in serialized data.
    /// </summary>
    public class SerializeableClass
    {
        private static readonly SerializeableClass instance = new SerializeableClass();

        public static SerializeableClass Instance
        {
            get { return instance; }
        }

        public string SerializationKey
        {
            get { return "Elvora"; }
        }

        public event ResolveEventHandler TypeResolve;

        /// <summary>Writes to the log how many plug-ins resolve serialized types.</summary>
        public void LogPlugin()
        {
            int count = TypeResolve == null ? 0 : TypeResolve.GetInvocationList().Length;
            ApplicationLogger.Write(new TaskRecord(null, new TaskIdentity(SerializationKey), count + " plug-in(s) resolve serialized types.", TaskState.Message, null, null));
        }
    }
}
