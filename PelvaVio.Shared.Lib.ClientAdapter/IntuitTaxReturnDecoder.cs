/*
 * Decodes tax-return file names by trying regex patterns in a fixed order:
 * year_clientid_name_returntype_taxtype with a pdf or xml extension, then "Complete Return for
 * <id>", then "E-file Acceptance Letter <id>". The first pattern that matches fills the properties
 * and decoding stops. A name that fits none leaves every string null and every flag false. The
 * setters are private, so values come only from the constructors. The two-argument constructor can
 * then replace the decoded return type.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace PelvaVio.Shared.Lib.ClientAdapter
{
	public class IntuitTaxReturnDecoder
	{
		/// <summary>
		/// The patterns are not anchored and are matched ignoring case. Backtracking limits
		/// clientid to the text before the next underscore. Because name is greedy, underscores
		/// inside it survive: "2019_AB12_Smith_Jo_1040_Individual.pdf" gives year 2019, clientid
		/// AB12, name Smith_Jo, returntype 1040 and taxtype Individual.
		/// </summary>
		const string FileFormat1 = @"(?<year>[0-9]{4})_(?<clientid>.{1,8})_(?<name>.*)_(?<returntype>[^_]+)_(?<taxtype>[^_.]+\.?)\.((pdf)|(xml))";
		const string FileFormat2 = @"Complete Return for (?<clientid>.{1,8})\.((pdf)|(xml))";
        const string FileFormat3 = @"(?<year>[0-9]{4}) (?<reporttype>.+\.pdf";
        const string EFileAcceptanceLetter = @"E-file Acceptance Letter (?<clientid>.{1,8})\.((pdf)|(xml))";

		private bool completeReturn;
		private bool isReturn;
        private bool isEFileAcceptanceLetter;
        private string reportType, year, clientId, name, returnType, taxType;

		public bool CompleteReturn { get { return completeReturn; } private set { completeReturn = value; } }
        public bool IsReturn { get { return isReturn; } private set { isReturn = value; } }
        public bool IsEFileAcceptanceLetter { get { return isEFileAcceptanceLetter; } private set { isEFileAcceptanceLetter = value; } }
		public string ReportType { get { return reportType; } private set { reportType = value; } }
		public string Year { get { return year; } private set { year = value; } }
		public string ClientId { get { return clientId; } private set { clientId = value; } }
		public string Name { get { return name; } private set { name = value; } }
		public string ReturnType { get { return returnType; } private set { returnType = value; } }
		public string TaxType { get { return taxType; } private set { taxType = value; } }

        /// <summary>
        /// Each pattern that can match requires at least one clientid character, so this is true
        /// exactly when some pattern recognised the file name.
        /// </summary>
        public bool IsClientSpecific
        {
            get
            {
                return !String.IsNullOrEmpty(ClientId);
            }
        }

        public IntuitTaxReturnDecoder(string fileName, string returnType) : this(fileName)
        {
            // The caller's return type replaces the decoded one, including the fixed "complete"
            // value, unless the file is an acceptance letter or the argument is null or empty.
            if (IsEFileAcceptanceLetter || String.IsNullOrEmpty(returnType)) return;

            IsEFileAcceptanceLetter = false;
            ReturnType = returnType;
        }

        public IntuitTaxReturnDecoder(string fileName)
        {
            InitByFilename(fileName);
        }

        private void InitByFilename(string fileName)
        {
            bool match;
            // Format 1 is tried first, so a name that fits it is never classed as a complete
            // return or an acceptance letter.
            Hashtable decoded = MatchNamedCaptures(new Regex(FileFormat1, RegexOptions.IgnoreCase), fileName, out match);
            if (match)
            {
                Year = (string)decoded["year"];
                ClientId = (string)decoded["clientid"];
                Name = (string)decoded["name"];
                ReturnType = (string)decoded["returntype"];
                TaxType = (string)decoded["taxtype"];
                IsReturn = true;
                return;
            }
            else
            {
                decoded = MatchNamedCaptures(new Regex(FileFormat2, RegexOptions.IgnoreCase), fileName, out match);
                if (match)
                {
                    ClientId = (string)decoded["clientid"];
                    // Format 2 carries no return type in the name, so a fixed marker is used and
                    // Year, Name and TaxType stay null.
                    ReturnType = "complete";
                    CompleteReturn = true;
                    IsReturn = true;
                    return;
                }

                decoded = MatchNamedCaptures(new Regex(EFileAcceptanceLetter, RegexOptions.IgnoreCase), fileName, out match);
                if (match)
                {
                    // Letters set only ClientId, and IsReturn stays false for them.
                    IsEFileAcceptanceLetter = true;
                    ClientId = (string)decoded["clientid"];
                    return;
                }
            }

        }

        /// <summary>
        /// Returns a Hashtable of the groups that captured, keyed by group name, plus match true.
        /// GetGroupNames also lists numbered groups, so "0" (the whole match) and the unnamed
        /// extension groups appear as well. An alternative that did not take part, such as pdf when
        /// the name ends in xml, is left out. On no match the table is empty and match is false.
        /// </summary>
        private static Hashtable MatchNamedCaptures(Regex regex, String input, out bool match)
        {

            match = false;

            Hashtable result = new Hashtable();
            Match m = regex.Match(input);

            if (m.Success)
            {

                GroupCollection groups = m.Groups;
                String[] groupNames = regex.GetGroupNames();

                foreach (String groupName in groupNames)
                    if (groups[groupName].Captures.Count > 0)
                        result.Add(groupName, groups[groupName].Value);

                match = true;

            }

            return result;

        }

    }
}
