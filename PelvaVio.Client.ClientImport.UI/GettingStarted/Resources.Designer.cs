namespace PelvaVio.Client.ClientImport.UI.GettingStarted {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PelvaVio.Client.ClientImport.UI.GettingStarted.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the culture used for all resource lookups through this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ChangeDmsPathError {
            get {
                return ResourceManager.GetString("ChangeDmsPathError", resourceCulture);
            }
        }
        
        internal static string ChooseTemplate_UserDefined {
            get {
                return ResourceManager.GetString("ChooseTemplate_UserDefined", resourceCulture);
            }
        }
        
        internal static string ClientImport_SubTitle {
            get {
                return ResourceManager.GetString("ClientImport_SubTitle", resourceCulture);
            }
        }
        
        internal static string ClientImport_SubTitleDMS {
            get {
                return ResourceManager.GetString("ClientImport_SubTitleDMS", resourceCulture);
            }
        }
        
        internal static string ClientImport_Title_DMS {
            get {
                return ResourceManager.GetString("ClientImport_Title_DMS", resourceCulture);
            }
        }
        
        internal static string ClientImport_TitleSetupComplete {
            get {
                return ResourceManager.GetString("ClientImport_TitleSetupComplete", resourceCulture);
            }
        }
        
        internal static string ClientImport_TitleSetupSkipped {
            get {
                return ResourceManager.GetString("ClientImport_TitleSetupSkipped", resourceCulture);
            }
        }
        
        internal static string ClientImport_WizardTitleWizardComplete {
            get {
                return ResourceManager.GetString("ClientImport_WizardTitleWizardComplete", resourceCulture);
            }
        }
        
        internal static string ClientImport_WizardTitleWizardSkipped {
            get {
                return ResourceManager.GetString("ClientImport_WizardTitleWizardSkipped", resourceCulture);
            }
        }
        
        internal static string ClientSharingFolders_OrganizerDesc {
            get {
                return ResourceManager.GetString("ClientSharingFolders_OrganizerDesc", resourceCulture);
            }
        }
        
        internal static string ClientSharingFolders_SourceDocsDesc {
            get {
                return ResourceManager.GetString("ClientSharingFolders_SourceDocsDesc", resourceCulture);
            }
        }
        
        internal static string ClientSharingFolders_TaxReturnsDesc {
            get {
                return ResourceManager.GetString("ClientSharingFolders_TaxReturnsDesc", resourceCulture);
            }
        }
        
        internal static string ContactServices_MigrationServices {
            get {
                return ResourceManager.GetString("ContactServices_MigrationServices", resourceCulture);
            }
        }
        
        internal static string ContactServices_QuickStartAndMigration {
            get {
                return ResourceManager.GetString("ContactServices_QuickStartAndMigration", resourceCulture);
            }
        }
        
        internal static string ContactServices_QuickStartServices {
            get {
                return ResourceManager.GetString("ContactServices_QuickStartServices", resourceCulture);
            }
        }
        
        internal static string ContactServicesUrl {
            get {
                return ResourceManager.GetString("ContactServicesUrl", resourceCulture);
            }
        }
        
        internal static string CreateClientShareFolders_DialogSubHeader {
            get {
                return ResourceManager.GetString("CreateClientShareFolders_DialogSubHeader", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_ClientSharingGroupBoxHdr {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_ClientSharingGroupBoxHdr", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_ClientSharingPreviewGroupBoxHdr {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_ClientSharingPreviewGroupBoxHdr", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_DialogHeader {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_DialogHeader", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_Header {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_Header", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_OrganizerCheckbox {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_OrganizerCheckbox", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_OrganizerCheckboxDesc {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_OrganizerCheckboxDesc", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_SharingGroupDesc {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_SharingGroupDesc", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_SourceDocsCheckbox {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_SourceDocsCheckbox", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_SourceDocsDesc1 {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_SourceDocsDesc1", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_SubHeader {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_SubHeader", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_SubHeader2 {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_SubHeader2", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_WhatIsClientSharin_TipText {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_WhatIsClientSharin_TipText", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_WhatIsClientSharing_TipTitle {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_WhatIsClientSharing_TipTitle", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_WhatIsReturnsFolderDesc {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_WhatIsReturnsFolderDesc", resourceCulture);
            }
        }
        
        internal static string CreateClientSharingFolders_WhatIsReturnsFolderTitle {
            get {
                return ResourceManager.GetString("CreateClientSharingFolders_WhatIsReturnsFolderTitle", resourceCulture);
            }
        }
        
        internal static string CreateTaxEngagement_SelectYearDesc {
            get {
                return ResourceManager.GetString("CreateTaxEngagement_SelectYearDesc", resourceCulture);
            }
        }
        
        internal static string CreateTaxEngagement_SelectYearGroupHdr {
            get {
                return ResourceManager.GetString("CreateTaxEngagement_SelectYearGroupHdr", resourceCulture);
            }
        }
        
        internal static string CreateTaxEngagement_TreeviewDesc {
            get {
                return ResourceManager.GetString("CreateTaxEngagement_TreeviewDesc", resourceCulture);
            }
        }
        
        internal static string CreateTaxEngagement_TreeviewGroupHdr {
            get {
                return ResourceManager.GetString("CreateTaxEngagement_TreeviewGroupHdr", resourceCulture);
            }
        }
        
        internal static string CustomTemplate_UserDefinedTemplate {
            get {
                return ResourceManager.GetString("CustomTemplate_UserDefinedTemplate", resourceCulture);
            }
        }
        
        internal static string CustomTemplateFolderTextBox_UserDefinedTemplate {
            get {
                return ResourceManager.GetString("CustomTemplateFolderTextBox_UserDefinedTemplate", resourceCulture);
            }
        }
        
        internal static string DmsTemplateSourceGroupHeader {
            get {
                return ResourceManager.GetString("DmsTemplateSourceGroupHeader", resourceCulture);
            }
        }
        
        internal static string DmsTemplateTreeGroupHeader {
            get {
                return ResourceManager.GetString("DmsTemplateTreeGroupHeader", resourceCulture);
            }
        }
        
        internal static string Error_TooManyTemplateFolders {
            get {
                return ResourceManager.GetString("Error_TooManyTemplateFolders", resourceCulture);
            }
        }
        
        internal static string GettingStartedWizardSubTitle {
            get {
                return ResourceManager.GetString("GettingStartedWizardSubTitle", resourceCulture);
            }
        }
        
        internal static string GettingStartedWizardTitle {
            get {
                return ResourceManager.GetString("GettingStartedWizardTitle", resourceCulture);
            }
        }
        
        internal static string GroupDescLeft_UserDefinedTemplate {
            get {
                return ResourceManager.GetString("GroupDescLeft_UserDefinedTemplate", resourceCulture);
            }
        }
        
        internal static string GroupHdrLeft_UserDefinedTemplate {
            get {
                return ResourceManager.GetString("GroupHdrLeft_UserDefinedTemplate", resourceCulture);
            }
        }
        
        internal static string GroupHdrRight_UserDefinedTemplate {
            get {
                return ResourceManager.GetString("GroupHdrRight_UserDefinedTemplate", resourceCulture);
            }
        }
        
        internal static string IdentifyTaxReportsFolder_GroupHdr {
            get {
                return ResourceManager.GetString("IdentifyTaxReportsFolder_GroupHdr", resourceCulture);
            }
        }
        
        internal static string IdentifyTaxReportsFolder_PageHeader {
            get {
                return ResourceManager.GetString("IdentifyTaxReportsFolder_PageHeader", resourceCulture);
            }
        }
        
        internal static string IdentifyTaxReportsFolder_PageSubTitle {
            get {
                return ResourceManager.GetString("IdentifyTaxReportsFolder_PageSubTitle", resourceCulture);
            }
        }
        
        internal static string Page_DmsFolderSource {
            get {
                return ResourceManager.GetString("Page_DmsFolderSource", resourceCulture);
            }
        }
        
        internal static string PageSubTitle_CreateTaxEngagementFolder {
            get {
                return ResourceManager.GetString("PageSubTitle_CreateTaxEngagementFolder", resourceCulture);
            }
        }
        
        internal static string PageSubTitle_CustomFolderSource {
            get {
                return ResourceManager.GetString("PageSubTitle_CustomFolderSource", resourceCulture);
            }
        }
        
        internal static string PageSubTitle_IdentifyTaxEngagementFolder {
            get {
                return ResourceManager.GetString("PageSubTitle_IdentifyTaxEngagementFolder", resourceCulture);
            }
        }
        
        internal static string PageSubTitle_PreviewCurrentTemplateDms {
            get {
                return ResourceManager.GetString("PageSubTitle_PreviewCurrentTemplateDms", resourceCulture);
            }
        }
        
        internal static string PageSubTitle_UserDefinedTemplate {
            get {
                return ResourceManager.GetString("PageSubTitle_UserDefinedTemplate", resourceCulture);
            }
        }
        
        internal static string PageTitle_ContactServices {
            get {
                return ResourceManager.GetString("PageTitle_ContactServices", resourceCulture);
            }
        }
        
        internal static string PageTitle_CreateTaxEngagementFolder {
            get {
                return ResourceManager.GetString("PageTitle_CreateTaxEngagementFolder", resourceCulture);
            }
        }
        
        internal static string PageTitle_CustomFolderSource {
            get {
                return ResourceManager.GetString("PageTitle_CustomFolderSource", resourceCulture);
            }
        }
        
        internal static string PageTitle_IdentifyTaxEngagementFolder {
            get {
                return ResourceManager.GetString("PageTitle_IdentifyTaxEngagementFolder", resourceCulture);
            }
        }
        
        internal static string PageTitle_ImportClients {
            get {
                return ResourceManager.GetString("PageTitle_ImportClients", resourceCulture);
            }
        }
        
        internal static string PageTitle_PreviewCurrentTemplate {
            get {
                return ResourceManager.GetString("PageTitle_PreviewCurrentTemplate", resourceCulture);
            }
        }
        
        internal static string PageTitle_UserDefinedTemplate {
            get {
                return ResourceManager.GetString("PageTitle_UserDefinedTemplate", resourceCulture);
            }
        }
        
        internal static string PreviewAndSaveFolderTemplate_DialogHdr {
            get {
                return ResourceManager.GetString("PreviewAndSaveFolderTemplate_DialogHdr", resourceCulture);
            }
        }
        
        internal static string PreviewAndSaveFolderTemplate_DialogSubHdr {
            get {
                return ResourceManager.GetString("PreviewAndSaveFolderTemplate_DialogSubHdr", resourceCulture);
            }
        }
        
        internal static string PreviewTemplateHeader {
            get {
                return ResourceManager.GetString("PreviewTemplateHeader", resourceCulture);
            }
        }
        
        internal static string PreviewTemplateSubHeader {
            get {
                return ResourceManager.GetString("PreviewTemplateSubHeader", resourceCulture);
            }
        }
        
        internal static string SaveTemplateError {
            get {
                return ResourceManager.GetString("SaveTemplateError", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_ClientCopyDesc {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_ClientCopyDesc", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_ClientCopyTitle {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_ClientCopyTitle", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_Desc2 {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_Desc2", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_Desc3 {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_Desc3", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_Desc4 {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_Desc4", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_Desc5 {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_Desc5", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_Desc6 {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_Desc6", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_GovernmentCopyDesc {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_GovernmentCopyDesc", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_GovernmentCopyTitle {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_GovernmentCopyTitle", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_IncludeSharingGroupBox {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_IncludeSharingGroupBox", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_Option1 {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_Option1", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_Option2 {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_Option2", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_PageSubtitle {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_PageSubtitle", resourceCulture);
            }
        }
        
        internal static string SelectSharedTaxReturns_PageTitle {
            get {
                return ResourceManager.GetString("SelectSharedTaxReturns_PageTitle", resourceCulture);
            }
        }
        
        internal static string BelnoRenTemplate_UserDefinedTemplate {
            get {
                return ResourceManager.GetString("BelnoRenTemplate_UserDefinedTemplate", resourceCulture);
            }
        }
        
        internal static string Step_BuildYourTemplate {
            get {
                return ResourceManager.GetString("Step_BuildYourTemplate", resourceCulture);
            }
        }
        
        internal static string Step_ConfigureClientSharingFolders {
            get {
                return ResourceManager.GetString("Step_ConfigureClientSharingFolders", resourceCulture);
            }
        }
        
        internal static string Step_ContactServices {
            get {
                return ResourceManager.GetString("Step_ContactServices", resourceCulture);
            }
        }
        
        internal static string Step_CreateTaxEngagementsTemplate {
            get {
                return ResourceManager.GetString("Step_CreateTaxEngagementsTemplate", resourceCulture);
            }
        }
        
        internal static string Step_IdentifyCurrentTaxEngagementsFolder {
            get {
                return ResourceManager.GetString("Step_IdentifyCurrentTaxEngagementsFolder", resourceCulture);
            }
        }
        
        internal static string Step_IdentifyCurrentTaxReturnsFolder {
            get {
                return ResourceManager.GetString("Step_IdentifyCurrentTaxReturnsFolder", resourceCulture);
            }
        }
        
        internal static string Step_ImportClients {
            get {
                return ResourceManager.GetString("Step_ImportClients", resourceCulture);
            }
        }
        
        internal static string Step_PreivewAndSave {
            get {
                return ResourceManager.GetString("Step_PreivewAndSave", resourceCulture);
            }
        }
        
        internal static string Step_PreviewYourCurrentFolderTemplate {
            get {
                return ResourceManager.GetString("Step_PreviewYourCurrentFolderTemplate", resourceCulture);
            }
        }
        
        internal static string Step_SelectTaxReturnsFolder {
            get {
                return ResourceManager.GetString("Step_SelectTaxReturnsFolder", resourceCulture);
            }
        }
        
        internal static string Step_ViewAndCompare {
            get {
                return ResourceManager.GetString("Step_ViewAndCompare", resourceCulture);
            }
        }
        
        internal static string Step_ViewAndCreateClientSharingFolders {
            get {
                return ResourceManager.GetString("Step_ViewAndCreateClientSharingFolders", resourceCulture);
            }
        }
        
        internal static string Step_Welcome {
            get {
                return ResourceManager.GetString("Step_Welcome", resourceCulture);
            }
        }
        
        internal static string TipDesc_LooseDocs {
            get {
                return ResourceManager.GetString("TipDesc_LooseDocs", resourceCulture);
            }
        }
        
        internal static string TipText_WhatIsEngagement {
            get {
                return ResourceManager.GetString("TipText_WhatIsEngagement", resourceCulture);
            }
        }
        
        internal static string TipTitle_LooseDocs {
            get {
                return ResourceManager.GetString("TipTitle_LooseDocs", resourceCulture);
            }
        }
        
        internal static string TipTitle_WhatIsEngagement {
            get {
                return ResourceManager.GetString("TipTitle_WhatIsEngagement", resourceCulture);
            }
        }
        
        internal static string ViewAndCompare_FooterLabel1 {
            get {
                return ResourceManager.GetString("ViewAndCompare_FooterLabel1", resourceCulture);
            }
        }
        
        internal static string ViewAndCompare_FooterLabel2 {
            get {
                return ResourceManager.GetString("ViewAndCompare_FooterLabel2", resourceCulture);
            }
        }
        
        internal static string ViewAndCompare_PageSubTitle {
            get {
                return ResourceManager.GetString("ViewAndCompare_PageSubTitle", resourceCulture);
            }
        }
        
        internal static string ViewAndCompare_PageTitle {
            get {
                return ResourceManager.GetString("ViewAndCompare_PageTitle", resourceCulture);
            }
        }
        
        internal static string ViewAndCompare_BelnoRenTemplateGroupBox {
            get {
                return ResourceManager.GetString("ViewAndCompare_BelnoRenTemplateGroupBox", resourceCulture);
            }
        }
        
        internal static string ViewAndCompare_SourceTemplateGroupBox {
            get {
                return ResourceManager.GetString("ViewAndCompare_SourceTemplateGroupBox", resourceCulture);
            }
        }
        
        internal static string WelcomeHeader {
            get {
                return ResourceManager.GetString("WelcomeHeader", resourceCulture);
            }
        }
        
        internal static string WelcomeSubTitle {
            get {
                return ResourceManager.GetString("WelcomeSubTitle", resourceCulture);
            }
        }
        
        internal static string WelcomeSubTitleLocal {
            get {
                return ResourceManager.GetString("WelcomeSubTitleLocal", resourceCulture);
            }
        }
    }
}
