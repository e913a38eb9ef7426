using System;
using System.IO;
using System.Reflection;

using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Common.Interfaces
{
    [ServiceImplementation(ServiceLocation.ClientServices, ServiceConfiguration.Singleton, typeof(RequestPrintDriverConfiguration))]
    public class RequestPrintDriverConfiguration : IDisposable
    {
        /// <summary>
        /// This enumeration controls the behavior of the printer.
        /// </summary>
        public enum FILENAMEOPTIONS
        {
            /// <summary>Suppress the warning messages displayed by the printer driver.
            /// When this option is used, you should set the default filename, the
            /// default input document, and the default output document because you
            /// will not be able to specify them interactively.</summary>
            NoPrompt = 0X0001,

            /// <summary>Use the specified filename for the output file.
            /// If this option is not specified, the printer configures itself to prompt
            /// for the filename.</summary>
            UseFileName = 0X0002,

            EmbedFonts = 0X0010,

            MultilingualSupport = 0X0080,

            PostProcessing = 0X00010000,

            EmbedStandardFonts = 0X200000,

            EmbedLicensedFonts = 0X400000,
        }

        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// PrinterName is used to identify the printer and therefore the tray icon.  There
        /// is also a registry key with this name.
        /// </summary>
        private const string PrinterName = "BelnoRen PDF Printer";

        /// <summary>
        /// ProgId is used to identify the primer driver COM object.  The bitness needs to match
        /// this process.
        /// </summary>
        private const string ProgId = "cdintfex.cdintfex.5.0";

        /// <summary>
        /// LicensedTo is used along with the license code value to configure the printer driver.
        /// </summary>
        private const string LicensedTo = "BelnoRen Corporation";

        /// <summary>
        /// PostProcessExe is the application called to file the printed file.  It will run in the
        /// same folder as this process.
        /// </summary>
        private const string PostProcessExe = "PelvaVio.Client.ScanReceived.exe";

        /// <summary>
        /// LicenseCode is provided by the printer driver vendor and is tied to the specific
        /// LicensedTo value.
        /// </summary>
        private const string LicenseCode = "YOUR_PRINTER_DRIVER_LICENSE_CODE";

        public RequestPrintDriverConfiguration()
        {
            //UnRegister the event in the dispose
            //Subscribe to event bus
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
        }

        #region IDisposable Members

        /// <summary>
        /// Unregisters from the event bus
        /// </summary>
        public void Dispose()
        {
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        #endregion

        /// <summary>
        /// Runs when the print-driver configuration topic is published on the event broker; the
        /// constructor subscribes this singleton and Dispose removes it.
        /// </summary>
        [EventSubscription("event://PelvaVio/PrintDriverConfiguration")]
        public void RunPrinterConfiguration(object sender, RequestPrintDriverConfigurationEventArgs args)
        {
            try
            {
                // A stored configured flag skips the work, except when the request comes from a
                // menu item, so the user can always force a reconfigure.
                if (IsPrinterConfigured() && !sender.GetType().Name.Equals("ToolStripMenuItem"))
                {
                    return;
                }

                // The driver is reached only through late-bound COM; every call below is by name,
                // so a misspelled member fails at run time, not at compile time.
                Type type = Type.GetTypeFromProgID(ProgId);

                // Activator.CreateInstance throws when the ProgID is not registered (type is
                // null); that case lands in the catch and clears the configured flag.
                object printer = Activator.CreateInstance(type);
                if (printer == null)
                {
                    Logger.Error(string.Format("Failed to configure {0}", PrinterName));
                    return;
                }

                // The scan folder must exist before it is handed to the driver as its default
                // output directory.
                string scanDir = ClientConstants.GetScanDirectory;
                if (!Directory.Exists(scanDir))
                {
                    Directory.CreateDirectory(scanDir);
                }

                type.InvokeMember("DriverInit", BindingFlags.InvokeMethod, null, printer, 
                    new object[] { PrinterName });
                type.InvokeMember("DefaultDirectory", BindingFlags.InvokeMethod, null, printer, 
                    new object[] { ClientConstants.GetScanDirectory });
                // The post-processing helper is resolved against this process's base directory, so
                // it must be deployed beside this assembly.
                type.InvokeMember("SetPrinterParamStr", BindingFlags.InvokeMethod, null, printer, 
                    new object[] { "PostProcessing", 
                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PostProcessExe) });
                type.InvokeMember("SetPrinterParamStr", BindingFlags.InvokeMethod, null, printer,
                    new object[] { "PrintDisabledMessage", "This file is already in PDF format.  In your PDF " +
                        "reader, click File >> Save As, save to the Documents\\Upload To BelnoRen folder and close your " +
                        "PDF reader. Then from the BelnoRen popup choose an upload option." });
                // EnablePrinter takes the licensee name and code as a pair; they must match each
                // other.
                type.InvokeMember("EnablePrinter", BindingFlags.InvokeMethod, null, printer, 
                    new object[] { LicensedTo, LicenseCode });
                // NoPrompt plus PostProcessing gives 0x0001 | 0x00010000 = 0x00010001: no dialogs,
                // and each output file goes to the helper set above.
                type.InvokeMember("FileNameOptionsEx", BindingFlags.InvokeMethod, null, printer, 
                    new object[] { (int) (FILENAMEOPTIONS.NoPrompt | FILENAMEOPTIONS.PostProcessing) });
                // The flag is stored only after every driver call has succeeded; any exception
                // above resets it to false so the next request retries.
                SetPrinterConfigured(true);
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Failed to configure the {0}. " + 
                    "Exception: {1}", PrinterName, ex.ToString()));
                SetPrinterConfigured(false);
            }
        }

        private static bool IsPrinterConfigured()
        {
            var configurationManagerEx = ServiceManager.Instance.Get<IConfigurationManagerEx>();

            IPropertyItem property = configurationManagerEx.GetUserProperty("Options",
                    "PrinterConfigured");
            // A missing property counts as not configured; a stored value that is not "True" or
            // "False" makes Boolean.Parse throw, and the caller's catch handles it.
            return property != null && Boolean.Parse(property.Value);
        }

        private static void SetPrinterConfigured(bool value)
        {
            var configurationManagerEx = ServiceManager.Instance.Get<IConfigurationManagerEx>();

            configurationManagerEx.SetUserProperty("Options",
                new PropertyItem("PrinterConfigured", value.ToString()));
        }
    }
}
