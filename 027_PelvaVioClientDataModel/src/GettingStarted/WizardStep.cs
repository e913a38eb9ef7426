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
			ContactSupport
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
