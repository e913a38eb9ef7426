// Stand-in for an installed ProSeries (a host program), written for this project: its HomeBase tables.
namespace ProSeries
{
    using System.IO;

    /// <summary>
    /// Stand-in for an installed ProSeries: writes the HomeBase tables of one product folder
    /// (e.g. ProWin16) under a root, with a small client list and firm of its own.
    /// </summary>
    public static class ProSeriesHost
    {
        public static void Install(string root, string productFolder)
        {
            string homeBase = Path.Combine(root, productFolder, "HOMEBASE");
            Directory.CreateDirectory(homeBase);
            global::CodeBase.DbfTable.Write(Path.Combine(homeBase, "ALL.DBF"),
                new[] { "SSNEIN", "CLIENTNAME", "TXCLNTID", "RETURNTYPE", "FILENAME", "EMAIL", "TELEPHONE" }, 40, new[]
                {
                    new[] { "123-45-6789", "Grace Hopper", "{A1B2}", "1040", "GHOPPER.16I", "grace@example.com", "555-0100" },
                    new[] { "98-7654321", "Hopper Holdings", "{C3D4}", "1120S", "HHOLD.16S", "info@hopper.example", "555-0200" },
                    new[] { "11-1111111", "Odd Return", "{E5F6}", "XYZ", "ODD.16X", "", "" },
                });
            global::CodeBase.DbfTable.Write(Path.Combine(homeBase, "FDI.DBF"),
                new[] { "FILENAME", "FINFOFAX", "FINFOSEML", "FINFOSPHON", "FDISPCTele", "FINFOTPHON", "FDITPCTele" }, 40, new[]
                {
                    new[] { "GHOPPER.16I", "555-0101", "spouse@example.com", "555-0102", "555-0103", "555-0104", "555-0105" },
                });
            global::CodeBase.DbfTable.Write(Path.Combine(homeBase, "OLACFIRM.DBF"),
                new[] { "CUSTNUM", "FIRMNAME" }, 40, new[] { new[] { "PS-2040", "Stand-in ProSeries Firm" } });
        }
    }
}
