/*
 * Holds four print-integration settings as plain settable properties for COM callers through
 * IPTPrintIntegration; none is validated or given a default beyond null and 0.
 */
using Intuit.Applications.PTDesktopSDK.Interface;
using Intuit.Applications.PTDesktopSDK.Properties;
using NLog;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Intuit.Applications.PTDesktopSDK
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("4AECF735-8BA0-414B-B167-0DC065805C1F")]
    public class PTPrintIntegration : IPTPrintIntegration
    {
        public string PrintIntegrationLocation
        {
            get;
            set;
        }

        /// <summary>
        /// An int, so it stays 0 until a caller assigns it.
        /// </summary>
        public int PrintIntegrationMessage
        {
            get;
            set;
        }

        public string PrintNamedEventDescription
        {
            get;
            set;
        }

        public string ProcessNameForWMCopyDataMsg
        {
            get;
            set;
        }
    }
}
