/*
 * Hands a printed return from one tax program to another registered application.
 * ExecutePrintRequest looks up the target's AppInfo and returns false if there is none or its
 * print integration is off. Otherwise it copies the file into the target's print-integration
 * folder, writes an XML metadata file beside it, sets a named event and sends the file path to
 * each running process with the configured name. The file and metadata are written before either
 * signal is sent, so a listener woken by the event or message can find both.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Xml;

using Intuit.Applications.PTDesktopSDK.Core.IntegrationCache;

using NLog;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    class PrintRequestMgr
    {
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern bool SendMessage(int hWnd, int wMsg, IntPtr wParam, IntPtr lParam);
        private static Logger _Logger = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// Creates or opens the auto-reset event that AppInfo names, with an access rule giving
        /// Builtin Users synchronize and modify rights, and sets it once. It does nothing when no
        /// name is configured, and errors are only logged.
        /// </summary>
        internal void SetSystemEvent(AppInfo appInfo)
            {
            if (String.IsNullOrEmpty(appInfo.PrintNamedSystemEventName))
                {
                return; // if we have no name then we have nothing to do here.
                }
            try
                {
                var sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                var rule = new EventWaitHandleAccessRule(sid, EventWaitHandleRights.Synchronize | EventWaitHandleRights.Modify, AccessControlType.Allow);
                var ewhs = new EventWaitHandleSecurity();
                ewhs.AddAccessRule(rule);

                // blah reports whether this call created the event; it is not read, since Set
                // works either way.
                bool blah;
                using (EventWaitHandle ewh = new EventWaitHandle(false, EventResetMode.AutoReset, appInfo.PrintNamedSystemEventName, out blah, ewhs))
                    {
                    ewh.Set();
                    }
                }
            catch (Exception ex)
                {
                _Logger.Error<Exception>("Exception encountered sending Print Named Event ", ex);
                }
            }
        
        /// <summary>
        /// Copies msg into unmanaged memory as UTF-16 and passes it in a COPYDATASTRUCT whose
        /// cbData is the byte count, two per character, so a 20-character path gives 40.
        /// </summary>
        private void SendString(IntPtr hWnd, int wParam, string msg)
            {
            try
                {
                IntPtr stringBuffer = Marshal.StringToHGlobalUni(msg);
                SDKConstants.COPYDATASTRUCT cds;
                cds.dwData = IntPtr.Zero;
                cds.cbData = msg.Length * 2;
                cds.lpData = stringBuffer;
                // SendMessage takes the structure by pointer, so it is copied into its own
                // unmanaged block first.
                IntPtr cds_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
                Marshal.StructureToPtr(cds, cds_ptr, false);
                SendMessage(hWnd.ToInt32(), 0x4A, (IntPtr)wParam, cds_ptr);
                }
            catch (Exception ex)
                {
                _Logger.Error<Exception>("Exception encountered sending wm_copydata message", ex);
                }
            }

        private void addDataToPrintInformation(XmlDocument doc, XmlElement printInformationElement, string name, string value)
            {
            XmlElement elem = doc.CreateElement(String.Empty, name, String.Empty);
            XmlText text = doc.CreateTextNode(value);
            elem.AppendChild(text);
            printInformationElement.AppendChild(elem);
            }

        /// <summary>
        /// Tries up to retryCount times to delete the file and returns as soon as it no longer
        /// exists. After a successful delete, the next pass sees the file gone and returns. Any
        /// exception waits one second before the next try. After the last failure it returns
        /// quietly, so callers can't tell whether the file is gone. A retryCount of 0 does nothing.
        /// </summary>
        private void cleanUpFile(string fileName, int retryCount = 5)
        {
            for (int fileRemoveCounter = 0; fileRemoveCounter < retryCount; fileRemoveCounter++)
            {
                try
                {
                    if(System.IO.File.Exists(fileName))
                    {
                        System.IO.File.Delete(fileName);
                    }
                    else
                    {
                        return;
                    }
                }
                catch
                {
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Writes the XML next to tempFile under the same name, so C:\Print\R1.pdf gives
        /// C:\Print\R1.xml, after removing any old one. The path of that file is returned.
        /// </summary>
        public string SaveMetaData(ProductType callingApplication, string tempFile, TaxType taxType, string clientID, string firmName, string firmNumber, string clientMultiGUID, string taxReturnType)
            {
            // Make the filename be .xml instead of .pdf but save it in the same spot
            string tempMetaFile = System.IO.Path.ChangeExtension(tempFile, ".xml");
            cleanUpFile(tempMetaFile);
            
            XmlDocument docWrite = new XmlDocument();
            XmlDeclaration xmldecl = docWrite.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement printInformation = docWrite.CreateElement("PrintInformation");
            // DocumentElement is still null here, so the declaration is simply appended and ends
            // up ahead of the root added next.
            docWrite.InsertBefore(xmldecl, docWrite.DocumentElement);
            docWrite.AppendChild(printInformation);
            // Each value becomes one child element in this fixed order, with enums written by
            // name.
            addDataToPrintInformation(docWrite, printInformation, "SourceApplication", callingApplication.ToString());
            addDataToPrintInformation(docWrite, printInformation, "PDFLocation", tempFile);
            addDataToPrintInformation(docWrite, printInformation, "TaxType", taxType.ToString());
            addDataToPrintInformation(docWrite, printInformation, "ClientID", clientID);
            addDataToPrintInformation(docWrite, printInformation, "FirmName", firmName);
            addDataToPrintInformation(docWrite, printInformation, "FirmNumber", firmNumber);
            addDataToPrintInformation(docWrite, printInformation, "ClientMultiGUID", clientMultiGUID);
            addDataToPrintInformation(docWrite, printInformation, "PrintReturnType", taxReturnType);

            docWrite.Save(tempMetaFile);
            return tempMetaFile;
            }
        /// <summary>
        /// Executes a print request from application to application
        /// </summary>
        public bool ExecutePrintRequest(ProductType callingApplication, string tempFile, string sendToAppId, TaxType taxType, string clientID, string firmName, string firmNumber, string clientMultiGUID, string returnType)
            {
            AppInfoController appController = new AppInfoController();
            AppInfo appInfo = appController.GetAppInfoByAppId(sendToAppId, callingApplication);
            // Both checks return before any file is touched.
            if (appInfo == null)
                {
                return false;
                }

            if(appInfo.PrintIntegration == false)
                {
                return false;
                }
            
            // tempFile now points at the copy, so the metadata and the message both name the file
            // the target will read.
            tempFile = MoveFileToPrintIntegrationLocation(appInfo, tempFile);

            SaveMetaData(callingApplication, tempFile, taxType, clientID, firmName, firmNumber, clientMultiGUID, returnType);
            SetSystemEvent(appInfo);
            return SendPrintMessage(appInfo, tempFile);
            }

        /// <summary>
        /// Returns true when no process name is configured. Otherwise it returns true only if at
        /// least one process with that name was found. Each process is sent the path, whatever
        /// SendString's outcome.
        /// </summary>
        private bool SendPrintMessage(AppInfo appInfo, string tempFile)
            {
            bool retval = true;
            if (String.IsNullOrEmpty(appInfo.ProcessName) == false)
                {
                // Find process of External App
                retval = false;
                Process[] processes = System.Diagnostics.Process.GetProcessesByName(appInfo.ProcessName);
                foreach (Process process in processes)
                    {
                    SendString(process.MainWindowHandle, 0x4A, tempFile);
                    retval = true;
                    }
                }

            return retval;
            }

        /// <summary>
        /// Creates the folder if needed, clears any file of the same name there, copies with
        /// overwrite, then deletes the original. The copy is not wrapped in a try, so if it throws,
        /// the original stays and the exception reaches ExecutePrintRequest's caller.
        /// </summary>
        private string MoveFileToPrintIntegrationLocation(AppInfo appInfo, string tempFile)
            {
            var targetFileName = System.IO.Path.GetFileName(tempFile);
            AppInfoController.CreatePrintIntegrationDirIfNeeded(appInfo.PrintIntegrationLocation);

            var newFile = System.IO.Path.Combine(appInfo.PrintIntegrationLocation, targetFileName);
            cleanUpFile(newFile);
            System.IO.File.Copy(tempFile, newFile, true);
            cleanUpFile(tempFile);
            
            return newFile;
            }
        }
    }
