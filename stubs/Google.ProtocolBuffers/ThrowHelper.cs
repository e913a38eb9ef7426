// Stand-in for the Google.ProtocolBuffers library, written for this project: argument checks used
// by generated message and service code.
using System;

namespace Google.ProtocolBuffers
{
    public static class ThrowHelper
    {
        public static void ThrowIfNull(object value, string name)
        {
            if (value == null)
                throw new ArgumentNullException(name);
        }

        /// <summary>The exception a generated service dispatcher throws for a method name it does not know.</summary>
        public static Exception CreateMissingMethod(Type type, string methodName)
        {
            return new MissingMethodException(type.FullName, methodName);
        }
    }
}
