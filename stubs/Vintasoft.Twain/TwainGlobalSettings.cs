// Stand-in for the Vintasoft TWAIN SDK (a device), written for this project: its registration, which refuses every code.
using System;

namespace Vintasoft.Twain
{
    /// <summary>
    /// The SDK's registration. The stand-in has no way to check a registration code, so it accepts
    /// none: every Register call is refused, as an unregistered SDK would refuse to start.
    /// </summary>
    public class TwainGlobalSettings
    {
        public void Register(string user, string email, string registrationCode)
        {
            throw new TwainException(string.Format("The registration code for '{0}' is not valid.", user));
        }
    }

    public class TwainException : Exception
    {
        public TwainException(string message) : base(message) { }
    }
}
