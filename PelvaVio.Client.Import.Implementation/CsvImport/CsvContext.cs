/*
 * Wraps a CSV reader over the connection's data file for row-by-row reading. Initialize must run
 * once before Next, GetField or ParseError, because it creates the reader, records the header
 * names and picks how each row is classified. Each Next call reads a row and sets IsOrganization,
 * IsRepeat and ClientType for it from the organization column. It does this either by treating any
 * non-blank value as an organization name, or by parsing the value as a CsvClientType.
 * Organization names seen so far are kept for the life of the context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LumenWorks.Framework.IO.Csv;
using BelnoRen.Shared;

namespace PelvaVio.Client.Import.Implementation.CsvImport
{
    public class CsvContext : IDisposable
    {
        private readonly HashSet<string> _columnNames = new HashSet<string>( StringComparer.InvariantCultureIgnoreCase );
        /// <summary>
        /// Grows with every distinct organization value seen by DetermineUsingValue; it is never
        /// cleared, so repeats are detected across the whole file.
        /// </summary>
        private readonly HashSet<string> _organizationNames = new HashSet<string>( StringComparer.InvariantCultureIgnoreCase );
        private string _organizationColumnName;
        private CsvReader _reader;
        private bool _parseError;
        private Action DetermineIfOrganization;

        public CsvContext( CsvConnection connection )
        {
            Connection = connection;
            Initialized = false;
            ClientType = string.Empty;
        }

        public void Initialize( string organizationColumnName, bool isType = false )
        {
            // Repeat calls are ignored, even with different arguments, so the column and
            // classification mode chosen first stay in effect.
            if (Initialized)
            {
                return;
            }

            if (!Connection.IsValid)
            {
                throw new FileNotFoundException( string.Format( "Unable to find file {0} at the specified location.",  Connection.DataFilePath ) );
            }

            // Short rows get empty strings for missing fields, and malformed lines are skipped
            // rather than thrown.
            _reader = new CsvReader( Connection.DataFile, hasHeaders: true )
            {
                MissingFieldAction = MissingFieldAction.ReplaceByEmpty,
                DefaultParseErrorAction = ParseErrorAction.AdvanceToNextLine
            };

            try
            {
                _reader.GetFieldHeaders().ToList().ForEach( h => _columnNames.Add( h ) );
            }
            catch (Exception e)
            {
                // On a bad header the reader is disposed and Initialized stays false, so Dispose
                // will not dispose it again.
                _reader.Dispose();
                throw new InvalidFileFormatException( e );
            }

            _organizationColumnName = organizationColumnName;
            if (isType)
            {
                DetermineIfOrganization = DetermineUsingType;
            }
            else
            {
                DetermineIfOrganization = DetermineUsingValue;
            }
            Initialized = true;
        }

        public CsvConnection Connection { get; private set; }

        public bool Initialized { get; private set; }

        /// <summary>
        /// True if the reader flagged a parse error, or if the current row's type value was not
        /// recognized.
        /// </summary>
        public bool ParseError { get { return _reader.ParseErrorFlag || _parseError; } }

        public bool IsOrganization { get; private set; }

        public bool IsRepeat { get; private set; }

        public string ClientType { get; private set; }

        public bool Next()
        {
            _parseError = false;
            bool result = _reader.ReadNextRecord();
            // Classification runs even when ReadNextRecord returns false.
            DetermineIfOrganization();
            return result;
        }

        /// <summary>
        /// Unknown columns yield an empty string instead of an exception, so importers can ask for
        /// optional columns freely.
        /// </summary>
        public string GetField( string column )
        {
            if (!_columnNames.Contains( column ))
            {
                return string.Empty;
            }
            return _reader[column];
        }

        /// <summary>
        /// Splits on ';', trims each part and removes case-insensitive duplicates. For example
        /// "VIP; vip;Late" gives "VIP" and "Late". A trailing ';' yields an empty tag. A blank
        /// field returns null.
        /// </summary>
        public string[] GetTags( string column )
        {
            var value = GetField( column );
            if (string.IsNullOrWhiteSpace( value ))
            {
                return null;
            }

            var tags = new HashSet<string>( StringComparer.InvariantCultureIgnoreCase );
            foreach (var tag in value.Split( ';' ))
            {
                tags.Add( tag.Trim() );
            }
            return tags.ToArray();
        }

        public string GetOrganization()
        {
            return GetField( _organizationColumnName );
        }

        public void Dispose()
        {
            if (Initialized)
            {
                _reader.Dispose();
            }
            // The connection is disposed whether or not Initialize succeeded.
            Connection.Dispose();
        }

        private void DetermineUsingValue()
        {
            var organization = GetOrganization();
            IsRepeat = false;
            if (string.IsNullOrWhiteSpace( organization ))
            {
                IsOrganization = false;
                return;
            }

            IsOrganization = true;
            // Names are compared case-insensitively. A first "Acme" row sets IsRepeat false, and a
            // later "ACME" row sets IsRepeat true, with IsOrganization true both times.
            if (_organizationNames.Contains( organization ))
            {
                IsRepeat = true;
                return;
            }
            _organizationNames.Add( organization );
        }

        private void DetermineUsingType()
        {
            IsRepeat = false;
            // Spaces are removed, and Enum.TryParse below ignores case, so "non resident" parses
            // as NonResident. Numeric text is also accepted by Enum.TryParse.
            var clientType = GetOrganization().Replace(" ", "");
            CsvClientType ret;
            if (Enum.TryParse(clientType, true, out ret))
            {
                switch (ret)
                {
                    // Enum values not listed below leave IsOrganization and ClientType as the
                    // previous row set them.
                    default:
                        return;

                    case CsvClientType.Individual:
                        IsOrganization = false;
                        // Stores the input without spaces, as typed, so "corporate" stays
                        // lowercase.
                        ClientType = clientType.ToString();
                        return;

                    case CsvClientType.Benefit:
                    case CsvClientType.Corporate:
                    case CsvClientType.Estate:
                    case CsvClientType.Exempt:
                    case CsvClientType.Fiduciary:
                    case CsvClientType.Organizer:
                    case CsvClientType.Partnership:
                        IsOrganization = true;
                        ClientType = clientType.ToString();
                        return;

                    case CsvClientType.NonResident:
                        IsOrganization = true;
                        ClientType = "Non Resident";
                        return;

                    case CsvClientType.SCorporate:
                        IsOrganization = true;
                        ClientType = "SCorporate";
                        return;
                }
            }

            // Unrecognized text, including a blank value, counts as an individual with no type and
            // sets the row's parse error.
            IsOrganization = false;
            ClientType = string.Empty;
            _parseError = true;
        }
    }
}
