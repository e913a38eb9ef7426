#region

using System;

#endregion

namespace PelvaVio.Core
{
	/// <summary>
	/// Each code is 0xA0000000 plus a sequence number, read as a signed 32-bit int. For example,
	/// 0xA0000001 is 2684354561 unsigned, and minus 2^32 that gives -1610612735. The trailing
	/// comments list the hex value, the decimal value and the message, in that order.
	/// </summary>
	public static class HRESULTS
	{
		public static HRESULT SV_INVALID_USERNAME_OR_PASSWORD = new HRESULT( -1610612735 );        		//A0000001		-1610612735			The username or password is incorrect.
		public static HRESULT SV_SERVER_COMMUNICATION_ERROR = new HRESULT( -1610612734 );		    	//A0000002		-1610612734			Communication error with server.
		public static HRESULT SV_COMPANY_NOT_FOUND = new HRESULT( -1610612733 );				            //A0000003		-1610612733			Company not found.
		public static HRESULT SV_COMPANY_ACCESS_DENIED = new HRESULT( -1610612732 );						//A0000004		-1610612732			BelnoRen server denied to access to company resources.
		public static HRESULT SV_ERROR_SAVING_DOCUMENT = new HRESULT( -1610612731 );						//A0000005		-1610612731			Error saving document.
		public static HRESULT SV_UNEXPECTED_END_OF_STREAM = new HRESULT( -1610612730 );						//A0000006		-1610612730			Unexpected end of stream.
		public static HRESULT SV_INVALID_DATA_EXCEPTION = new HRESULT( -1610612729 );						//A0000007		-1610612729			Data value is invalid.
		public static HRESULT SV_UNEXPECTED_CONTENT_EXCEPTION = new HRESULT( -1610612728 );					//A0000008		-1610612728			Unexpected content encountered in response to request.
		public static HRESULT SV_ERROR_LOADING_SERVICES = new HRESULT( -1610612727 );						//A0000009		-1610612727			Error loading services.
		public static HRESULT SV_COMPANY_NOT_REGISTERED = new HRESULT( -1610612726 );						//A000000A		-1610612726			BelnoRen server rejected company code.
		public static HRESULT SV_FOLDER_ASSOCIATION_NOT_FOUND = new HRESULT( -1610612725 );					//A000000B		-1610612725			Folder Association was not found.
		public static HRESULT SV_TRASACTION_DETAILS_NOT_FOUND = new HRESULT( -1610612724 );					//A000000C		-1610612724			Transaction Details were not found in the response from the server.
		public static HRESULT SV_INVALID_URI = new HRESULT( -1610612723 );									//A000000D		-1610612723			Invalid URI specified.
		public static HRESULT SV_FILE_NOT_FOUND = new HRESULT( -1610612722 );									//A000000E		-1610612722			File was not found
		public static HRESULT SV_DOWN_FOR_MAINTAINENCE_EXCEPTION = new HRESULT( -1610612721 );				//A000000F		-1610612721			BelnoRen server is currently down for maintainence
		public static HRESULT SV_INVALID_DOCUMENT_ATTRIBUTES = new HRESULT( -1610612720 );					//A0000010		-1610612720			Could not save document because attributes were in an invalid format.
		public static HRESULT SV_ERROR_UPLOADING_DOCUMENT = new HRESULT( -1610612719 );						//A0000011		-1610612719			Error uploading document to server.
		public static HRESULT SV_BLANK_TRASACTION_TYPE_EXCEPTION = new HRESULT( -1610612718 );				//A0000012		-1610612718			Transaction Type not provided in request.
		public static HRESULT SV_BLANK_TRASACTION_ID_EXCEPTION = new HRESULT( -1610612717 );				//A0000013		-1610612717			Transaction Id not provided in request.
		/// <summary>
		/// Following the same scheme, the next code would be 0xA0000015, which is -1610612715;
		/// HelpUrl then expects a page named err_1610612715.html.
		/// </summary>
		public static HRESULT SV_TRANSACTION_DETAILS_NOT_PROVIDED_EXCEPTION = new HRESULT( -1610612716 );    //A0000014      -1610612716          Transaction Details is null in request.
	}
}
