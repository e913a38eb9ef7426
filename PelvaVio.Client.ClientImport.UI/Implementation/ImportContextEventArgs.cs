/*
 * Event payloads for the import UI: a source change rewrites a model's connection, and a client
 * event carries the chosen client display.
 */
using System;
using PelvaVio.Shared.Lib.ClientAdapter;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.ClientImport.UI.Implementation
{
    public class SourceChangedEventArgs : AdapterChangedEventArgs
    {
        public string Source;
        public IClientImporterTypes ImporterType;

        public override void UpdateModel(ImportModel model)
        {
            // Resetting first means an invalid change leaves the connection cleared rather than
            // keeping the previous source.
            model.Connection.Reset();
            if (Valid)
            {
                model.Connection.Source = Source;
            }
        }
    }

    public class ClientEventArgs : EventArgs
    {
        public ClientDisplay Client;
    }
}
