/*
 * Two importer classes tie the DMS connection to the client-import framework. DmsImportProcess is
 * the factory: it reports the firm, built from the database identity file, and creates a
 * DmsClientImport per import. DmsClientImport opens one ImportVisitor over the database at
 * construction and routes every operation through it. Discovery walks all folders, while
 * VisitClient and GetClientFiles find one folder by the "folder-id" property stored under the
 * importer domain. Disposing the import disposes that visitor, so the import must not be used
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.IO;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DMS.DmsDataModel;
using PelvaVio.Client.Import.Interfaces.Visitor;
using PelvaVio.Core.Log;
using ClientInfo = PelvaVio.Client.DataModel.Objects.ClientInfo;
using TemplateItem=PelvaVio.Client.DataModel.Templates.TemplateItem;
using SimpleEntity = BelnoRen.Proto.SimpleEntity;

namespace PelvaVio.Client.DMS
{
    internal class DmsImportProcess : IClientImporter
    {
        private readonly IClientImporterTypes _importType;
        private readonly DmsConnection _connection;

        public DmsImportProcess(IClientImporterTypes importType, DmsConnection connection)
        {
            _importType = importType;
            _connection = connection;
        }

        public FirmInfo Firm
        {
            get
            {
                // Each read of Firm calls GetDatabaseIdentity, which creates the identity file on
                // first access.
                var alias = new NamedValue { Domain = "intuit.com", Key = "DmsGuid", Value = _connection.GetDatabaseIdentity(), };
                return new FirmInfo(alias, "Intuit DMS Database");
            }
        }

        public string Domain { get { return _importType.Domain; } }

        public IClientImporterTypes Types
        {
            get { return _importType; }
        }

        public virtual IFilePickup CreateFilePickup()
        {
            // File pickup is not supported, so a shared no-op instance is returned.
            return NullFilePickup.Instance;
        }

        /// <summary>
        /// Firm is evaluated here, once per import, and passed in so the import reuses the same
        /// FirmInfo.
        /// </summary>
        public IClientInfoImporter CreateImport() { return new DmsClientImport(_importType, Firm, _connection); }
    }

    internal class DmsClientImport : IClientInfoImporter
    {
        private readonly IClientImporterTypes _importType;
        private readonly FirmInfo _firm;
        private readonly DmsConnection _connection;
        private readonly ImportVisitor _visitor;

        private static readonly ILog Logger = LogManager.GetLogger();

        public DmsClientImport(IClientImporterTypes importType, FirmInfo firm, DmsConnection connection)
        {
            _importType = importType;
            _firm = firm;
            _connection = connection;
            // The visitor's DmsDatabase is opened on DatabasePath as it is at this moment.
            _visitor = _connection.CreateVisitor();
        }

        void IDisposable.Dispose()
        {
            _visitor.Dispose();
        }

        public int ClientCount { get { return _visitor.RootFolderCount; } }
        public bool HasExternalUI { get { return false; } }
        public string[] PasswordList { get; set; }

        public string StateDirectory { get { return _connection.DatabasePath; } }

        public FirmInfo Firm { get { return _firm; } }

        public EventHandler<ProgressChangedEventArgs> ReportProgress { get; set; }

        public Converter<SimpleEntity, bool> FileFolderFilter { get; set; }

        public bool TryGetTemplate(out TemplateItem item)
        {
            // The template id includes the importer type name, for example "Client Template DMS",
            // and the method always returns true.
            item = new TemplateItem("replace:%DISPLAYNAME%")
            {
                IsVault = true,
                Id = "Client Template " + _importType.Name,
            };
            _visitor.VisitTemplate(new TemplateVisitor(item));
            return true;
        }

        public void DiscoverClients(Action<ClientInfo> client, Action<int> progress)
        {
            _visitor.Visit(new ClientDiscoveryVisitor(_importType, client, true, false, progress));
        }

        public void CreateEngagement(Client.DataModel.Accounting.ClientEntity client)
        {
        }

        public void VisitClient(IClientImportVisitor visitor, ClientInfo client)
        {
            // Without folder-id the client cannot be matched to a DMS folder, so the call fails
            // with InvalidDataException instead of visiting.
            var folderId = client.GetProperty(new Client.DataModel.Objects.NamedKey(_importType.Domain, "folder-id"));
            if (folderId == null)
            {
                throw new InvalidDataException("Unable to locate client folder identity.");
            }
            _visitor.VisitOne(visitor, folderId);
        }

        public void GetClientFiles(ClientInfo client, DataModel.Objects.ImportManifestInfo manifest)
        {
            // The manifest builder is disposed after the single folder visit, even if the
            // folder-id lookup throws.
            using (var visitor = new ClientManifestBuilder(_importType, manifest, true, true))
            {
                var folderId = manifest.GetClientProperty(new Client.DataModel.Objects.NamedKey(_importType.Domain, "folder-id"));
                if (folderId == null)
                {
                    throw new InvalidDataException("Unable to locate client folder identity.");
                }
                _visitor.VisitOne(visitor, folderId);
            }
        }
    }
}
