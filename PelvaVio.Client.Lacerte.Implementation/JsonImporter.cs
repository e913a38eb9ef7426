/*
 * Loads a firm and its clients from one JSON file when the importer is built, then answers every
 * lookup from that in-memory copy. The constructor reads the file named by the connection, parses
 * it into a FirmTransport, and indexes its clients by Identity. Later calls only read these fields
 * and never touch the file again. Engagements are not read, so engagement lookups return nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelnoRen.Proto;
using PelvaVio.Shared.Lib.ClientAdapter;

namespace PelvaVio.Client.Lacerte.Implementation
{
    class JsonImporter : IClientImporter
    {
        private readonly IClientImporterTypes _types;

        private readonly FirmTransport _import;
        private readonly Dictionary<Identity, BelnoRen.Proto.Client> _clients;
        /// <summary>
        /// The constructor replaces this value with connection.File before reading, so the file
        /// read is always the one the connection names.
        /// </summary>
        private readonly string _path = @"d:\working\lacerte\test.json";


        internal JsonImporter(IClientImporterTypes types, AdapterConnectionString connection)
        {
            _types = types;

            // A null or empty File stops construction before any file access.
            if (string.IsNullOrEmpty(connection.File))
            {
                throw new ArgumentException("File");
            }

            _clients = new Dictionary<Identity, BelnoRen.Proto.Client>();

            _path = connection.File;

            string protoJson = File.ReadAllText(_path);

            _import = ProtoSerializer.TransformJsonStringToMessage<FirmTransport>(protoJson);

            // Dictionary.Add throws on a repeated key, so a file that lists the same client
            // Identity twice makes construction fail.
            foreach (BelnoRen.Proto.Client client in _import.ClientList)
            {
                _clients.Add(client.Identity, client);
            }
        }

        public IEnumerable<BelnoRen.Proto.Client> Clients
        {
            // Returns the parsed list rather than the index, so enumeration follows the order of
            // the file.
            get { return _import.ClientList; }
        }

        public Firm Firm
        {
            get { return _import.Firm; }
        }

        public BelnoRen.Proto.Client GetClient(Identity id)
        {
            BelnoRen.Proto.Client client;
            // A null id yields null without a lookup, since the dictionary would throw on a null
            // key.
            if (id != null && _clients.TryGetValue(id, out client))
            {
                return client;
            }
            return null;
        }

        public Engagement GetEngagement(Identity clientId, Identity engagementId)
        {
            return null;
        }

        /// <summary>
        /// Returns an empty array, never null, so callers can enumerate the result without a check.
        /// </summary>
        public IEnumerable<Engagement> GetEngagements(Identity clientId)
        {
            return new Engagement[0];
        }

        public IClientImporterTypes Types
        {
            get { return _types; }
        }
    }
}
