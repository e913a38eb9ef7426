/*
 * Exercises the scanner layer through the services of an out-of-process signed-in client. The
 * tests cover device listing failing at the TWAIN licence check and how the Options scanner page
 * shows that, settings saved per scanner, and scanned pages assembled into a single PDF. The
 * SignedInClient field is created for each test instance and disposed in Dispose, so every test
 * runs with services loaded. AddScannedPage makes blank TIFF pages like the scanner's output.
 * AllControls walks a control tree so assertions can find controls without knowing the layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BelnoRen.Client;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Scanner.Implementation;
using PelvaVio.Client.Scanner.Interfaces;
using PelvaVio.Client.Scanner.UI;
using PelvaVio.Core.Services;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The scanner screens (049) as the program loads them (Load.Profile.OutOfProc.Test: the TWAIN
    /// back end of 046, the page collection and the Options dialog's scanner page): the scanner
    /// list stops at the TWAIN SDK's licence check, as it must without a registration code; the
    /// scanner settings are kept per scanner; scanned pages become one PDF.
    /// </summary>
    [Collection("Services")]
    public class ScannerUITests : IDisposable
    {
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.OutOfProc);

        public void Dispose()
        {
            _client.Dispose();
        }

        [Fact]
        public void OptionsScannerPageShowsThatTheScannerListStopsAtTheTwainLicenceCheck()
        {
            // ToList enumerates Devices so the failure happens inside Assert.Throws; the licence
            // message is carried by the inner exception.
            var error = Assert.Throws<ScanConnectFailureException>(() => ServiceManager.Get<IScanController>().Devices.ToList());
            Assert.Contains("registration code", error.InnerException.Message);

            // Publishing the request collects the Options dialog sections from their subscribers,
            // and exactly one must be the scanner tab.
            IOptionsDlgItem section = OptionsDlgItemRequestEventArgs.Publish(this).Single(i => i.TabName == "Scanner Settings");
            using (Control page = section.Construct(null))
            {
                string text = string.Join("\n", AllControls(page).Select(c => c.Text));
                Assert.Contains("No Scanner Found", text);
                // The page repeats the controller's own failure message, and its only combo box is
                // disabled.
                Assert.Contains(error.Message, text);
                Assert.False(AllControls(page).OfType<ComboBox>().Single().Enabled);
                // nothing was edited, so committing stores nothing and succeeds
                section.CommitChanges(null, page);
            }
        }

        [Fact]
        public void SettingsEditedOnTheScannerPanelAreSavedUnderThatScannerOnly()
        {
            IScanSource front = new TwainScanner(0, "Front Desk");
            // The second name contains a slash; the last assertion shows this scanner's settings
            // stay apart from the first one's.
            IScanSource back = new TwainScanner(1, "Back/Office");
            int backResolution = back.Options.Resolution;

            // Edits go into front.Options through the panel's controls, and Save then persists
            // them.
            using (var panel = new Scanner.UI.Options.ScannerSettings(front.Options))
            {
                AllControls(panel).OfType<NumericUpDown>().Single().Value = 300;
                CheckedListBox options = AllControls(panel).OfType<CheckedListBox>().Single();
                options.SetItemChecked(options.Items.IndexOf("Enable duplex scanning"), true);
                ComboBox imageType = AllControls(panel).OfType<ComboBox>().Single();
                imageType.SelectedIndex = PixelType.Color;
            }
            front.Options.Save();

            // A new TwainScanner with the same index and name rereads what was saved.
            IScanOptions reread = new TwainScanner(0, "Front Desk").Options;
            Assert.Equal(300, reread.Resolution);
            Assert.True(reread.DuplexEnabled);
            Assert.Equal(PixelType.Color, reread.PixelType);
            Assert.Equal(backResolution, new TwainScanner(1, "Back/Office").Options.Resolution);
        }

        [Fact]
        public void ScannedPagesBecomeOnePdfWithEachPageRotatedAsAsked()
        {
            IImageCollection pages = ServiceManager.Get<IImageCollection>();
            try
            {
                AddScannedPage(pages, 300, 200);
                AddScannedPage(pages, 300, 200);
                // Rotate takes a page index and an angle: 90 turns the second 300×200 page into
                // the 200×300 media box checked below, while 45 is refused.
                pages.Rotate(1, 90);
                Assert.Throws<InvalidRotationAngleException>(() => pages.Rotate(0, 45));

                string pdf;
                using (var stream = new MemoryStream())
                {
                    pages.SavePdfTo("Invoice 2516", "Ann (ann@firm.example)", stream);
                    // ISO-8859-1 maps each byte to exactly one char, so binary PDF content
                    // survives the conversion to a string for the Contains checks.
                    pdf = Encoding.GetEncoding("ISO-8859-1").GetString(stream.ToArray());
                }

                Assert.StartsWith("%PDF-", pdf);
                Assert.Contains("/Count 2", pdf);
                Assert.Contains("/MediaBox [0 0 300 200]", pdf);
                Assert.Contains("/MediaBox [0 0 200 300]", pdf);
                Assert.Contains("/Title (Invoice 2516)", pdf);
                // The parentheses in the author are escaped with backslashes, as PDF literal
                // strings require.
                Assert.Contains("/Author (Ann \\(ann@firm.example\\))", pdf);
            }
            finally
            {
                // Runs in finally, so the pages are removed even when an assertion fails; the
                // count check after it confirms this.
                pages.Clear();
            }
            Assert.Equal(0, pages.Count);
        }

        /// <summary>What the Attach dialog does with a page the scanner hands over: a TIFF temp file.</summary>
        private static void AddScannedPage(IImageCollection pages, int width, int height)
        {
            // The extension is the format's name as given by ImageFormat.ToString.
            IManagedTempFile temp = ServiceManager.Get<IManagedTempFileService>().CreateWithExtension(ImageFormat.Tiff.ToString());
            using (var page = new Bitmap(width, height))
            {
                // A new Bitmap is fully transparent; clearing it to white gives an ordinary blank
                // page.
                using (Graphics g = Graphics.FromImage(page))
                    g.Clear(Color.White);
                page.Save(temp.Path, ImageFormat.Tiff);
            }
            pages.Add(temp);
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            // Parent before children, recursively, so every descendant is yielded, not only direct
            // children.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }
    }
}
