/*
 * Builds the import status panel: an ImportContext from the chosen source and account feeds a
 * PerformImport, and an ImportStateList is given a path under ApplicationData.
 */
using System;
using System.IO;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.ClientImport.UI.Pages;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.DataModel.Objects;
using System.Linq;

namespace PelvaVio.Client.ClientImport.UI
{
	internal class ImportPageFactory
	{
		public static IWizardPanel CreateBeginImportPage(WizardDialog owner, IClientImporterTypes source, IClientImporterTypes[] importSources, AccountNode account, AccountList accountList)
		{
			var context = new ImportContext(source, account);
			var firmInfo = context.Importer.Firm;
			var import = new PerformImport(context);
			var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"BelnoRen\SVImport");

			// First throws if the firm has no aliases; the first alias's identity keys the state
			// list.
			var statelist = new ImportStateList(path, firmInfo.Aliases.Select(id => id.ToIdentity()).First());

			IWizardPanel panel = new ImportStatusPanel(owner, import, statelist);

			return panel;
		}
	}
}
