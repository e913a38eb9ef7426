/*
 * Describes one file picked up for upload and the firm, client and engagement it belongs to. Named
 * properties gathered with AddProperty are merged with AppSource into namespaced values. Tags come
 * from the PDF file name and ReturnType through the tax-return decoder. GetDocProperties joins
 * both and adds the firm, client and engagement relations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PelvaVio.Client.DataModel.Objects;

namespace PelvaVio.Client.Import.Interfaces {
	public class FilePickupInfo {
		/// <summary>
		/// A list rather than a dictionary, so duplicate names are kept and TryGetProperty returns
		/// the first case-insensitive match.
		/// </summary>
		private List<KeyValuePair<string,string>> _properties;

		public string PDFFile;
		public string MetaFile;

		public FirmInfo Firm;
		public ClientInfo Client;
		public EngagementInfo Engagement;

		public string AppSource;
		public string ReturnType;

		public string UploadFileName;
		public string UploadDescription;
		public bool SilentUpload;
		public bool SkipMiscTag;
  		public string TaxType;

		public string DocDescription;


		public FilePickupInfo() {
			_properties = new List<KeyValuePair<string, string>>();
		}

		/// <summary>
		/// A pair with an empty or null name or value is dropped silently.
		/// </summary>
		public void AddProperty(string name, string value) {
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
				return;

			_properties.Add(new KeyValuePair<string,string>(name, value));
		}

		public bool TryGetProperty(string name, out string value) {
			foreach (KeyValuePair<string, string> kvp in _properties) {
				if (StringComparer.OrdinalIgnoreCase.Equals(name, kvp.Key)) {
					value = kvp.Value;
					return true;
				}
			}

			value = null;
			return false;
		}

		/// <summary>
		/// Empty unless AppSource is set. A key with a dot after its first character passes
		/// unchanged; any other key gets the app source appended. With AppSource "abc", "year"
		/// becomes "year.abc" while "a.b" stays as it is.
		/// </summary>
		private IEnumerable<PelvaVio.Client.DataModel.Objects.NamedValue> Properties {
			get {
				List<PelvaVio.Client.DataModel.Objects.NamedValue> properties = new List<PelvaVio.Client.DataModel.Objects.NamedValue>();
				if (!string.IsNullOrEmpty(AppSource)) {
					properties.Add(new PelvaVio.Client.DataModel.Objects.NamedValue("appsource.properties.core.belnoren.com", AppSource));
					properties.Add(new PelvaVio.Client.DataModel.Objects.NamedValue("autotagged.properties.core.belnoren.com", "true"));
					properties.AddRange(
						_properties
							.Where(p => !string.IsNullOrEmpty(p.Key))
							.Select(pair => new PelvaVio.Client.DataModel.Objects.NamedValue(pair.Key.IndexOf('.') > 0 ? pair.Key : pair.Key + "." + AppSource, pair.Value))
					);
				}

				return properties;
			}
		}

		public string ComputeReturnType( ) {
			IntuitTaxReturnDecoder decoder = new IntuitTaxReturnDecoder(PDFFile, ReturnType);
			if (!string.IsNullOrEmpty(decoder.ReturnType)) {
				return decoder.ReturnType;
			}

			return null;
		}

		/// <summary>
		/// A decoded return type adds either the organizer tag or the tag for that return type, and
		/// an acceptance letter adds its own tag. If no tag results, the misc tag is used unless
		/// SkipMiscTag is set.
		/// </summary>
		private IEnumerable<string> Tags {
			get {
				IntuitTaxReturnDecoder decoder = new IntuitTaxReturnDecoder(PDFFile, ReturnType);

				List<string> tags = new List<string>();
				if (!string.IsNullOrEmpty(decoder.ReturnType)) {
					if (decoder.IsClientOrganizer) {
						tags.Add("organizer.tags.accounting.belnoren.com");
					} else {
						tags.Add(BelnoRen.TagNames.BelnoRen.Accounting.TaxReturn.GetTag(decoder.ReturnType));
					}
				}

				if (decoder.IsEFileAcceptanceLetter) {
					tags.Add("acceptanceletter.efile.tags.accounting.belnoren.com");
				}

				if (tags.Count == 0 && !SkipMiscTag) {
					tags.Add("misc.tags.core.belnoren.com");
				}

				return tags;
			}
		}

		public DocPropertyInfo GetDocProperties() {
			DocPropertyInfo info = new DocPropertyInfo(Properties, Tags);

			if (Firm != null) {
				info["BelnoRen.Accounting.Firm"].UnionWith(Firm.Aliases);
			}

			// With no client, the document is related to the firm's internal documents instead.
			if (Client == null) {
				info["BelnoRen.Accounting.FirmToInternalDocuments"].Add(new NamedValue("core.belnoren.com", "relationship", "BelnoRen.Accounting.FirmToInternalDocuments"));
			}

			if (Client != null) {
				info["BelnoRen.Accounting.FirmClient"].UnionWith(Client.Aliases);

				if (Engagement != null) {
					info["BelnoRen.Accounting.ClientTaxEngagement"].Add(Engagement.Identity);
				}
			}

			return info;
		}
	}
}
