/*
 * Carries one status message string and wraps it as event arguments for status reports.
 */
#region


#endregion

namespace PelvaVio.Core.Threading.Interfaces
{
	public class StatusDetail
	{
		private string _message;

		public StatusDetail( string message )
		{
			_message = message;
		}

		public string Message
		{
			get
			{
				return _message;
			}
		}
	}

	public class StatusEventArgs : EventBroker.DataEventArgs<StatusDetail>
	{
		public StatusEventArgs( StatusDetail status )
			: base( status )
		{
		}
	}

}
