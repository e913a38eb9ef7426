/*
 * Exercises the tax-software desktop SDK from the side of an outside document program and prints
 * each result to the console. With the argument signup it only calls the core's third-party
 * sign-up and returns 0. Otherwise it lists supported and installed products, activates the SDK
 * with the first argument as key, and then, for two 2016 product types, checks and requests client
 * access and reads firm and client lists. ApplicationException from those per-product calls is
 * printed rather than ending the run, and the exit code is 0 only when activation succeeded.
 */
using System;
using Intuit.Applications.PTDesktopSDK;
using Intuit.Applications.PTDesktopSDK.Core;
using Intuit.Applications.PTDesktopSDK.Core.Interface;
using Intuit.Applications.PTDesktopSDK.Interface;

namespace PTDesktopExample
{
    /// <summary>
    /// Does the outside program's part: the calls a DMS makes on PTDesktopAPI and PTCore.
    /// Usage: PTDesktopExample [licence-key] | signup
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Passed with every access, firm and client call below, so all of them name the same
        /// requester.
        /// </summary>
        private const string AppId = "PTDesktopExample";

        [STAThread]
        private static int Main(string[] args)
        {
            // The signup argument is checked before anything else, so it never reaches ActivateSDK
            // as a licence key.
            if (args.Length > 0 && args[0] == "signup")
            {
                // The program offers the 30-day trial of the DMS from within the tax program.
                IPTCore core = new PTCore();
                core.ThirdPartySignUp(ProductType.Lacerte2016, "CAN-1001", "ann@firm.example", "Ann", "Example", "Example Tax Practice");
                Console.WriteLine("ThirdPartySignUp returned");
                return 0;
            }

            IPTDesktopAPI api = new PTDesktopAPI();

            IPTSupportedProducts supported = api.GetSupportedProducts();
            Console.WriteLine("Supported products (" + supported.Count + "):");
            // Products are read by index from 0 to Count - 1; with Count 3 the loop prints entries
            // 0, 1 and 2.
            for (int i = 0; i < supported.Count; i++)
            {
                Console.WriteLine("  " + supported.GetSupportedProduct(i));
            }

            // GetInstalledProducts also asks Lacerte's product-information COM object, which Mono
            // cannot create (the process aborts); under Mono only ProSeries is asked.
            bool mono = Type.GetType("Mono.Runtime") != null;
            Console.WriteLine("Installed products:");
            // Under the .NET Framework the Mono.Runtime type does not resolve, so the full
            // installed-product query runs there and the fallback only runs under Mono.
            if (!mono)
            {
                IPTSupportedProducts installed = api.GetInstalledProducts();
                for (int i = 0; i < installed.Count; i++)
                {
                    Console.WriteLine("  " + installed.GetSupportedProduct(i));
                }
            }
            else
            {
                // The fallback walks the supported list and calls IsProgramInstalled only for
                // types whose name begins with ProSeries.
                for (int i = 0; i < supported.Count; i++)
                {
                    PTProductType product = supported.GetSupportedProduct(i);
                    if (product.ToString().StartsWith("ProSeries") && api.IsProgramInstalled(product))
                    {
                        Console.WriteLine("  " + product);
                    }
                }
            }

            // With no argument the key is empty, and ActivateSDK is still called with it.
            string key = args.Length > 0 ? args[0] : string.Empty;
            bool activated;
            // A throw from ActivateSDK counts the same as a false result, so the run goes on to
            // the product calls either way.
            try
            {
                activated = api.ActivateSDK(key);
            }
            catch (Exception e)
            {
                Console.WriteLine("ActivateSDK(\"" + key + "\") refused: " + e.GetType().Name + ": " + e.Message);
                activated = false;
            }
            Console.WriteLine("Activated: " + activated);

            // Both product types are tried even when activation failed. HaveClientAccess sits
            // outside the try, so only the calls inside it are caught per product.
            foreach (PTProductType product in new[] { PTProductType.Lacerte2016, PTProductType.ProSeries2016 })
            {
                Console.WriteLine(product + ": have client access: " + api.HaveClientAccess(product, AppId));
                try
                {
                    // Requests access under AppId with a display name; the firm and client reads
                    // that follow use the same product and id.
                    IPTClientDataAccess access = api.RequestClientAccess(product, AppId, "PT Desktop Example");
                    Console.WriteLine(product + ": client access granted: " + access.ClientAccessGranted);
                    IPTFirm firm = api.GetFirmInfo(product, AppId);
                    // A null firm prints (none) instead of dereferencing FirmID.
                    Console.WriteLine(product + ": firm " + (firm == null ? "(none)" : firm.FirmID + " " + firm.FirmName));
                    IPTClients clients = api.GetClients(product, AppId);
                    for (int i = 0; i < clients.Count; i++)
                    {
                        IPTClient client = clients.GetClient(i);
                        Console.WriteLine("  " + client.ClientID + "  " + client.TaxType + "  " + client.DisplayName + "  " + client.Email);
                    }
                }
                catch (ApplicationException e)
                {
                    Console.WriteLine(product + ": refused: " + e.Message);
                }
            }
            // A failed activation gives exit code 1 even if every product call printed data.
            return activated ? 0 : 1;
        }
    }
}
