using System;
using System.Security.Principal;

namespace PelvaVio.Client.Communications
{
    /// <summary>
    /// The current user as it appears in the local service's endpoint name: the user's SID, or
    /// where there are no SIDs (Mono on Unix, whose WindowsIdentity token is the user id) the
    /// numeric user id.
    /// </summary>
    public class ServiceUserIdentity
    {
        private readonly string _value;

        public ServiceUserIdentity()
        {
            using (WindowsIdentity me = WindowsIdentity.GetCurrent())
            {
                _value = new ServiceUserIdentity(me)._value;
            }
        }

        /// <summary>The given user (e.g. an RPC caller), in the same form.</summary>
        public ServiceUserIdentity(WindowsIdentity identity)
        {
            _value = Environment.OSVersion.Platform == PlatformID.Unix ? identity.Token.ToString() : identity.User.Value;
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
