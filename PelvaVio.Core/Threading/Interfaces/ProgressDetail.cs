/*
 * Records a progress position as minimum, maximum and current values and wraps it as event
 * arguments; the values are stored as given, with no check that current lies in range.
 */
#region


#endregion

namespace PelvaVio.Core.Threading.Interfaces
{
	public class ProgressDetail
	{
		private int _min;
		private int _max;
		private int _current;

		public ProgressDetail( int min, int max, int current )
		{
			_min = min;
			_max = max;
			_current = current;
		}

		public int Min
		{
			get
			{
				return _min;
			}
		}

		public int Max
		{
			get
			{
				return _max;
			}
		}

		public int Current
		{
			get
			{
				return _current;
			}
		}
	}

	public class ProgressEventArgs : EventBroker.DataEventArgs<ProgressDetail>
	{
		public ProgressEventArgs( ProgressDetail progress )
			: base( progress )
		{
		}
	}

}
