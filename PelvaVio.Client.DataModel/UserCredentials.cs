using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BelnoRen.Client;
using BelnoRen.Rest;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.DataModel
{
	/// <summary>
	/// The signed-in user as the data model's caches and REST requests see it: who the user is,
	/// where the user's caches live, the key the caches are encrypted with, and how to reach the
	/// REST API with the user's token. An instance never changes; ChangeConnection gives the one for
	/// the new connection state (the same instance when nothing changed).
	/// </summary>
	public sealed class UserCredentials
	{
		/// <summary>Nobody signed in: CanConnect is false and the folders and key are missing.</summary>
		public static readonly UserCredentials None = new UserCredentials();

		private readonly object _sync = new object();
		private byte[] _cryptoKey;
		private ClientTokenCache _tokenCache;

		private UserCredentials()
		{
			CanConnect = false;
		}

		private UserCredentials(string userId, string userEmail)
		{
			UserId = userId;
			UserEmail = userEmail;
			CanConnect = true;
		}

		public bool CanConnect { get; private set; }
		public string UserId { get; private set; }
		public string UserEmail { get; private set; }

		/// <summary>The product's folder in the user's application data (…/BelnoRen).</summary>
		public string BelnoRenAppDataFolder
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BelnoRen"); }
		}

		/// <summary>This user's cache folder: …/BelnoRen/Cache/&lt;user id as 32 hex digits&gt;.</summary>
		public string UserCacheFolder
		{
			get { return EnsureFolder(Path.Combine(BelnoRenAppDataFolder, "Cache", UserFolderName)); }
		}

		/// <summary>Where the user's opened vault files are kept for editing.</summary>
		public string UserEditCacheFolder
		{
			get { return EnsureFolder(Path.Combine(UserCacheFolder, "Edit")); }
		}

		/// <summary>Where encrypted copies of transferred files are kept.</summary>
		public string UserFilesCacheFolder
		{
			get { return EnsureFolder(Path.Combine(UserCacheFolder, "Files")); }
		}

		private string UserFolderName
		{
			get
			{
				CheckConnect();
				string id = UserId.Substring(UserId.LastIndexOf(':') + 1);
				try { return new Guid(UniqueId.Decode(id)).ToString("N"); }
				catch (Exception) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(id)).Replace('/', '_').Replace('+', '-').TrimEnd('='); }
			}
		}

		/// <summary>
		/// The 32-byte key that encrypts this user's caches. It is made at random once and kept in
		/// the user's cache folder protected for the current OS user (DPAPI, with the user's e-mail
		/// as entropy), so the caches stay readable across runs and only by this user.
		/// </summary>
		public byte[] UserCryptoKey
		{
			get
			{
				lock (_sync)
				{
					if (_cryptoKey != null)
						return _cryptoKey;
					string file = Path.Combine(UserCacheFolder, "cache.key");
					byte[] entropy = Encoding.UTF8.GetBytes(UserEmail.ToLowerInvariant());
					if (File.Exists(file))
					{
						try
						{
							_cryptoKey = ProtectedData.Unprotect(File.ReadAllBytes(file), entropy, DataProtectionScope.CurrentUser);
							if (_cryptoKey.Length == 32)
								return _cryptoKey;
						}
						catch (CryptographicException) { }
					}
					byte[] key = new byte[32];
					using (RNGCryptoServiceProvider rnd = new RNGCryptoServiceProvider())
						rnd.GetBytes(key);
					File.WriteAllBytes(file, ProtectedData.Protect(key, entropy, DataProtectionScope.CurrentUser));
					return _cryptoKey = key;
				}
			}
		}

		/// <summary>The REST protocol with this user's delegation token (fetched and renewed as needed).</summary>
		public DelegatedProtocol Connect()
		{
			CheckConnect();
			lock (_sync)
			{
				if (_tokenCache == null)
					_tokenCache = new ClientTokenCache(UserEmail);
				return _tokenCache.CreateDelegatedProtocol();
			}
		}

		/// <summary>
		/// The credentials for <paramref name="details"/>: the signed-in user's when signed in and
		/// online (this instance when it is already that user's), else None.
		/// </summary>
		public UserCredentials ChangeConnection(ConnectionDetails details)
		{
			if (details == null || details.SignInStatus != SignInStatus.SignedIn || details.NetworkStatus != NetworkStatus.Available)
				return CanConnect ? None : this;

			UserInfo user = UserInfo.Get();
			if (CanConnect && StringComparer.Ordinal.Equals(user.Id, UserId) && StringComparer.OrdinalIgnoreCase.Equals(user.Email, UserEmail))
				return this;
			return new UserCredentials(user.Id, user.Email);
		}

		private void CheckConnect()
		{
			if (!CanConnect)
				throw new NetworkUnavailableException();
		}

		private static string EnsureFolder(string path)
		{
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);
			return path;
		}

		public override string ToString()
		{
			return CanConnect ? UserEmail : "(nobody)";
		}
	}
}
