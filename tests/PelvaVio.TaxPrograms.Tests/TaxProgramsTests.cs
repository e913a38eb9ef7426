/*
 * Drives the SDK's public API the way an outside program would, against hosts installed in a
 * per-test temporary folder. The constructor creates the folder and points PROSERIES_ROOT at it.
 * Dispose clears the variable and deletes the folder with everything in it. An environment
 * variable is shared by the whole process, which is one reason the assembly runs these tests one
 * at a time. The Lacerte tests attach an adapter to its host, and the last tests check print
 * requests and the layout of the native message structure.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Intuit.Applications.PTDesktopSDK;
using Intuit.Applications.PTDesktopSDK.Core;
using Intuit.Applications.PTDesktopSDK.Core.Interface;
using Intuit.Applications.PTDesktopSDK.Interface;
using Intuit.Applications.PTDesktopSDK.Integrations.ProSeries;
using Xunit;
using Lacerte2016 = Intuit.Applications.PTDesktopSDK.Integrations.Lacerte2016;
using LacerteAny = Intuit.Applications.PTDesktopSDK.Integrations.Lacerte;

namespace PelvaVio.TaxPrograms.Tests
{
    /// <summary>
    /// The tax-program SDK as an outside program meets it: the licence gate of PTDesktopAPI and the
    /// Lacerte and ProSeries adapters reading their (stand-in) hosts.
    /// </summary>
    public class TaxProgramsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets its own
        /// folder.
        /// </summary>
        private readonly string _Root = Path.Combine(Path.GetTempPath(), "ptsdk-" + Guid.NewGuid().ToString("N"));

        public TaxProgramsTests()
        {
            Directory.CreateDirectory(_Root);
            // This is set before any API object is created. The ProSeries lookups find products
            // installed under this folder.
            Environment.SetEnvironmentVariable("PROSERIES_ROOT", _Root);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PROSERIES_ROOT", null);
            Directory.Delete(_Root, true);
        }

        [Fact]
        public void ActivationRefusesAnUnknownKeyAndClientDataStaysClosed()
        {
            IPTDesktopAPI api = new PTDesktopAPI();
            // An empty key is rejected before any decryption is attempted.
            Assert.Throws<ArgumentException>(() => api.ActivateSDK(""));
            // The key list's AES key and IV are placeholders of the wrong size: the list is never
            // decrypted, and any key is refused with the decryption's error.
            Assert.Throws<CryptographicException>(() => api.ActivateSDK("SOME-KEY"));

            // Every client, firm or print call before activation fails with the same
            // ApplicationException message.
            var e = Assert.Throws<ApplicationException>(() => api.GetClients(PTProductType.ProSeries2016, "app-1"));
            Assert.Contains("not been activated", e.Message);
            Assert.Throws<ApplicationException>(() => api.GetFirmInfo(PTProductType.Lacerte2016, "app-1"));
            Assert.Throws<ApplicationException>(() => api.ActivatePrintIntegration(PTProductType.Lacerte2016, "app-1", "dms", "evt"));
            // The access-confirmation dialog is never reached without activation.
            Assert.Throws<ApplicationException>(() => api.RequestClientAccess(PTProductType.ProSeries2016, "app-1", "Some DMS"));
        }

        [Fact]
        public void InstalledProductsFollowTheProSeriesHomeBaseOnDisk()
        {
            // Installing "ProWin16" makes only the 2016 product detectable. The 2015 and Basic
            // 2013 products still report as not installed.
            ProSeries.ProSeriesHost.Install(_Root, "ProWin16");
            var api = new PTDesktopAPI();
            Assert.True(api.IsProgramInstalled(PTProductType.ProSeries2016));
            Assert.False(api.IsProgramInstalled(PTProductType.ProSeries2015));
            Assert.False(api.IsProgramInstalled(PTProductType.ProSeriesBasic2013));
        }

        [Fact]
        public void ProSeriesClientsAndFirmComeFromTheHomeBase()
        {
            ProSeries.ProSeriesHost.Install(_Root, "ProWin16");
            var proSeries = new PTDesktopProSeriesAPI(ProductType.ProSeries2016);

            // The record with an unknown return type is dropped, the others are listed.
            var clients = proSeries.GetClients();
            Assert.Equal(new[] { "GHOPPER.16I", "HHOLD.16S" }, clients.Select(c => c.ClientID).ToArray());
            Assert.Equal(TaxType.Individual, clients[0].TaxType);
            Assert.Equal(TaxType.SCorporate, clients[1].TaxType);
            Assert.Equal("grace@example.com", clients[0].Email);

            // One client of a return type is read with its joined table (the 1040 contact fields).
            var grace = proSeries.GetClient(TaxType.Individual, "GHOPPER.16I");
            Assert.Equal("Grace Hopper", grace.DisplayName);
            Assert.Equal("555-0101", grace.FaxNumber);
            Assert.Equal("555-0105", grace.CellNumber);
            Assert.Equal("spouse@example.com", grace.SpouseEmail);
            // The same id under another return type returns null instead of throwing.
            Assert.Null(proSeries.GetClient(TaxType.Partnership, "GHOPPER.16I"));

            Firm firm = proSeries.FirmInfo;
            Assert.Equal("PS-2040", firm.FirmID);
            Assert.Equal("Stand-in ProSeries Firm", firm.FirmName);
        }

        [Fact]
        public void LacerteClientsAndFirmComeFromTheTaxProgram()
        {
            // Attach hands back the adapter as the base interface. The older adapter in the next
            // test reads the same host and gets the same client and firm.
            IPTDesktopBaseAPI lacerte = WTax.LacerteHost.Attach(new Lacerte2016.PTDesktopLacerteAPI());
            var clients = lacerte.GetClients();
            Assert.Equal(new[] { "1001", "2001" }, clients.Select(c => c.ClientID).ToArray());
            Assert.Equal(TaxType.Partnership, clients[1].TaxType);
            Assert.Equal("Ada Lovelace", clients[0].DisplayName);
            Assert.Equal("office@babbage.example", clients[1].Email);

            // An unknown client id returns null.
            Assert.Null(lacerte.GetClient(TaxType.Individual, "9999"));
            Firm firm = lacerte.GetFirmInfo();
            Assert.Equal("LT-10442", firm.FirmID);
        }

        [Fact]
        public void OlderLacerteAdapterReadsTheSameProgram()
        {
            IPTDesktopBaseAPI lacerte = WTax.LacerteHost.Attach(new LacerteAny.PTDesktopLacerteAPI());
            var ada = lacerte.GetClient(TaxType.Individual, "1001");
            Assert.Equal("Ada Lovelace", ada.DisplayName);
            Assert.Equal("Stand-in Tax Practice", lacerte.GetFirmInfo().FirmName);
        }

        [Fact]
        public void PrintRequestToAnUnregisteredDmsDeliversNothing()
        {
            string pdf = Path.Combine(_Root, "1001 return.pdf");
            File.WriteAllText(pdf, "%PDF-1.4");
            IPTCore core = new PTCore();
            // The Guid in the DMS name ensures no registered receiver matches. The request
            // therefore leaves the PDF in place and writes no XML file beside it.
            core.SDKPrintRequest(ProductType.Lacerte2016, pdf, "unregistered-" + Guid.NewGuid(), TaxType.Individual, "1001", "Firm", "LT-10442", "{A}", "1040");
            Assert.True(File.Exists(pdf));
            Assert.False(File.Exists(Path.ChangeExtension(pdf, ".xml")));
            // A path to a file that does not exist is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => core.SDKPrintRequest(ProductType.Lacerte2016, pdf + ".missing", "x", TaxType.Individual, "1001", "", "", "", ""));
        }

        [Fact]
        public void PrintMessageDataIsLaidOutAsTheNativeCopyDataStructure()
        {
            // As the print request sends it: the first field and the data pointer are pointer-sized.
            var cds = new SDKConstants.COPYDATASTRUCT { cbData = 10, lpData = new IntPtr(0x1234) };
            IntPtr native = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
            try
            {
                // false is passed because the freshly allocated block holds no earlier structure
                // to release.
                Marshal.StructureToPtr(cds, native, false);
                Assert.Equal(3 * IntPtr.Size, Marshal.SizeOf(cds));
                Assert.Equal(10, Marshal.ReadInt32(native, IntPtr.Size));
                Assert.Equal(cds.lpData, Marshal.ReadIntPtr(native, 2 * IntPtr.Size));
            }
            finally
            {
                // Freeing in finally releases the unmanaged block even when an assertion fails.
                Marshal.FreeHGlobal(native);
            }
        }
    }
}
