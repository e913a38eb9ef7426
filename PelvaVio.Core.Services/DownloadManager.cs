/*
 * Downloads the resource behind an absolute URI, either into a per-instance temporary directory or
 * into a caller's stream, and removes the downloaded file and directory on Dispose. The
 * constructor validates the URI and creates the directory. Download derives a file name and hands
 * the transfer to FileDownloader, and Dispose deletes the downloaded file before disposing the
 * directory. The constructor and both download methods log any exception and rethrow it.
 */
using System;
using System.Runtime.InteropServices; //needed for [ComVisible(false)]
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using PelvaVio.Core;

namespace PelvaVio.Core.Services
{
	[ComVisible(false)]
	public class DownloadManager : IDisposable
	{
		#region Constants
		#endregion

		#region Error codes /descriptions
		#endregion

		#region Member variables
		private string					_uri;
		/// <summary>
		/// Temporary directory created by the managed temp file service; this instance owns it and
		/// releases it in Dispose.
		/// </summary>
		private IManagedTempDirectory   _tmpdir;
		/// <summary>
		/// Only Download sets this, so after DownloadTo alone it stays null and CleanUpfile finds
		/// nothing to delete, since File.Exists returns false for null.
		/// </summary>
		private string					_targetFilePath;
        #endregion
		#region static
		private static PelvaVio.Core.Log.ILog	Logger = PelvaVio.Core.Log.LogManager.GetLogger();
		#endregion

		#region Methods

		#region Constructor
		public DownloadManager(string URi)
		{
		    try
		    {
                ValidateFilePath(URi);
			    _uri = URi;
			    _tmpdir = ServiceManager.Instance.Get<IManagedTempFileService>().CreateDirectory();
			}
            catch (Exception e)
            {
                Logger.Error("Error creating online document", e);
                throw;
            }
		}
		#endregion


		/// <summary>
		/// Uri.IsWellFormedUriString with UriKind.Absolute is false for relative strings such as
		/// "docs/a.pdf"; the result is passed to the exception type's Assert.
		/// </summary>
		private void ValidateFilePath(string uri)
		{
			//Validate URI
			BelnoRen.Client.ELTABEX_InvalidUriException.Assert(Uri.IsWellFormedUriString(uri, UriKind.Absolute),uri);
			_uri = uri;
		}


		/// <returns>downloaded file path</returns>
		public string Download(string defaultFileName)
		{
		    try
		    {

			    _targetFilePath = GetTargetFilePath(_uri, defaultFileName);

			    FileDownloader fileDownloader = new FileDownloader(_uri, _targetFilePath);
			    fileDownloader.Download();

			    return _targetFilePath;
            }
            catch (Exception e)
            {
                Logger.Error("Error downloading online document", e);
                throw;
            }
		}

        /// <summary>
        /// Streams straight into output without touching the temp directory or _targetFilePath.
        /// </summary>
        public void DownloadTo(System.IO.Stream output)
        {
            try
            {

                FileDownloader fileDownloader = new FileDownloader(_uri);
                fileDownloader.DownloadTo(output);
            }
            catch (Exception e)
            {
                Logger.Error("Error downloading online document", e);
                throw;
            }
        }

		private string GetTargetFilePath(string URi, string defaultFileName)
		{
			Uri uri				= new Uri(URi);
			string fileName		= Path.GetFileName(Uri.UnescapeDataString(uri.LocalPath));

			return  Path.Combine(_tmpdir.Directory, string.IsNullOrEmpty(fileName) ? defaultFileName : fileName);
		}

		/// <summary>
		/// releases managed resources
		/// </summary>
		public void Dispose()
		{
		    // The file is deleted before the directory is disposed; a failure in either step is
		    // logged at info level and not rethrown.
		    try
		    {
                CleanUpfile(_targetFilePath);
			    _tmpdir.Dispose();
			}
			catch
			{
                Logger.InfoFormat("Error deleting directory {0}", _tmpdir.Directory);
			}
		}


		/// <summary>
		/// Deletion errors are logged and swallowed so that Dispose can still go on to the
		/// directory.
		/// </summary>
		private void CleanUpfile(string filePath)
		{
			//delete the file
			if(File.Exists(filePath))
			{
				try
				{
					File.Delete(filePath); //delete file
				}
				catch(Exception e)
				{
					Logger.InfoFormat("Cleanup failed for file {0}, reason: {1}", filePath, e.ToString());
				}
			}

		}
		#endregion


	}
}
