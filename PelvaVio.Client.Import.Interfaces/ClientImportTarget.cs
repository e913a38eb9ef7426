/*
 * Repeatable class attribute that marks a type as a client import adapter. Its configuration is
 * fixed to Release plus ReadOnly, and Create turns each use into a ConfigurationEntry that carries
 * the attribute's Priority.
 */
using System;

using PelvaVio.Core.Services;

namespace PelvaVio.Client.Import.Interfaces {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class ClientImportTarget : LoadAttribute {
		public ClientImportTarget(ServiceLocation location)
			: base(location, ServiceConfiguration.Release | ServiceConfiguration.ReadOnly) {
		}

		public override ILoadStrategy Create(Type declType, ServiceLocation location, ServiceConfiguration configuration) {
			return new ConfigurationEntry(declType, location, configuration, Priority);
		}
	}
}
