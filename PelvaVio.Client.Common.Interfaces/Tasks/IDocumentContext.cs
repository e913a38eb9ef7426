/*
 * Permission context that also exposes the documents it applies to.
 */
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public interface IDocumentContext : IPermissionContext
	{
		IDocInfoEnumerator Documents { get; }
	}
}
