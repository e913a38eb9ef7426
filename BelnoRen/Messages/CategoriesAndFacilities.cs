/*
 * Event log category ids start at 1 and facility codes at 256, and each later member counts up by
 * one.
 */
using System.Configuration.Install;
using System.Security;
using System.Security.Permissions;
using BelnoRen;

#pragma warning disable 1591
namespace BelnoRen.Messages
{
	public enum Categories
	{
		General = 1,
		Shared,
		Server,
		Client,
		AppServer,
		DataExtraction
	}

	public enum Facilities
	{
		General = 256,
		Shared,
		Server,
		Client,
		OldSDK,
		AppServer,
		DataExtraction
	}
}
#pragma warning restore 1591
