/*
 * Serializable request for GetNoteInfos holding one NoteInfoRequestCriteria; the parameterless
 * constructor leaves it null.
 */
using System;

using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
	public sealed class NoteInfosRequest
	{
		private NoteInfoRequestCriteria _criteria;

		public NoteInfosRequest()
		{
		}
		public NoteInfosRequest(NoteInfoRequestCriteria criteria)
		{
			_criteria = criteria;
		}
		public NoteInfoRequestCriteria Criteria
		{
			get
			{ 
				return _criteria;
			}
			set
			{
				_criteria = value;
			}
		}
	}
}
