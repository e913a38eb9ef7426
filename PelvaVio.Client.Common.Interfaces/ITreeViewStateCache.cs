/*
 * Opens and closes the SQLite store behind tree view state and hands out its connection, typed
 * through the Mono.Data.Sqlite alias.
 */
using SQLiteConnection = Mono.Data.Sqlite.SqliteConnection;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Common.Interfaces
{
	public interface ITreeViewStateCache
	{
		void Open();

		void Close();

		SQLiteConnection GetConnection();

		bool SupportsTreeViewState();

	}
}
