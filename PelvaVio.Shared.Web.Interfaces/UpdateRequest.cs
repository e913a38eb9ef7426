/*
 * Serializable request for GetUpdate naming one chunk by number; the parameterless constructor
 * leaves it at 0.
 */
using System;

namespace PelvaVio.Client.Web.Interfaces
{
	[Serializable]
  public sealed class UpdateRequest
	{
		private int _chunk;

		public UpdateRequest()
		{
		}
		public UpdateRequest(int chunk)
		{
			_chunk = chunk;
		}
		public int Chunk
		{
			get
			{ 
				return _chunk;
			}
			set
			{
				_chunk = value;
			}
		}
	}
}
