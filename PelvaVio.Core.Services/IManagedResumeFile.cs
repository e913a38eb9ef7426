/*
 * Managed file tied to a user, an id and a resume type, which can be moved between states.
 */
using System;

namespace PelvaVio.Core.Services
{
	public interface IManagedResumeFile : IManagedFile
	{
		ResumeType ResumeType { get;  }

		String Id { get; }

		String UserId { get; }

        void MoveToState(FileStatus state);
	}
}
