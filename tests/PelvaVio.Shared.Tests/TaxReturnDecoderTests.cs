using PelvaVio.Shared.Lib.ClientAdapter;
using Xunit;

namespace PelvaVio.Shared.Tests
{
    /// <summary>
    /// 074's IntuitTaxReturnDecoder, which reads the file names of Lacerte/ProSeries exports.
    /// </summary>
    public class TaxReturnDecoderTests
    {
        [Fact]
        public void DecodesKnownNamesAndRejectsOthers()
        {
            var d = new IntuitTaxReturnDecoder("2019_AB12_Smith John_1040_Federal.PDF");
            Assert.True(d.IsReturn);
            Assert.False(d.CompleteReturn);
            Assert.True(d.IsClientSpecific);
            Assert.Equal(new[] { "2019", "AB12", "Smith John", "1040", "Federal" },
                new[] { d.Year, d.ClientId, d.Name, d.ReturnType, d.TaxType });

            // The client id may hold '_' within its 8 characters; the name takes what is left.
            d = new IntuitTaxReturnDecoder("2021_AB_12_Doe_Jane_1065_State.xml");
            Assert.Equal(new[] { "AB_12", "Doe_Jane", "1065", "State" }, new[] { d.ClientId, d.Name, d.ReturnType, d.TaxType });

            d = new IntuitTaxReturnDecoder("Complete Return for C-1007.pdf");
            Assert.True(d.IsReturn && d.CompleteReturn);
            Assert.Equal("C-1007", d.ClientId);
            Assert.Equal("complete", d.ReturnType);
            Assert.Null(d.Year);

            d = new IntuitTaxReturnDecoder("E-file Acceptance Letter C-1007.pdf", "clientcopy");
            Assert.True(d.IsEFileAcceptanceLetter);
            Assert.False(d.IsReturn);
            Assert.Equal("C-1007", d.ClientId);
            Assert.Null(d.ReturnType);

            // An empty return type from the caller keeps the decoded one.
            Assert.Equal("complete", new IntuitTaxReturnDecoder("Complete Return for C-1007.pdf", "").ReturnType);

            foreach (string unknown in new[]
            {
                "Engagement letter.pdf",
                "2019_AB12_Smith_1040_Federal.txt",      // only pdf and xml
                "Complete Return for ABCDEFGHIJ.pdf",   // client id longer than 8
                "19_AB12_Smith_1040_Federal.pdf",       // year of two digits
            })
            {
                d = new IntuitTaxReturnDecoder(unknown);
                Assert.False(d.IsReturn || d.CompleteReturn || d.IsEFileAcceptanceLetter || d.IsClientSpecific, unknown);
                Assert.True(d.Year == null && d.ReturnType == null && d.TaxType == null && d.Name == null, unknown);
            }
        }
    }
}
