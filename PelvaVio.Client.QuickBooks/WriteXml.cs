/*
 * Debug aid that dumps a named XML string to a file in the client XML directory when the
 * DumpTransXML application property is on.
 */
namespace PelvaVio.Client.QuickBooks
{
    using System.IO;

    using PelvaVio.Core.Configuration;

    using ClientConstants = BusinessObjects.ClientConstants;

    using PelvaVio.Client.BusinessObjects;

    public static class WriteXml
    {
        public static void Write(string name, string data)
        {
            // Any failure, from the configuration lookup to the file write, is swallowed.
            try
            {
                // The property defaults to false, so nothing is written unless it is configured.
                if (ServiceManager.Instance.Get<IConfigurationManagerEx>().GetAppProperty("DumpTransXML", false))
                {
                    var path = ClientConstants.XmlDirectory;
                    var fullName = Path.Combine(path, name + ".xml");
                    if (File.Exists(fullName))
                    {
                        File.Delete(fullName);
                    }

                    File.WriteAllText(fullName, data);
                }
            }
            catch
            {
            }
        }
    }
}
