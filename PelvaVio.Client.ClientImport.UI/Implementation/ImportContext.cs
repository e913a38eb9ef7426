/*
 * Connects one import run's UI to its model and importer. It exposes the model's account values,
 * lazily builds the importer from the model's connection and chooses a file pickup source. It also
 * relays six import events: code driving the import calls a relay method such as StartImport,
 * PublishClient or StatusClient, and subscribers to the matching event get the same sender and
 * arguments. Reading FilePickup also forces the importer to be created, and both are cached for
 * the context's lifetime.
 */
using BelnoRen.Proto;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Shared.Lib.ClientAdapter;
using PelvaVio.Core.EventBroker.Events;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using PelvaVio.Core.Log;
using PelvaVio.Core.EventBroker.Events.UI.BrowserHandling;
using PelvaVio.Core.EventBroker.Events.UI.ClientHandling;
using PelvaVio.Client.Common.Interfaces.UI;
using PelvaVio.Resources;
using System.Windows.Forms;
using PelvaVio.Resources.LocalizedMessages;
using BelnoRen.Rest.Client;
using BelnoRen.Rest.Entities;
using BelnoRen.Rest.Entities.Query;
using PelvaVio.Core.Threading;
using DateTimeFormatter = PelvaVio.Client.BusinessObjects.DateTimeFormatter;

namespace PelvaVio.Client.ClientImport.UI.Implementation
{
    public class ImportContext
    {
        private readonly ImportModel _model;
        private IClientImporter _importer;
        private IFilePickup _filePickup;

        public ImportContext(ImportModel model)
        {
            _model = model;
        }

        public string Account
        {
            get { return _model.Account; }
        }

        public string AccountName
        {
            get { return _model.AccountName; }
        }

        public IClientImporter Importer
        {
            // The importer is created on first access through the factory registered with
            // ServiceManager and then reused, so every caller shares one importer bound to the
            // model's connection.
            get { return _importer ??
                         (_importer = ServiceManager.Instance.Get<IClientImporterFactory>().Create(_model.Connection)); }
        }

        public IFilePickup FilePickup
        {
            // When the importer's types report file pickup support, the importer itself must
            // implement IFilePickup or the cast throws InvalidCastException. Otherwise a
            // NullFilePickup stands in, so callers never get null here.
            get { return _filePickup ?? (_filePickup = Importer.Types.SupportsFilePickup ? (IFilePickup) Importer : new NullFilePickup()); }
        }

        public event EventHandler<ClientEventArgs> OnDiscoverClient;
        public event EventHandler<ClientStatusEventArgs> OnStatusClient;
        public event EventHandler<EventArgs> OnStartImport;
        public event EventHandler<EventArgs> OnEndImport;
        public event EventHandler<EventArgs> OnStartDiscoveryPhase;
        public event EventHandler<EventArgs> OnStartImportPhase;

        public void PublishClient(object sender, ClientEventArgs args)
        {
            // Copying the delegate first means the null check and the call use the same invocation
            // list, even if a handler unsubscribes in between. The other relay methods follow the
            // same pattern.
            var handlers = OnDiscoverClient;
            if (handlers != null)
                handlers(sender, args);
        }

        public void StatusClient(object sender, ClientStatusEventArgs args)
        {
            var handlers = OnStatusClient;
            if (handlers != null)
                handlers(sender, args);
        }

        public void StartImport(object sender, EventArgs args)
        {
            var handlers = OnStartImport;
            if (handlers != null)
                handlers(sender, args);
        }

        public void EndImport(object sender, EventArgs args)
        {
            var handlers = OnEndImport;
            if (handlers != null)
                handlers(sender, args);
        }

        public void StartDiscoveryPhase(object sender, EventArgs args)
        {
            var handlers = OnStartDiscoveryPhase;
            if (handlers != null)
                handlers(sender, args);
        }

        public void StartImportPhase(object sender, EventArgs args)
        {
            var handlers = OnStartImportPhase;
            if (handlers != null)
                handlers(sender, args);
        }

        /// <summary>
        /// Empty pickup source: Files yields nothing, HasFiles is false and WakeHandle is null, so
        /// a caller must not wait on the handle without checking it.
        /// </summary>
        private class NullFilePickup : IFilePickup
        {
            public IEnumerable<FilePickupInfo> Files
            {
                get { yield break; }
            }

            public bool HasFiles
            {
                get { return false; }
            }

            public System.Threading.WaitHandle WakeHandle
            {
                get { return null; }
            }
        }
    }
}
