/*
 * Launches the scanning UI task by hand: a placeholder DocUpload is wrapped in a
 * DocUploadContextImpl and handed to the IUITaskFactory taken from ServiceManager. One entry point
 * starts with no attachments; the other first attaches one file found in the user's folders. In
 * both, the using block disposes the document once RunTask returns, and the completion callback
 * ignores its result.
 */
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core;
using PelvaVio.Core.Services;
using PelvaVio.Core.Status;
using PelvaVio.Core.Utils;
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Csla;

namespace PelvaVio.Client.Scanner.UI
{
    internal static class Test
    {
        private static DocUpload MakeDocument()
        {
            DocUpload document = DocUpload.New();
            
            document.Name = "Unnamed Document";
            document.Description = "[Enter the document description here.]";
            // A fresh id is used, so the document is not linked to any existing parent record.
            document.ParentId = UniqueId.New();
            
            return document;
        }

        public static void ScanningDialog_UITask()
        {
            using (DocUpload document = MakeDocument())
            {
                // Passes null as the first argument, an ImmediateQueue, the document, a caption
                // and two DynamicData values holding fixed sample text.
                DocUploadContextImpl context =
                    new DocUploadContextImpl(null,
                                             new ImmediateQueue(),
                                             document,
                                             "Attach Document to SAMPLE Invoice",
                                             new DynamicData("SAMPLE Invoice 2516 for $256.23 dated 4-Feb-2007"),
                                             new DynamicData("Auto Scan Title"));

                // Complete is registered as the callback for when the task finishes.
                ServiceManager.Instance.Get<IUITaskFactory>().RunTask(context, Complete);
            }
        }
        
        public static void ScanningDialog_UITaskPreScanned()
        {
            using (DocUpload document = MakeDocument())
            {
                DocUploadContextImpl context =
                    new DocUploadContextImpl(null,
                                             new ImmediateQueue(),
                                             document,
                                             "Attach Document to SAMPLE Invoice",
                                             new DynamicData("SAMPLE Invoice 2516 for $256.23 dated 4-Feb-2007"),
                                             new DynamicData("Auto Scan Title"));

                // Searches the Personal folder and all its subfolders for PDFs; only if none turn
                // up are JPGs under MyPictures searched.
                string[] files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "*.pdf", SearchOption.AllDirectories);
                if (files.Length == 0)
                    files = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "*.jpg", SearchOption.AllDirectories);
                // Reached only when both searches come back empty, so nothing runs without a file
                // to attach.
                if (files.Length == 0)
                    throw new ApplicationException("Failed to locate any valid files.");

                // Directory.GetFiles does not guarantee any order, so which file is picked can
                // vary between runs.
                string filepath = files[0];
                string name = Path.GetFileNameWithoutExtension(filepath);

                context.DocUpload.DocAttachments.Add(DocAttachment.New(filepath));
                // The document takes the attached file's name without extension, so "report.pdf"
                // yields "report".
                context.DocUpload.Name = name;

                ServiceManager.Instance.Get<IUITaskFactory>().RunTask(context, Complete);
            }
        }

        /// <summary>
        /// Empty handler: task completion results are not inspected.
        /// </summary>
        private static void Complete(object sender, TaskCompletedEventArgs args)
        {
        }
    }
}
