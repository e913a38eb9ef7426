// Written for this project (the BelnoRen client SDK did not come with the parts): the failures the
// SDK reports for an error reply of the vault's REST API. The codes are the HRESULTs of the BelnoRen
// exception catalogue (BelnoRen.Exceptions); the few kinds that callers catch get their own class.
using System;

namespace BelnoRen.Core
{
    /// <summary>
    /// A failure reported by the vault, carrying the server's error code. A reply may name a
    /// corrective link (for instance where to buy more clients): it is kept in Data["CorrectiveLink"].
    /// </summary>
    [Serializable]
    public class SVException : Exception
    {
        /// <summary>The server's code (an HRESULT of the BelnoRen catalogue).</summary>
        public int ErrorCode { get { return HResult; } }

        /// <summary>The corrective link the reply named, or null.</summary>
        public string CorrectiveLink
        {
            get { return Data.Contains("CorrectiveLink") ? Data["CorrectiveLink"] as string : null; }
        }

        public SVException(int hResult, string message)
            : base(message)
        {
            HResult = hResult;
        }

        protected SVException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The exception for <paramref name="hResult"/>: SV_AccessDenied (0xA1000001),
        /// SV_MaintenanceException (0xE1000009), SV_ObjectNotFound (0xE100000C), SV_GeneralFailure
        /// (0xE1007FFF or E_FAIL), else a plain SVException with that code.
        /// </summary>
        public static SVException CreateFromHResult(int hResult, string message)
        {
            switch (unchecked((uint)hResult))
            {
                case 0xA1000001: return new SV_AccessDenied(hResult, message);
                case 0xE1000009: return new SV_MaintenanceException(hResult, message);
                case 0xE100000C: return new SV_ObjectNotFound(hResult, message);
                case 0xE1007FFF:
                case 0x80004005: return new SV_GeneralFailure(hResult, message);
                default: return new SVException(hResult, message);
            }
        }
    }

    /// <summary>The user may not see or change the item (0xA1000001).</summary>
    [Serializable]
    public class SV_AccessDenied : SVException
    {
        public SV_AccessDenied(int hResult, string message) : base(hResult, message) { }
    }

    /// <summary>The server is down for maintenance (0xE1000009): callers retry later.</summary>
    [Serializable]
    public class SV_MaintenanceException : SVException
    {
        public SV_MaintenanceException(int hResult, string message) : base(hResult, message) { }
    }

    /// <summary>The item does not exist (0xE100000C).</summary>
    [Serializable]
    public class SV_ObjectNotFound : SVException
    {
        public SV_ObjectNotFound(int hResult, string message) : base(hResult, message) { }
    }

    /// <summary>The server failed for a reason of its own (0xE1007FFF, E_FAIL): callers retry.</summary>
    [Serializable]
    public class SV_GeneralFailure : SVException
    {
        public SV_GeneralFailure(int hResult, string message) : base(hResult, message) { }
    }
}
