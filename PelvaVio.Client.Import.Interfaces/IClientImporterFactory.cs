/*
 * Registry of client importer adapters: adapters are added and removed by type and listed through
 * Enumerate.
 */
using System;
using System.Collections.Generic;

namespace PelvaVio.Client.Import.Interfaces {
	public interface IClientImporterFactory {
		void AddAdapter(Type t);

		void RemoveAdapter(Type t);

		IEnumerable<IClientImporterTypes> Enumerate { get; }
	}
}
