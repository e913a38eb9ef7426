/*
 * Base for the selectable CSV import types. It derives Name, Domain and DisplayName from a
 * CsvFileType, and it owns the CsvConnection whose file path is set through DataFile. Create,
 * implemented by subclasses, hands that same connection to the importer it builds.
 */
using System;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Import.Interfaces;

namespace PelvaVio.Client.Import.Implementation.CsvImport
{
    public abstract class CsvImportType : IClientImporterTypes
    {
        private readonly CsvFileType _type;
        protected CsvConnection Connection = new CsvConnection( "Select .csv file for import..." );

        /// <summary>
        /// For Outlook this gives Name "outlook", Domain "outlookcsv.com" and DisplayName "CSV
        /// Outlook Format".
        /// </summary>
        protected CsvImportType( CsvFileType csvFileType )
        {
            _type = csvFileType;
            Name = _type.ToString().ToLowerInvariant();
            Domain = string.Format( "{0}csv.com", Name );
            DisplayName = string.Format( "CSV {0} Format", _type );
        }

        /// <summary>
        /// A type whose extension setting is NotSet is switched to Enabled and saved, but only when
        /// hasValidTarget is true. An explicit non-Enabled setting is left as is, and the type
        /// reports as inactive.
        /// </summary>
        public bool IsActive( bool hasValidTarget )
        {
            var options = OptionsConfig.Fetch();
            var isDisabled = options.GetExtensionEnabled( Name.ToLower() ) == ExtensionEnabled.NotSet;
            if (hasValidTarget && isDisabled)
            {
                options.SetExtensionEnabled( Name.ToLower(), ExtensionEnabled.Enabled );
                options.ApplyEdit();
                options.Save();
            }
            return (options.GetExtensionEnabled( Name.ToLower() ) == ExtensionEnabled.Enabled);
        }

        public string Name { get; protected set; }

        public string Domain { get; protected set; }

        public string DisplayName { get; protected set; }

        public bool CreateFirmAlias { get { return false; } }

        public bool PromptForFile { get { return false; } }

        public bool SupportsFilePickup { get { return false; } }

        public bool RequiresDataFile { get { return true; } }

        public string DataFile 
        { 
            get { return Connection.DataFilePath; }
            set { Connection.DataFilePath = value; } 
        }

        public bool RequiresDataFolder { get { return false; } }

        public string DataFolder
        {
            get { return null; }
            set { throw new NotSupportedException(); }
        }

        public override string ToString()
        {
            return DisplayName;
        }

        public abstract IClientImporter Create();
    }
}
