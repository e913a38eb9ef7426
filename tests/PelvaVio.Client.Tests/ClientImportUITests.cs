using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Events;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Panels;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel.GettingStarted;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Templates;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// 020's Getting Started wizard as the task opens it (GettingStartedDlg), walked page by page
    /// with its own Next: without Intuit DMS the firm's client folders are the source template; the
    /// year folders and the tax returns folder are found by their names; the final template is the
    /// one the last page saves (the adapter registry from Load.Profile.Firm.Test).
    /// </summary>
    [Collection("Services")]
    public class ClientImportUITests : IDisposable
    {
        private readonly SignedInClient _client = new SignedInClient(ServiceLocation.Firm);

        public void Dispose()
        {
            _client.Dispose();
        }

        private static Control Page(WizardDialog wizard)
        {
            Application.DoEvents();
            return wizard.DialogBody.Controls.Cast<Control>().Single(c => c is IWizardPanel);
        }

        [Fact]
        public void GettingStartedBuildsTheFinalTemplateFromTheFirmsClientFolders()
        {
            string client = Path.Combine(_client.Home, "Smith");
            foreach (string folder in new[] { "Permanent File", "2012/Tax Returns", "2012/Workpapers", "2013/Tax Returns", "2013/Workpapers", "Correspondence" })
                Directory.CreateDirectory(Path.Combine(client, folder));

            using (var wizard = new GettingStartedDlg(new ShowGettingStartedContext(null)))
            {
                wizard.Show();
                Assert.IsType<WelcomePanel>(Page(wizard));
                Assert.Equal(WizardStep.Step.Welcome, wizard.Controller.CurrentStep);

                // No DMS adapter is active, so the source is a folder of the firm.
                wizard.NextPage();
                Assert.IsType<FolderTemplatePreview>(Page(wizard));
                Assert.False(wizard.NextButton.Enabled);
                var source = new FolderTemplateInfo();
                source.ChangePath(client);
                wizard.Controller.SourceTemplate = source;

                wizard.NextPage();
                Assert.IsType<IdentifyTaxEngagementFoldersPanel>(Page(wizard));
                Assert.Equal(new[] { "2012", "2013" }, source.FindItemsByFolderType(TemplateItem.FolderTypes.TaxEngagement).Select(i => i.Name).OrderBy(n => n).ToArray());

                wizard.NextPage();
                Assert.IsType<CreateTaxEngagementsPanel>(Page(wizard));
                Assert.Equal("YYYY", wizard.Controller.TaxEngagementPattern);
                Assert.Equal("replace:%YEAR%", wizard.Controller.TaxEngagementReplacement);

                wizard.NextPage();
                Assert.IsType<IdentifyTaxReturnsFolderPanel>(Page(wizard));
                Assert.Equal("Tax Returns", wizard.Controller.TaxReturnFolder);

                wizard.NextPage();
                Assert.IsType<CreateClientSharingFolders>(Page(wizard));

                wizard.NextPage();
                Assert.IsType<ViewAndCompareTemplates>(Page(wizard));
                TemplateItem final = wizard.Controller.FinalTemplate.Template;
                // one engagement folder named by the pattern (the other year dropped), the client
                // sharing folders in front of the firm's own, and the permanent file kept once
                Assert.Equal(new[] { "Correspondence", "Permanent File", "YYYY" }, final.Folders.Select(f => f.Name).OrderBy(n => n).ToArray());
                TemplateItem year = final.Folders.Single(f => f.Name == "YYYY");
                Assert.Equal(new[] { "Client Organizer", "Client Source Documents", "Client Tax Returns" }, year.Folders.Take(3).Select(f => f.Name).ToArray());
                Assert.Equal(new[] { "Tax Returns", "Workpapers" }, year.Folders.Skip(3).Select(f => f.Name).OrderBy(n => n).ToArray());
                Assert.Equal(TemplateItem.FolderTypes.Miscellaneous, final.Folders.Single(f => f.Name == "Permanent File").FolderType);
            }
        }

        [Fact]
        public void SavedTemplateGivesEachFolderWhoseIdClashesItsOwnId()
        {
            // "A B", "A-B" and "A.B" all make the id "a_b".
            var combined = new TemplateItem("Smith");
            foreach (string name in new[] { "A B", "A-B", "A.B" })
                combined.Folders.Add(new TemplateItem(name));

            var ids = new TaxTemplateInfo(combined).BuildClientTemplate().VaultsList.Single().FoldersList.Select(f => f.Id);
            Assert.Equal(new[] { "a_b", "a_b_2", "a_b_3" }, ids.ToArray());
        }

        [Fact]
        public void SavedTemplateReadBackKeepsItsFolderNames()
        {
            var combined = new TemplateItem("Smith");
            combined.AddFolder("Tax Returns").FolderType = TemplateItem.FolderTypes.TaxReturns;
            var vault = new TaxTemplateInfo(combined).BuildClientTemplate().VaultsList.Single();

            TemplateItem folder = new TemplateItem(vault).Folders.Single();
            Assert.Equal("Tax Returns", folder.Name);
            folder.FolderType = TemplateItem.FolderTypes.Unknown;
            Assert.Equal("tax_returns", folder.Id);
        }
    }
}
