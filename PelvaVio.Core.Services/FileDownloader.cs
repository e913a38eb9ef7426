/*
 * Fetches a URI with WebClient and copies the response into a new file or a caller's stream
 * through the temp file service's CopyStream. Every overload ends in DownloadTo with a timeout and
 * optional credentials. The static constructor replaces the process-wide ServicePointManager
 * certificate callback with ValidateServerCertificate, which hands off to whatever callback was
 * installed before this type was first used.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices; //needed for [ComVisible(false)] 

namespace PelvaVio.Core.Services
{
	[ComVisible(false)]
	public class FileDownloader
	{	
		/// <summary>
		/// In milliseconds: 100 * 60 * 1000 = 6000000, or 100 minutes, applied as the response
		/// stream's ReadTimeout.
		/// </summary>
		private static readonly int DEFAULT_TIMEOUT = 100 * 60 * 1000;
		private string	_uri;
		private string	_targetFileName;

		/// <summary>
		/// Static field initializers run before the static constructor body, so this captures the
		/// callback that was present before it is replaced.
		/// </summary>
		private static readonly RemoteCertificateValidationCallback __defaultValidationCallback =
#pragma warning disable 612  //disable Obsolete warnings
			ServicePointManager.ServerCertificateValidationCallback;
#pragma warning restore 612

		public string TargetFileName
		{
			get
			{
				return _targetFileName;
			}
		}

		/// <summary>
		/// With no file name, Download would pass null to FileStream, which throws; an instance
		/// built this way is meant for DownloadTo.
		/// </summary>
		public FileDownloader(string uri)
		{
			_uri				= uri;
			_targetFileName		= null;
		}

		public FileDownloader(string uri, string filename) : this(uri)
		{
			_targetFileName		= filename;
		}

		public void Download()
		{
			Download(DEFAULT_TIMEOUT, null);
		}

		public void Download(string userName, string password)
		{
			Download(DEFAULT_TIMEOUT, new NetworkCredential(userName, password));			
		}

		private void Download(int timeOut, NetworkCredential credentials)
		{
			// FileMode.Create truncates any existing file at the target path.
			using (Stream output = new FileStream(_targetFileName,FileMode.Create,FileAccess.Write,FileShare.None))
			{
				DownloadTo(output, timeOut, credentials);
			}
		}

		public void DownloadTo(Stream output)
		{
			DownloadTo(output, DEFAULT_TIMEOUT, null);
		}
		public void DownloadTo(Stream output, int timeOut)
		{
			DownloadTo(output, timeOut, null);
		}

		public void DownloadTo(Stream output, int timeOut, NetworkCredential credentials)
		{
			using (WebClient webClient = new WebClient())
			{
				// Without credentials, WebClient keeps its default and no user name or password is
				// set.
				if (credentials != null)
				{
					webClient.Credentials = credentials;
				}
				
				using (Stream input = webClient.OpenRead(_uri))
				{
					input.ReadTimeout = timeOut;
					ServiceManager.Get<IManagedTempFileService>().CopyStream(input, output);
				}
			}
		}




		/// <summary>
		///  Routes server certificate validation through ValidateServerCertificate
		/// </summary>
        static FileDownloader()
        {
			ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
		}

		/// <summary>
		/// Defers to the previously installed validation callback, otherwise
		/// accepts only certificates without policy errors
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="certificate"></param>
		/// <param name="chain"></param>
		/// <param name="sslPolicyErrors"></param>
		/// <returns></returns>
		private static bool ValidateServerCertificate(
			object sender,
			X509Certificate certificate,
			X509Chain chain,
			SslPolicyErrors sslPolicyErrors)
		{
            // A previously installed callback makes the decision on its own; otherwise only a
            // certificate with no SSL policy errors passes.
            if (__defaultValidationCallback != null)
            {
                return __defaultValidationCallback(sender, certificate, chain, sslPolicyErrors);
            }

            return (sslPolicyErrors == SslPolicyErrors.None);
		}
	}
}
