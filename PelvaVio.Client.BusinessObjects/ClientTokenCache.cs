/*
 * Caches a REST configuration for one user, built from a delegation token, and rebuilds it once it
 * is more than MaxTokenAge hours old. The email-only constructor builds the configuration at once;
 * the other wraps a given token with a default server configuration. Every public accessor goes
 * through GetRestConfig. It either returns the cached UserCfg under a lock on the instance, or
 * fetches token and user info again, checks the email and retries network failures.
 * RestConfiguration and CreateDelegatedProtocol write fields on the cached object, so those
 * changes last until the next refresh.
 */
using System;
using BelnoRen;
using BelnoRen.Proto;
using BelnoRen.Rest;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.BusinessObjects
{
    public sealed class ClientTokenCache
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// Counted in hours by Expired.
        /// </summary>
        private const int MaxTokenAge = 1;

        private readonly string _userEmail;
        private DateTime _tokenAquired;
        private UserCfg _restUserCfg;
        private readonly string _deviceId;

        public ClientTokenCache(string userEmail)
        {
            _userEmail = userEmail;
            // Device identifier attached as LockToken to the configuration that GetRestConfig
            // builds.
            _deviceId = LockToken.UniqueId;
            // Fetches at once, so a failed login or a user mismatch throws from the constructor.
            GetRestConfig();
        }

        public ClientTokenCache(string userEmail, string token)
        {
            _userEmail = userEmail;
            _tokenAquired = DateTime.UtcNow;
            DelegationTokenResponse dtResponse =
                DelegationTokenResponse.CreateBuilder().SetMessage(
                    new DelegationTokenResponse.Types.Message.Builder().SetToken(token).SetUserEmail
                        (userEmail).Build()).Build();
            _restUserCfg = new UserCfg(_userEmail, dtResponse, new ServerCfgBase())
            {
                LockToken = _deviceId
            };
        }

        private UserCfg GetRestConfig()
        {
            // There are cases where this is accessed without being logged in. GetRestConfig
            // should just throw here and go back to the login screen.
            if (String.IsNullOrEmpty(_userEmail))
            {
                throw new AccessDenied();
            }
            // Locking on the instance makes refreshes run one at a time: concurrent callers wait
            // for one fetch instead of starting their own, and the lock stays held during retry
            // sleeps.
            lock (this)
            {
                if (_restUserCfg != null && !Expired)
                {
                    return _restUserCfg;
                }
                int retries = 0;
              retry:
                try
                {
                    // The clock is reset and the cache cleared before fetching; if every attempt
                    // fails the cache stays null, so the next call fetches again.
                    _tokenAquired = DateTime.UtcNow;
                    _restUserCfg = null;
                    TokenInfo tokenInfo;
                    UserInfo userInfo;
                    try
                    {
                        tokenInfo = TokenInfo.Get();
                        userInfo = UserInfo.Get();
                        // A session belonging to a different user than the one this cache was made
                        // for is rejected.
                        if (userInfo.Email != _userEmail)
                        {
                            throw new AccessDenied();
                        }
                    }
                    catch (AccessDenied)
                    {
                        throw;
                    }
                    catch (System.Net.WebException)
                    {
                        throw;
                    }
                    catch (Exception e)
                    {
                        // Any other failure here is wrapped as AccessDenied; WebExceptions pass
                        // through to the retry.
                        throw new AccessDenied(e.Message, e);
                    }

                    // The token string holds a JSON-encoded DelegationTokenResponse.
                    DelegationTokenResponse dtResponse =
                        ProtoSerializer.TransformJsonStringToMessage<DelegationTokenResponse>(
                            tokenInfo.Token);
                    _restUserCfg = new UserCfg(_userEmail, dtResponse, new ServerCfgBase(Affinity.DesktopRestUri))
                                       {
                                           LockToken = _deviceId
                                       };
                    return _restUserCfg;
                }
                catch (System.Net.WebException wex)
                {
                    retries++;
                    // Allows three attempts in all: the first failure sleeps 100 ms, the second
                    // sleeps 200 ms, and the third rethrows.
                    if (retries < 3)
                    {
                        Logger.Warn(wex);
                        System.Threading.Thread.Sleep(100*retries);
                        goto retry;
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        public bool Expired
        {
            // The age must be strictly more than one hour: a token 60 minutes old is still valid,
            // one 61 minutes old is expired.
            get { return ((DateTime.UtcNow - _tokenAquired).TotalHours > MaxTokenAge); }
        }

        public UserCfg RestConfiguration
        {
            get
            {
                var restConfig = GetRestConfig();
                // The pusher socket id is read again from app configuration on each access and
                // written onto the shared cached object.
                restConfig.PusherSocket = PelvaVio.Core.Configuration.ConfigManager.Instance.GetAppProperty("PusherSocketId");
                return restConfig;
            }
        }
                
        public string UserEmail 
        { 
            get
            {
                return _userEmail;
            }
        }
        
        public string BasicAuth
        {
            get
            {
                // For example, email E and token T give E:T, which is ASCII-encoded, then
                // Base64-encoded, then prefixed with Basic; ASCII encoding turns non-ASCII
                // characters into question marks.
                string userNameAndApiToken = string.Format("{0}:{1}", _userEmail, RestConfiguration.AccessToken);
                byte[] encodedUserNameAndPass = System.Text.Encoding.ASCII.GetBytes(userNameAndApiToken);
                string base64EncodedUserNameAndApiToken =
                    Convert.ToBase64String(encodedUserNameAndPass);
                return "Basic " + base64EncodedUserNameAndApiToken;
            }
        }

        public DelegatedProtocol CreateDelegatedProtocol()
        {
            // Rewrites RootUri on the cached configuration through DomainManager so the host
            // carries the current subdomain suffix; repeated calls replace an existing suffix
            // rather than adding another.
            RestConfiguration.RootUri = DomainManager.ProcessUri(RestConfiguration.RootUri);
            return new DelegatedProtocol(RestConfiguration);
        }
    }
}
