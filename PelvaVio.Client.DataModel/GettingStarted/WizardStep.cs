using System;

namespace PelvaVio.Client.DataModel.GettingStarted
{
	public class WizardStep
	{
		#region Enums

		/// <summary>
		/// Order follows the wizard sequence.
		/// </summary>
		public enum Step
		{
			Welcome,
			BuildYourTemplate,
			PreviewSourceTemplate,
			IdentifyTaxEngagementsFolders,
			CreateBelnoRenTaxEngagementsFolder,
			IdentifyTaxReturnsFolder,
			ConfigureClientSharing,
			CreateClientSharingFolders,
			SelectSharedTaxReturnsFolder,
			PreviewAndSaveTemplate,
			ViewAndCompare,
			ImportClients,
			ContactSupport,

			// The wizard pages name the steps by their place in the sequence (Step0 = Welcome ...
			// Step12 = ContactSupport) and by older names: the three step groups of the step list
			// (WelcomeScreen, CreateLocalDocuments, RunningProcess) and the pages' own names.
			Step0 = Welcome,
			Step1 = BuildYourTemplate,
			Step2 = PreviewSourceTemplate,
			Step3 = IdentifyTaxEngagementsFolders,
			Step4 = CreateBelnoRenTaxEngagementsFolder,
			Step5 = IdentifyTaxReturnsFolder,
			Step6 = ConfigureClientSharing,
			Step7 = CreateClientSharingFolders,
			Step8 = SelectSharedTaxReturnsFolder,
			Step9 = PreviewAndSaveTemplate,
			Step10 = ViewAndCompare,
			Step11 = ImportClients,
			Step12 = ContactSupport,
			GettingStarted = Welcome,
			SourceTemplate = PreviewSourceTemplate,
			CreateTaxEngagementsFolder = CreateBelnoRenTaxEngagementsFolder,
			WelcomeScreen = BuildYourTemplate,
			CreateLocalDocuments = ConfigureClientSharing,
			RunningProcess = PreviewAndSaveTemplate
		}
		#endregion

		#region .ctor

		public WizardStep() { }

		#endregion

		#region Properties
		public Boolean IsVisible { get; set; }
		public Boolean IsActive { get; set; }
		public Boolean IsComplete { get; set; }
		public String Text { get; set; }
		public Boolean IsGroup { get; set; }
		public Step StepName { get; set; }
		/// <summary>
		/// Step of the group this step belongs to.
		/// </summary>
		public Step GroupName { get; set; }
		#endregion
	}
}
