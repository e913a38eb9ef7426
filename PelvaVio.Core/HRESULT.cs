#region

using System;
using PelvaVio.Core.Configuration;

#endregion

namespace PelvaVio.Core
{
	public class HRESULT
	{
		int _errorCode;

		public HRESULT( int errorCode )
		{
			_errorCode = errorCode;
		}

		/// <summary>
		/// Gets the error code value for this <see cref="HRESULT"/>.
		/// </summary>
		public int ErrorCode
		{
			get { return _errorCode; }
		}

		/// <summary>
		/// Gets the URL of help for this <see cref="HRESULT"/>.
		/// </summary>
		public string HelpUrl
		{
			// The sign is dropped, so code -1610612735 links to err_1610612735.html under the base
			// URI. Math.Abs throws OverflowException for int.MinValue.
			get { return string.Format( "{0}err_{1}.html", HelpBaseUri, Math.Abs( _errorCode ) ); }
		}

		string HelpBaseUri
		{
			get
			{
				// The SDKHelpBaseUri app property overrides the default; it must end with a slash,
				// since nothing is inserted before "err_".
				return ServiceManager.Instance.Get<IConfigurationManagerEx>().GetAppProperty( "SDKHelpBaseUri", "http://help.belnoren.com/sdk/errorcodes/" );
			}
		}
	}
}
