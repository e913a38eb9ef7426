using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using BelnoRen.Client;
using BelnoRen.Rest;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Services;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
	/// <summary>
	/// Snapshot of the signed-in user taken at construction; it does not follow later sign-in
	/// changes.
	/// </summary>
	internal class CurrentUserInfo
	{
		public readonly bool SignedIn;
		public readonly string UserId;
		public readonly string UserEmail;
		private readonly ClientTokenCache _userToken;
		private readonly string _userDirectory;

		public CurrentUserInfo()
			: this(ServiceManager.Get<IConnectionManager>().ConnectionDetails)
		{
		}

		public CurrentUserInfo(ConnectionDetails details)
		{
			// Any failure while reading user info leaves the object signed out instead of
			// throwing.
			try
			{
				SignedIn = false;
				if (details.SignInStatus == SignInStatus.SignedIn && details.NetworkStatus == NetworkStatus.Online)
				{
					var ui = UserInfo.Get();
					UserId = ui.Id;
					UserEmail = ui.Email;
					_userToken = new ClientTokenCache(UserEmail);
					_userDirectory = GetWorkingDirectory(ui.Id);
					SignedIn = true;
				}
			}
			catch
			{
				SignedIn = false;
			}
			// When signed out, id and email are empty strings and the token is null, so BasicAuth
			// and CreateDelegatedProtocol throw.
			if (!SignedIn)
			{
				UserId = "";
				UserEmail = "";
				_userToken = null;
			}
		}

		public static string GetWorkingDirectory(string userId)
		{
			var workingDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			workingDir = Path.Combine(workingDir, "BelnoRen");
			string tempDir = Path.Combine(workingDir, "UploadTemp");
			// Keeps only the text after the last ':', e.g. "User:abc" gives "abc"; null becomes
			// empty.
			userId = userId == null ? "" : userId.IndexOf(':') >= 0 ? userId.Substring(userId.LastIndexOf(':') + 1) : userId;

			// Any id that is not 22 characters maps to one shared fallback folder.
			if (userId.Length != 22)
				userId = "A000000000000000000000";

			// The folder name is the decoded id formatted as a GUID in 32 hex digits without
			// dashes.
			var directoryName = new Guid(UniqueId.Decode(userId)).ToString("N");
			var userTempFolder = Path.Combine(tempDir, directoryName);
			if (!Directory.Exists(userTempFolder))
			{
				try
				{
					// since we are running as higher integrity, we need to set proper security on the directory
					Directory.CreateDirectory(userTempFolder, OnlyMeAccess());
				}
				catch
				{
					// if that fails there isn't a lot we can do, we wouldn't want to lose downloads because of it
					Directory.CreateDirectory(userTempFolder);
				}
			}
			return userTempFolder;
		}

		/// <summary>
		/// Grants full control to the current Windows user only.
		/// </summary>
		private static DirectorySecurity OnlyMeAccess()
		{
			// NOTE the directory permissions won't help anything if the files are not set properly, for instance inheritance needs to be blocked, the dumb lazy way to make sure of that is to inherit from the parent without allowing edit special permissions
			var sec = new DirectorySecurity();
			// this user is highest integrity, so no point in allowing anyone else
			var me = new FileSystemAccessRule(WindowsIdentity.GetCurrent().User, FileSystemRights.FullControl, AccessControlType.Allow);
			sec.AddAccessRule(me);
			return sec;
		}

		public ClientTokenCache ClientTokenCache
		{
			get
			{
				return _userToken;
			}
		}

		public string WorkingDirectory
		{
			get
			{
				return _userDirectory;
			}
		}

		public string BasicAuth
		{
			get
			{
				if (_userToken == null)
					throw new NetworkUnavailableException();
				return _userToken.BasicAuth;
			}
		}

		public DelegatedProtocol CreateDelegatedProtocol()
		{
			// With no token, waits 150 to 199 ms, shows a status message and throws.
			if (_userToken == null)
			{
				NetworkUnavailableException ex = new NetworkUnavailableException();

				// since this is called a lot, randomizing the wait time a little is a good idea
				Thread.Sleep(new Random().Next(150, 200));

				DisplayStatusMessageEventArgs.Publish(this, new StatusMessageDetail(ex.Message, true), true);

				throw ex;
			}

			return _userToken.CreateDelegatedProtocol();
		}
	}
}
