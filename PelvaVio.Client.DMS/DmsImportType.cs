/*
 * Registers DMS as a client-side import source and decides whether it is offered. It lazily
 * creates one DmsConnection, shared by every importer it creates, and keeps its enabled state in
 * the options config under the lower-cased name "dms". IsActive reads that state and the
 * installation check on each call. A Good state is promoted to Quick once updates are allowed and
 * a valid target exists, and any exception logs a warning and saves Disabled.
 */
using System;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.DMS.DmsDataModel;
using PelvaVio.Core.Log;
using Csla.Core;

namespace PelvaVio.Client.DMS
{
    [ClientImportTarget(ServiceLocation.Client)]
    internal class DmsImportType : IClientImporterTypes
    {
        public const string StaticName = "DMS";
        public const string Domain = "dms.intuit.com";
        private DmsConnection _connection;

        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Created on first use, so the registry checks in DmsConnection run once per instance of
        /// this type.
        /// </summary>
        private DmsConnection Connection { get { return _connection ?? (_connection = new DmsConnection()); } }

        public bool IsActive(bool hasValidTarget)
        {
            try
            {
                var enabled = IsEnabled;
                if (enabled == ExtensionEnabled.Disabled || !Connection.IsInstalled)
                {
                    return false;
                }
                // Good passes only when updates are allowed and the caller has a valid target; it
                // is then saved as Quick, so later calls skip these two checks.
                if (enabled == ExtensionEnabled.Good)
                {
                    if (!ClientConstants.AllowUpdates() || !hasValidTarget)
                    {
                        return false;
                    }
                    IsEnabled = ExtensionEnabled.Quick;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                IsEnabled = ExtensionEnabled.Disabled;
                return false;
            }
        }

        string IClientImporterTypes.Domain { get { return Domain; } }

        public IClientImporter Create() { return new DmsImportProcess(this, Connection); }

        public override string ToString() { return DisplayName; }

        public string DisplayName { get { return "Intuit DMS"; } }
        public string Name { get { return StaticName; } }

        public bool CreateFirmAlias { get { return true; } }
        public bool PromptForFile { get { return false; } }
        public bool SupportsFilePickup { get { return false; } }

        private ExtensionEnabled IsEnabled
        {
            get
            {
                OptionsConfig opts = OptionsConfig.Fetch();
                return opts.GetExtensionEnabled(Name.ToLower());
            }
            // Each set fetches, edits and saves the options immediately.
            set
            {
                OptionsConfig opts = OptionsConfig.Fetch();
                opts.SetExtensionEnabled(Name.ToLower(), value);
                opts.ApplyEdit();
                opts.Save();
            }
        }

        public bool RequiresDataFile { get { return false; } }

        public string DataFile { get { return null; } set { throw new NotSupportedException(); } }

        public bool RequiresDataFolder { get { return true; } }

        public string DataFolder { get { return _connection.DatabasePath; } set { _connection.DatabasePath = value; } }
    }
}
