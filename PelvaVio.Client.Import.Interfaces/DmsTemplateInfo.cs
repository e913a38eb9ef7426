/*
 * Wizard template info backed by the DMS import adapter, found by its fixed domain string.
 * SetTemplate checks that the adapter is active, points it at a data folder and asks its importer
 * for a template. IsInstalled is true only when every one of those steps succeeds.
 */
using System;
using System.IO;
using System.Linq;

using PelvaVio.Client.DataModel.GettingStarted;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Import.Interfaces {
	public class DmsTemplateInfo: WizardTemplateInfo {
		public string Path { get; set; }

		public bool IsInstalled { get; private set; }

		public DmsTemplateInfo() {
			try {
				SetTemplate("");
			} catch (Exception e) {
				Logger.Error(e);
				IsInstalled = false;
			}
		}

		/// <summary>
		/// Returns true only when the adapter is active and a template was found for the new
		/// folder. Otherwise Template is cleared, and any exception is logged rather than thrown.
		/// </summary>
		public bool ChangePath(string path) {
			try {
				SetTemplate(path);
				if (IsInstalled) return true;
				Template = null;
				return false;
			} catch (Exception e) {
				Logger.Error(e);
				Template = null;
				IsInstalled = false;
				return false;
			}
		}

		private void SetTemplate(string path = "") {
			IClientImporterFactory factory = ServiceManager.Instance.Get<IClientImporterFactory>();
			IClientImporterTypes dmsAdapter = factory.Enumerate.FirstOrDefault(i => i.Domain == "dms.intuit.com");
			IsInstalled = dmsAdapter != null && dmsAdapter.IsActive(true);
			if (dmsAdapter == null || !IsInstalled) return;

			// A non-empty path is made absolute and becomes the adapter's folder; an empty one
			// copies the adapter's current folder into Path instead.
			if (path.Length > 0) {
				dmsAdapter.DataFolder = System.IO.Path.GetFullPath(path);
			} else {
				Path = dmsAdapter.DataFolder;
			}

			IClientImporter dms = dmsAdapter.Create();
			using (IClientInfoImporter importer = dms.CreateImport()) {
				if (importer == null) {
					IsInstalled = false;
					return;
				}

				TemplateItem item;
				if (!importer.TryGetTemplate(out item)) {
					IsInstalled = false;
					return;
				}

				Template = item;
			}
		}

		private static readonly ILog Logger = LogManager.GetLogger();
	}
}
