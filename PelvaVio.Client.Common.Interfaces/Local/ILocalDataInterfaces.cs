using System.Collections.Generic;
using System.IO;
using static BelnoRen.Proto.NodeResponse.Types;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Crypto;
using BelnoRen;
using BelnoRen.Proto;

namespace PelvaVio.Client.Common.Interfaces.Local
{
	/// <summary>
	/// Encryption and decryption with a per-account local key.
	/// </summary>
	public interface ILocalEncryption
	{
		/// <summary>
		/// This method will return the local encryption key for a given account name
		/// </summary>
		/// <param name="accountName">The account name.</param>
		/// <returns></returns>
		AES256Key GetLocalEncryptionKey(string accountName);

		/// <summary>
		/// This method will take the given stream and return a stream that has been encrypted with the local key
		/// </summary>
		/// <param name="dataStream">The data stream.</param>
		/// <returns></returns>
		Stream EncryptDataStream(Stream dataStream);

		/// <summary>
		/// Encrypts the data stream to byte array.
		/// </summary>
		/// <param name="dataStream">The data stream.</param>
		/// <returns></returns>
		byte[] EncryptDataToByteArray(Stream dataStream);

		/// <summary>
		/// Encrypts the data to byte array.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns></returns>
		byte[] EncryptDataToByteArray(byte[] data);

		/// <summary>
		/// Encrypts the data to byte array.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns></returns>
		byte[] EncryptDataToByteArray(string data);

		/// <summary>
		/// Encrypts the data to string.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <returns></returns>
		string EncryptDataToString(string data);

		/// <summary>
		/// This method will take the given stream and return a stream that has been decrypted with the local key
		/// </summary>
		/// <param name="encryptedStream">The encrypted stream.</param>
		/// <returns></returns>
		Stream DecryptDataStream(Stream encryptedStream);
		/// <summary>
		/// Decrypts the encrypted stream to byte array.
		/// </summary>
		/// <param name="encryptedStream">The encrypted stream.</param>
		/// <returns></returns>
		byte[] DecryptDataToByteArray(Stream encryptedStream);

		/// <summary>
		/// Decrypts the encrypted data to byte array.
		/// </summary>
		/// <param name="encryptedData">The encrypted data.</param>
		/// <returns></returns>
		byte[] DecryptDataToByteArray(byte[] encryptedData);

		/// <summary>
		/// Decrypts the encrypted data to byte array.
		/// </summary>
		/// <param name="encryptedData">The encrypted data.</param>
		/// <returns></returns>
		byte[] DecryptDataToByteArray(string encryptedData);

		/// <summary>
		/// Decrypts the encrypted data to string.
		/// </summary>
		/// <param name="encryptedData">The encrypted data.</param>
		/// <returns></returns>
		string DecryptDataToString(string encryptedData);
	}

	/// <summary>
	/// Resolves the account name for a message.
	/// </summary>
	public interface ILocalAccountContext
	{
		string GetAccountName(Message msgIHaveAccountName);
	}

	/// <summary>
	/// Each method takes objects for one account and returns the processed result for that account.
	/// </summary>
	public interface ILocalDataProcessor
	{
		BelnoRen.Proto.Client ProcessClient(BelnoRen.Proto.Client client, string accountName);

		DocumentProperties ProcessDocumentProperties(DocumentProperties properties, string accountName);

		IEnumerable<Association> ProcessAssociations(IEnumerable<Association> associations, string accountName);

		IEnumerable<Property> ProcessProperties(IEnumerable<Property> properties, string accountName);

		IEnumerable<Identity> ProcessAliases(IEnumerable<Identity> aliases, string accountName);
	}

	public interface ILocalMetadata
	{
		/// <summary>
		/// Writes local metadata for the account.
		/// </summary>
		void WriteMetadata(string accountName);
		
		/// <summary>
		/// Validates the local path.
		/// </summary>
		/// <param name="accountName">Name of the account.</param>
		/// <param name="errorIfNoPath">if set to <c>true</c> [error if no path].</param>
		void ValidateLocalPath(string accountName, bool errorIfNoPath);
		
		/// <summary>
		/// Validates the local path.
		/// </summary>
		/// <param name="accountName">Name of the account.</param>
		/// <param name="path">The path.</param>
		/// <param name="errorIfNoPath">if set to <c>true</c> [error if no path].</param>
		void ValidateLocalPath(string accountName, string path, bool errorIfNoPath, bool onEntry);

		string GetLocalDataPath(string accountName);

		/// <summary>
		/// Path of one document version's file; GetAbsoluteFilePath returns the full path.
		/// </summary>
		string GetFilePath(string docVersionId, string accountName);

		string GetAbsoluteFilePath(string docVersionId, string accountName);

		/// <summary>
		/// Signature matches an event handler so it can subscribe to connection changes.
		/// </summary>
		void OnConnectionChanged(object sender, ConnectionChangedEventArgs args);

		void UpdateData(string accountName);
	}
}
