using System.Xml;

namespace PelvaVio.Client.Intuit.Interfaces
{
    /// <summary>
    /// The metadata file a tax program writes beside a printed return (the PrintInformation XML of
    /// the SDK's print request).
    /// </summary>
    public class TaxReturnMetaData
    {
        public string SourceApplication { get; set; }
        public string PDFLocation { get; set; }
        public string PDFDescription { get; set; }
        public string TaxType { get; set; }
        public string ClientID { get; set; }
        public string FirmName { get; set; }
        public string FirmNumber { get; set; }
        public string PrintReturnType { get; set; }

        /// <summary>
        /// Throws when the file is not a PrintInformation document (an empty file too).
        /// </summary>
        public static TaxReturnMetaData Read(string metaFile)
        {
            var doc = new XmlDocument();
            doc.Load(metaFile);
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != "PrintInformation")
                throw new XmlException("Not a print information file: " + metaFile);

            return new TaxReturnMetaData
            {
                SourceApplication = Value(root, "SourceApplication"),
                PDFLocation = Value(root, "PDFLocation"),
                PDFDescription = Value(root, "PDFDescription"),
                TaxType = Value(root, "TaxType"),
                ClientID = Value(root, "ClientID"),
                FirmName = Value(root, "FirmName"),
                FirmNumber = Value(root, "FirmNumber"),
                PrintReturnType = Value(root, "PrintReturnType"),
            };
        }

        private static string Value(XmlElement root, string name)
        {
            XmlNode node = root.SelectSingleNode(name);
            return node == null ? string.Empty : node.InnerText;
        }
    }
}
