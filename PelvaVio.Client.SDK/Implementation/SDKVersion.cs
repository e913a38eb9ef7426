using System.Runtime.InteropServices;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.SDK.Implementation.ObjectModel;

namespace PelvaVio.Client.SDK.Implementation
{
    /// <summary>
    /// This is the COM Object entry point.  The System.Runtime.InteropServices attribates
    /// are used to override the default .Net behavior.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class SDKVersion : ComInstanceBase, ISDKVersion
    {
        #region ISDKVersion Members

        /// <summary>
        /// Fixed SDK version reported to COM callers as 2.2; scripts can compare it to detect which
        /// features are present.
        /// </summary>
        public int Major

        {
            get
            {
                return 2;
            }
        }

        public int Minor
        {
            get
            {
                return 2;
            }
        }

        #endregion
    }
}
