// Stand-in for the Csla library (3.x API), written for this project.
using System;
using System.Runtime.Serialization;

namespace Csla.Validation
{
    /// <summary>
    /// Thrown by Save when the object breaks a rule; the message lists the broken rules.
    /// </summary>
    [Serializable]
    public class ValidationException : Exception
    {
        internal ValidationException(string message)
            : base(message)
        {
        }

        protected ValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
