/*
 * Reads and stores which folders are expanded for each account, view and client; expanded defaults
 * to true.
 */
using System.Collections;

namespace PelvaVio.Client.Common.Interfaces
{
	public interface ITreeViewState
	{
		ArrayList GetExpandedFolders(string accountId, string viewId, string clientId);

		void PersistExpandedFolders(string accountId, string viewId, string clientId, string folderid, bool expanded = true);
	}
}
