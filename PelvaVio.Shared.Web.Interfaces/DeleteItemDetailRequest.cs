/*
 * Serializable request for DeleteItemDetail that names the item by its old folder id and its old
 * MetaData, both stored as passed without checks.
 */
using System;

using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class DeleteItemDetailRequest
	{
		private string _oldfolderid;
		private MetaData _oldmetadata;

		/// <summary>
		/// Leaves both fields null; XmlSerializer needs a public parameterless constructor to
		/// create instances.
		/// </summary>
		public DeleteItemDetailRequest()
		{
		}
		public DeleteItemDetailRequest(string oldfolderid, MetaData oldmetadata)
		{
			_oldfolderid = oldfolderid;
			_oldmetadata = oldmetadata;
		}
		public string OldFolderId
		{
			get
			{ 
				return _oldfolderid;
			}
			set
			{
				_oldfolderid = value;
			}
		}
		public MetaData OldMetaData
		{
			get
			{ 
				return _oldmetadata;
			}
			set
			{
				_oldmetadata = value;
			}
		}
	}
}
