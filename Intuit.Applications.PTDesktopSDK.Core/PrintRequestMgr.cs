/*
 * Hands a printed file to another desktop application. ExecutePrintRequest looks up the target's
 * AppInfo and stops with false if it is unknown or print integration is off. Otherwise it copies
 * the file into the target's print integration folder, writes an XML metadata file beside it,
 * signals a named system event if one is configured, and posts the new path through WM_COPYDATA to
 * each matching process. The file is moved before the metadata is saved, so PDFLocation records
 * the new path. Apart from the static logger, no state is kept between calls.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using NLog;
using Intuit.Applications.PTDesktopSDK.Core.IntegrationCache;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    class PrintRequestMgr
    {
        private static Logger _Logger = LogManager.GetCurrentClassLogger();
        
		[DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern bool SendMessage(int hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns early when no event name is configured. Otherwise it opens or creates an
        /// initially unsignaled auto-reset event, sets it once and disposes the handle. Any
        /// exception is only logged, so ExecutePrintRequest still goes on to send the message.
        /// </summary>
        internal void SetSystemEvent(AppInfo appInfo)
        {
            // Check if we need to set event
            if (String.IsNullOrEmpty(appInfo.PrintNamedSystemEventName))
                return;

            try
            {
                // BuiltinUsersSid is a well-known SID that needs no domain, so the domain argument
                // is null.
                SecurityIdentifier uSid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

                // Create an Eventwaithandle access that allows modify but not full control. Also need Synchronize to wait on the event.
                // http://msdn.microsoft.com/en-us/library/8azc14k8.aspx
                EventWaitHandleAccessRule rule = new
                EventWaitHandleAccessRule(uSid, EventWaitHandleRights.Modify | EventWaitHandleRights.Synchronize, AccessControlType.Allow);

                // Add rule to system event.
                EventWaitHandleSecurity ewhSecurityEvent = new EventWaitHandleSecurity();
                ewhSecurityEvent.AddAccessRule(rule);

                bool created;
                // The access rule applies only when this call creates the event (created is true);
                // an existing event keeps its own security.
                using (EventWaitHandle waitHandleGlobalEvent = new
                EventWaitHandle(false, EventResetMode.AutoReset, appInfo.PrintNamedSystemEventName, out created, ewhSecurityEvent))
                {
                    // Set system event.
                    waitHandleGlobalEvent.Set();
                }
            }
            catch (Exception exception)
            {
                _Logger.Error("Exception encountered sending Print Named Event ", exception);
            }
        }

        /// <summary>
        /// Copies msg into unmanaged UTF-16 memory and describes it with a COPYDATASTRUCT. For
        /// example, "C:\a.pdf" has 8 chars, so cbData is 16 bytes and no terminator is counted. The
        /// struct is marshalled into its own block, then sent. Errors are logged, never rethrown,
        /// so callers cannot tell whether the send worked.
        /// </summary>
        private void SendString(IntPtr hWnd, int wParam, string msg)
        {
            try
            {
                // https://stackoverflow.com/questions/6878177/c-sharp-equivalent-for-sendmessagewm-copydata-try-running-demo-and-winspy-ex
                IntPtr sarr = Marshal.StringToHGlobalUni(msg);
                SDKConstants.COPYDATASTRUCT cds;
                cds.dwData = IntPtr.Zero;
                cds.cbData = msg.Length * 2;
                cds.lpData = sarr;

                IntPtr ptrCopyData = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
                Marshal.StructureToPtr(cds, ptrCopyData, false);

                // SendMessage is synchronous, so this call waits until the target window has
                // handled the message.
                SendMessage((int)hWnd, (int)SDKConstants.WM_COPYDATA, (IntPtr)wParam, ptrCopyData);
            }
            catch (Exception exception)
            {
                _Logger.Error("Exception encountered sending wm_copydata message", exception);
            }
        }
        
        /// <summary>
        /// The element gets no prefix and no namespace. The value goes in as a text node, so markup
        /// characters in it are escaped when saved.
        /// </summary>
        private void addDataToPrintInformation(XmlDocument doc, XmlElement printInformationElement, String name, String value)
        {
            XmlElement node = doc.CreateElement("", name, "");

            XmlText nodeText = doc.CreateTextNode(value);
            node.AppendChild(nodeText);
            printInformationElement.AppendChild(node);
        }

        /// <summary>
        /// Tries at most retryCount times and stops as soon as the file is gone. A successful
        /// delete costs one more pass, which finds the file missing and breaks. A failed delete
        /// waits one second. With the default of 5, a locked file is given up after about 5
        /// seconds, with no error raised. A retryCount of 0 does nothing.
        /// </summary>
        private void cleanUpFile(String fileName, int retryCount = 5)
        {
            for (int retries = 0; retries < retryCount; retries++)
            {
                try
                {
                    if (System.IO.File.Exists(fileName))
                    {
                        System.IO.File.Delete(fileName);
                    }
                    else
                    {
                        break;
                    }
                }
                catch
                {
                    //"The file is currently in a locked by another process. "
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Saves the meta data.
        /// </summary>
        /// <param name="callingApplication">The calling application.</param>
        /// <param name="tempFile">The temp file.</param>
        /// <param name="taxType">Type of the tax.</param>
        /// <param name="clientID">The client ID.</param>
        /// <param name="firmName">Name of the firm.</param>
        /// <param name="firmNumber">The firm number.</param>
        /// <param name="clientMultiGUID">The client multi GUID.</param>
        /// <param name="taxReturnType">Type of the tax return.</param>
        /// <returns>Filename with metadata XML Path.</returns>
        public String SaveMetaData(ProductType callingApplication, String tempFile, TaxType taxType, String clientID, String firmName, String firmNumber, String clientMultiGUID, String taxReturnType)
        {
            // change temp file extension to .xml
            String metaDataFileName = System.IO.Path.ChangeExtension(tempFile, ".xml");

            // For example, "C:\p\out.pdf" maps to "C:\p\out.xml". Any stale copy is removed before
            // the new document is saved.
            cleanUpFile(metaDataFileName);

            // create document
            XmlDocument metaDataDocument = new XmlDocument();

            // create XML Declaration
            XmlDeclaration xmldecl;
			
            // DocumentElement is still null here, so InsertBefore simply adds the declaration, and
            // the root appended next follows it.
            xmldecl = metaDataDocument.CreateXmlDeclaration("1.0", "utf-8", null);

            // create RootElement.
            XmlElement root = metaDataDocument.CreateElement("PrintInformation");

            // insert the declaration.
            metaDataDocument.InsertBefore(xmldecl, metaDataDocument.DocumentElement);

            // append child nodes for Print information.
            metaDataDocument.AppendChild(root);
            XmlElement printInformationNode = metaDataDocument.DocumentElement;

            // Eight children are written in a fixed order; the enum values are stored by their
            // ToString names.
            addDataToPrintInformation(metaDataDocument, printInformationNode, "SourceApplication", callingApplication.ToString());
            addDataToPrintInformation(metaDataDocument, printInformationNode, "PDFLocation", tempFile);
            addDataToPrintInformation(metaDataDocument, printInformationNode, "TaxType", taxType.ToString());
            addDataToPrintInformation(metaDataDocument, printInformationNode, "ClientID", clientID);
            addDataToPrintInformation(metaDataDocument, printInformationNode, "FirmName", firmName);
            addDataToPrintInformation(metaDataDocument, printInformationNode, "FirmNumber", firmNumber);
            addDataToPrintInformation(metaDataDocument, printInformationNode, "ClientMultiGUID", clientMultiGUID);
            addDataToPrintInformation(metaDataDocument, printInformationNode, "PrintReturnType", taxReturnType);

            // I/O errors from Save are not caught and reach ExecutePrintRequest's caller.
            metaDataDocument.Save(metaDataFileName);

            return metaDataFileName;
        }

        /// <summary>
        /// Errors from the copy or from SaveMetaData propagate, while SetSystemEvent and SendString
        /// swallow theirs.
        /// </summary>
        public bool ExecutePrintRequest(ProductType callingApplication, String tempFile, String sendToAppId, TaxType taxType, String clientID, String firmName, String firmNumber, String clientMultiGUID, String returnType)
        {
            AppInfoController controller = new AppInfoController(); 
            AppInfo sendToAppInfo = controller.GetAppInfoByAppId(sendToAppId, callingApplication);

            if (sendToAppInfo == null) 
            {
                return false;
            }

            if (!sendToAppInfo.PrintIntegration)
            {
                return false;
            }

            // Moving file to location specified.
            tempFile = MoveFileToPrintIntegrationLocation(sendToAppInfo, tempFile);

            // Save metadata.
            SaveMetaData(callingApplication, tempFile, taxType, clientID, firmName, firmNumber, clientMultiGUID, returnType);
            
            // activates the print integration.
            SetSystemEvent(sendToAppInfo);
            // The overall result depends only on whether a target process was found, not on the
            // event.
            return SendPrintMessage(sendToAppInfo, tempFile);
        }

        /// <summary>
        /// With no ProcessName configured, nothing is sent and the result is true. Otherwise the
        /// result is true only when at least one process with that name is running.
        /// </summary>
        private bool SendPrintMessage(AppInfo appInfo, string tempFile)
        {
            bool success = true;
            if (!String.IsNullOrEmpty(appInfo.ProcessName))
            {
                success = false;
                System.Diagnostics.Process[] processList = System.Diagnostics.Process.GetProcessesByName(appInfo.ProcessName);
                foreach (System.Diagnostics.Process proc in processList)
                {
                    // The caller's message code goes through as wParam, and success counts the
                    // process even when the send failed inside SendString or MainWindowHandle is
                    // zero.
                    SendString(proc.MainWindowHandle, (int)SDKConstants.WM_COPYDATA, tempFile);
                    success = true;
                }
            }
            return success;
        }

        private String MoveFileToPrintIntegrationLocation(AppInfo appInfo, String tempFile)
        {
            // Only the file name is kept, so the copy lands directly in the integration folder
            // under the same name.
            String fileName = System.IO.Path.GetFileName(tempFile);     // get the file name
            AppInfoController.CreatePrintIntegrationDirIfNeeded(appInfo.PrintIntegrationLocation);
            String newFileName = System.IO.Path.Combine(appInfo.PrintIntegrationLocation, fileName);
            // Clears any earlier file of that name; Copy with overwrite true then replaces
            // whatever is left.
            cleanUpFile(newFileName);
            System.IO.File.Copy(tempFile, newFileName, true);
            // The source is removed only after the copy succeeds, so a failed copy leaves the
            // original in place.
            cleanUpFile(tempFile);
            return newFileName;
        }
    }
}
