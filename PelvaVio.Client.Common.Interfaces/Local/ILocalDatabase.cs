namespace PelvaVio.Client.Common.Interfaces.Local
{
	/// <summary>
	/// This interface is used to assist with establishing a connection to a local database and getting unique hashes or SSN values by account
	/// </summary>
	public interface ILocalDatabase
	{
		/// <summary>
		/// Opens the local database for the account.
		/// </summary>
		void EstablishConnection(string accountName);

		///<summary>
		///Establish the connection if not already established as indicated by Validate.
		///</summary>
		void EstablishConnection(string accountName, bool validate);

		/// <summary>
		///Get hash from ssn
		///</summary>
		string GetHash(string ssn);

		/// <summary>
		///Get SSN from hash
		///</summary>
		string GetSsn(string hash);
	}
}
