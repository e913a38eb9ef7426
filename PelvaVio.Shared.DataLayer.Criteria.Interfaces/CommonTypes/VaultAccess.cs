/*
 * Holds three string constants, Admin, User and Any, each equal to its own name.
 */
namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
	/// <summary>
	/// Vault access constants.
	/// </summary>
	public sealed class VaultAccess {
		public const string Admin = "Admin";
		public const string User = "User";
		public const string Any = "Any";
	}
}
