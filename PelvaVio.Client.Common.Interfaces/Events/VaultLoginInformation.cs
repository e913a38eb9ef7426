/*
 * Holds a username and password as the data of a login-request event. VaultLoginEventArgs starts
 * each request with an empty VaultLoginInformation and carries a Cancel reason beside it.
 */
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class VaultLoginInformation
    {
        private string _username;
        private string _password;

        public VaultLoginInformation()
        {
        }

        public string Username 
        { 
            get { return _username; }
            set { _username = value; }
        }
        
        public string Password 
        {
            get { return _password; }
            set { _password = value; }
        }
    }

    public class VaultLoginEventArgs : DataEventArgs<VaultLoginInformation>
    {
        public const string EventTopic = "event://PelvaVio/LoginRequest";

        /// <summary>
        /// Stays ReasonForCancel.None until some code sets Cancel to another value.
        /// </summary>
        private ReasonForCancel _cancel = ReasonForCancel.None;

        /// <summary>
        /// Passes a fresh VaultLoginInformation to the base, so Username and Password start out
        /// null.
        /// </summary>
        public VaultLoginEventArgs() : base(new VaultLoginInformation())
        {
        }

        public ReasonForCancel Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }
}
