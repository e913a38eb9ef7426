/*
 * Locks and unlocks documents on the server, using protocol messages for the documents and
 * results.
 */
using static BelnoRen.Proto.NodeResponse.Types;

namespace PelvaVio.Client.Common.Interfaces
{
	public interface IServerLockManager
	{
		Message Lock(Message document, string versionId = null);

		Message RequestUnlock(Message document);

		/// <summary>
		/// The bypassVeto overload lets the caller choose whether a veto can block the unlock.
		/// </summary>
		Message RequestUnlock(Message document, bool bypassVeto);

		Message ForceUnlock(Message document);

		void RestoreLockData();

		bool DocumentInUse(Message document);

		void RemoveLockFromCache(Message document);
	}
}
