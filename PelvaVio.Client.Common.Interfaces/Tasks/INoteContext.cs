/*
 * Permission and user context for one note: whether editing is enabled, the note itself, and
 * saving it.
 */
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public interface INoteContext : IPermissionContext, IHaveUserContext
	{
		bool Enabled { get; }

		NoteInfo Note { get; }

		void SaveNote(NoteInfo note);
	}
}
