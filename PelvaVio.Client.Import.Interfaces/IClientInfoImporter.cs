/*
 * Disposable importer session. It exposes the firm and a template, discovers clients through a
 * per-client callback with progress reports, creates engagements, collects client files into a
 * manifest and walks a client with a visitor.
 */
using System;

using PelvaVio.Client.DataModel.Accounting;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Client.Import.Interfaces.Visitor;

namespace PelvaVio.Client.Import.Interfaces {
	public interface IClientInfoImporter: IDisposable {

		bool HasExternalUI { get; }

		string StateDirectory { get; }

		FirmInfo Firm { get; }

		bool TryGetTemplate(out TemplateItem item);

		void DiscoverClients(Action<ClientInfo> client, Action<int> progress);

		void CreateEngagement(ClientEntity client);


		void GetClientFiles(ClientInfo client, ImportManifestInfo manifest);

		void VisitClient(IClientImportVisitor visitor, ClientInfo client);
	}
}
