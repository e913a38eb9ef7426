using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BelnoRen.Proto;
using ExtensionEnabled = PelvaVio.Client.BusinessObjects.ExtensionEnabled;
using OptionsConfig = PelvaVio.Client.BusinessObjects.OptionsConfig;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Intuit.Interfaces;
using PelvaVio.Client.Lacerte.Implementation;
using PelvaVio.Client.Misc.UI.Panels;
using PelvaVio.Core;
using PelvaVio.Core.Services;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// The importer's jobs: the Lacerte/ProSeries importers of 040 over the tax-program SDK (their
    /// print pickup and the tax year of a picked-up return), against the signed-in client and the
    /// stand-in vault server. (037's offline export of an import job is DmsImportTests' offline job.)
    /// </summary>
    [Collection("Services")]
    public class ImporterTests : IDisposable
    {
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.ClientOnly | ServiceLocation.Firm);

        public void Dispose()
        {
            _client.Dispose();
        }

        [Fact]
        public void TheTaxProgramPickupFindsNothingWhileTheSdkIsNotLicensed()
        {
            // As the pickup watcher creates it: the importer type, its importer, its pickup.
            IClientImporter importer = new Lacerte2016Types().Create();
            IFilePickup pickup = importer.CreateFilePickup();

            Assert.NotNull(pickup.WakeHandle);
            // The print folder is known only to an activated SDK: no licence key, no files.
            Assert.False(pickup.HasFiles);
            Assert.Empty(pickup.Files);
            Assert.Throws<ArgumentException>(() => importer.Firm);
        }

        [Fact]
        public void TheExtensionsPageSwitchesEveryYearOfAProductTheAdaptersRead()
        {
            OptionsConfig config = OptionsConfig.Fetch();
            config.SetExtensionEnabled("lacerte2016", ExtensionEnabled.Enabled);
            config.SetExtensionEnabled("lacerte2017", ExtensionEnabled.Disabled);
            config.SetExtensionEnabled("proseries2016", ExtensionEnabled.Enabled);
            config.SetExtensionEnabled("proseries2017", ExtensionEnabled.Enabled);
            // the page's options section, as the program's own profile registers it
            List<ILoadStrategy> extensions = SignedInClient.LoadProgramServices(l => l.Contains("PluginExtensionsSectionSubScription"));
            IOptionsDlgItem section;
            try { section = OptionsDlgItemRequestEventArgs.Publish(this).Single(i => i.TabName == "Extensions"); }
            finally { extensions.ForEach(s => s.Unload()); }
            using (var page = (PluginExtensions)section.Construct(config))
            {
                Assert.Equal(CheckState.Indeterminate, page.EnableLacerte.CheckState);
                Assert.Equal(CheckState.Checked, page.EnableProSeries.CheckState);
                page.EnableLacerte.CheckState = CheckState.Unchecked;
                section.CommitChanges(config, page);
            }
            config.ApplyEdit();
            config.Save();

            try
            {
                Assert.False(new Lacerte2016Types().IsActive(false));
                Assert.False(new Lacerte2017Types().IsActive(false));
                Assert.True(new ProSeries2016Types().IsActive(false) && new ProSeries2017Types().IsActive(false));
            }
            finally
            {
                // the user's options are shared: back to never chosen
                config = OptionsConfig.Fetch();
                foreach (string name in new[] { "lacerte2016", "lacerte2017", "proseries2016", "proseries2017" })
                    config.SetExtensionEnabled(name, ExtensionEnabled.NotSet);
                config.ApplyEdit();
                config.Save();
            }
        }

        [Theory]
        [InlineData("Lacerte2016", "Organizer", "Individual", "2017", "Individual")]
        [InlineData("Lacerte2016", "TaxReturn", "Partnership", "2016", "Partnership")]
        [InlineData("ProSeries2016", "Organizer", "Organizer", "2016", "Individual")]
        public void APrintedReturnBelongsToTheEngagementOfItsTaxYear(string source, string returnType, string taxType, string period, string qualifier)
        {
            IClientImporterTypes type = source.StartsWith("Lacerte") ? new Lacerte2016Types() : (IClientImporterTypes)new ProSeries2016Types();
            var app = (PTDesktopApp)type.Create();
            var meta = new TaxReturnMetaData { SourceApplication = source, PrintReturnType = returnType, TaxType = taxType, ClientID = "1001" };

            Engagement engagement = app.GetEngagement(null, meta);

            Assert.Equal(period, engagement.Period);
            Assert.Equal(qualifier, engagement.TypeQualifier);
            Assert.Equal(period, engagement.Identity.Value);
        }
    }
}
