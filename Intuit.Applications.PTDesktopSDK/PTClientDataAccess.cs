/*
 * Holds a single COM-visible Boolean about client access, read and written through
 * IPTClientDataAccess.
 */
using System;
using System.Runtime.InteropServices;
using Intuit.Applications.PTDesktopSDK.Interface;

namespace Intuit.Applications.PTDesktopSDK
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("706AC4DA-09CD-4983-8872-5B121C066B21")]
    public class PTClientDataAccess : IPTClientDataAccess
    {
        /// <summary>
        /// Starts as false, the Boolean default, until a caller sets it.
        /// </summary>
        private Boolean _ClientAccessGranted;

        public Boolean ClientAccessGranted
        {
            get { return _ClientAccessGranted; }
            set { _ClientAccessGranted = value; }
        }
    }
}
