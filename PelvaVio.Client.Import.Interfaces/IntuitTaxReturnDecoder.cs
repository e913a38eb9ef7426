using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace PelvaVio.Client.Import.Interfaces {
	/// <summary>
	/// Kinds of tax return; the decoder keeps the tax type as a string and does not convert it to
	/// this enum.
	/// </summary>
	public enum TaxType {
		Individual,
		Partnership,
		Corporate,
		SCorporate,
		Fiduciary,
		Exempt,
		Estate,
		Gift,
		Benefit,
		NonResident,
		Organizer
	}

	/// <summary>
	/// Reads return details from the names of tax software output files; formats are tried in order
	/// and the first match wins.
	/// </summary>
	public class IntuitTaxReturnDecoder {
		/// <summary>
		/// Example: "2012_C0001_Smith John_1040_Individual.pdf" gives year 2012, client C0001, name
		/// "Smith John", return type 1040 and tax type Individual.
		/// </summary>
		private const string FileFormat1 = @"(?<year>[0-9]{4})_(?<clientid>.{1,8})_(?<name>.*)_(?<returntype>[^_]+)_(?<taxtype>[^_.]+\.?)\.((pdf)|(xml))";	// [year_][clientid_][name_][returntype_][taxtype].* format can be [no.].[ext]
		/// <summary>
		/// Example: "Complete Return for C0001.pdf" gives client C0001 with the whole return in one
		/// file.
		/// </summary>
		private const string FileFormat2 = @"Complete Return for (?<clientid>.{1,8})\.((pdf)|(xml))";
		private const string FileFormat3 = @"(?<year>[0-9]{4}) (?<reporttype>.+\.pdf";
		private const string EFileAcceptanceLetter = @"E-file Acceptance Letter (?<clientid>.{1,8})\.((pdf)|(xml))";

		public bool CompleteReturn { get; private set; }	// One PDF file contains all Forms as part of this return
		public bool IsReturn { get; private set; }
		public bool IsEFileAcceptanceLetter { get; private set; }
		public bool IsClientOrganizer { get; private set; }

		public string ReportType { get; private set; }	// e.g., Organizer, Final, Draft
		public string Year { get; private set; }	// e.g., 2002

		public string ClientId { get; private set; }
		public string Name { get; private set; }	// last name with first followed if any
		public string ReturnType { get; private set; }
		public string TaxType { get; private set; }	// Individual, Partnership, ...


		/// <summary>
		/// True only when the file name carried a client id.
		/// </summary>
		public bool IsClientSpecific {
			get { return !string.IsNullOrEmpty(ClientId); }
		}

		/// <summary>
		/// A non-empty returnType overrides any return type taken from the file name, except for
		/// e-file acceptance letters; "Organizer" is compared with case.
		/// </summary>
		public IntuitTaxReturnDecoder(string fileName, string returnType) {
			InitByFilename(fileName);
			if (!IsEFileAcceptanceLetter && !string.IsNullOrEmpty(returnType)) {
				IsEFileAcceptanceLetter = false;
				ReturnType = returnType;

				if (returnType.Equals("Organizer")) {
					IsClientOrganizer = true;
				}
			}
		}

		public IntuitTaxReturnDecoder(string fileName) {
			InitByFilename(fileName);
		}

		/// <summary>
		/// A name matching none of the formats leaves every field at its default.
		/// </summary>
		private void InitByFilename(string fileName) {

			bool success;

			//
			// Get filename fields if properly named, ie if given by Intuit Quickbooks
			//
			Hashtable nc = MatchNamedCaptures(new Regex(FileFormat1, RegexOptions.IgnoreCase), fileName, out success);
			if (success) {
				Year = (String)nc["year"];
				ClientId = (String)nc["clientid"];
				Name = (string) nc["name"];
				ReturnType = (string) nc["returntype"];
				TaxType = (string) nc["taxtype"];

				IsReturn = true;
				return;
			}


			//
			// IF file in format of "Complete return for NNNNNNNN.pdf", all return and statements come in one PDF with certain bookmarks
			//
			nc = MatchNamedCaptures(new Regex(FileFormat2, RegexOptions.IgnoreCase), fileName, out success);
			if (success) {
				ClientId = (string)nc["clientid"];
				ReturnType = "complete";
				CompleteReturn = true;
				IsReturn = true;
				return;
			}


			//
			// IF file in format of "E-file Acceptance Letter NNNNNNNN.pdf"
			//
			nc = MatchNamedCaptures(new Regex(EFileAcceptanceLetter, RegexOptions.IgnoreCase), fileName, out success);
			if (success) {
				IsEFileAcceptanceLetter = true;
				ClientId = (string)nc["clientid"];
			}
		}

		/// <summary>
		/// Only groups that captured something are added, so a missing key means the group did not
		/// match.
		/// </summary>
		private static Hashtable MatchNamedCaptures(Regex regex, string input, out bool match) {
			match = false;

			Hashtable hashtable = new Hashtable();

			// Match searches anywhere in the input, so a file name with a directory in front still
			// matches.
			Match m = regex.Match(input);

			if (m.Success) {
				GroupCollection grps = m.Groups;
				String[] captureNames = regex.GetGroupNames();

				foreach (String name in captureNames) {
					if (grps[name].Captures.Count > 0) {
						hashtable.Add(name, grps[name].Value);
					}
				}

				match = true;
			}

			return hashtable;
		}
	}
}
