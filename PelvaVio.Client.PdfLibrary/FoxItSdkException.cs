/*
 * Turns integer status codes from the PDF SDK into exceptions. Assert returns any non-negative
 * code unchanged and throws for a negative one, whose message comes from GetDescription and whose
 * HResult is the code itself. Exceptions built from a plain message carry HResult -1, the generic
 * error code.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace PelvaVio.Client.PdfLibrary
{
    [Serializable]
    public class FoxItSdkException : Win32Exception
    {
        internal const int E_OK = 0; ///< Common success.
        internal const int E_BADPARAM = -9; ///< Bad parameter.
        /// <summary>
        /// E_NODATA and E_UNSUPPORTED match the -14 and -16 entries in GetDescription.
        /// </summary>
        internal const int E_NODATA = -14;
        internal const int E_UNSUPPORTED = -16;

        protected FoxItSdkException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public FoxItSdkException(string error)
            : base(error)
        {
            // -1 marks a message-only error, matching the generic "any kind" code.
            HResult = -1;
        }

        internal FoxItSdkException(string error, Exception innerException)
            : base(error, innerException)
        {
            HResult = -1;
        }

        internal FoxItSdkException(int error)
            : base(GetDescription(error))
        {
            // Keeps the SDK code in HResult, so new FoxItSdkException(-6) has the message
            // "Incorrect password." and HResult -6.
            HResult = error;
        }

        public static string GetDescription(int error)
        {
            switch (error)
            {
                case 0: return "Success.";
                case -1: return "Common error for any kind.";
                case -2: return "Invalid Foxit PDF SDK manager.";
                case -3: return "Invalid module or module uninitialized.";
                case -4: return "The function can't be recovered.";
                case -5: return "Memory out of memory.";
                case -6: return "Incorrect password.";
                case -7: return "Data format error.";
                case -8: return "File access error, cannot read or write file data.";
                case -9: return "Parameter error.";
                case -10: return "License authorization error.";
                case -11: return "Callback functions in handler are error.";
                case -12: return "Unknown security handler or cannot find availably one.";
                case -13: return "Incorrect certificate or its data error.";
                case -14: return "Data cannot be found. ";
                case -15: return "Invalid object type. ";
                case -16: return "Some features are not implemented, cannot be used, usually for user-side callback functions. ";
                case -17: return "Contents are not parsed. ";
                case -18: return "State is error or unknown. ";
                case -19: return "Buffer is overflow, need more space. ";
                case -20: return "Data or values conflict. ";
                case -21: return "Data not ready. ";
                case -22: return "Memory is rebuilded. ";
                // Any code outside 0 to -22, including positive ones, gets this generic message.
                default: return "An error occurred while processing this PDF.";
            }
        }

        /// <summary>
        /// Lets the debugger step over this helper, so it stops in the caller rather than inside
        /// it.
        /// </summary>
        [DebuggerNonUserCode]
        public static int Assert(int error)
        {
            // Zero and positive values count as success, so calls can be wrapped inline: Assert(3)
            // returns 3, while Assert(-9) throws with "Parameter error.".
            if (error < 0)
                throw new FoxItSdkException(error);
            return error;
        }
    }
}
