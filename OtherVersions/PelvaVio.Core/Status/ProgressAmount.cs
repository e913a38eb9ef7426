/*
 * A clamped progress value: the maximum is at least 0 and current lies in 0..maximum, so (150,
 * 100) stores 100 of 100.
 */
using System;

namespace PelvaVio.Core.Status
{
	[Serializable]
	internal struct ProgressAmount : IProgressAmount
	{
		private readonly int _current;
		private readonly int _max;

		internal ProgressAmount(int current, int max)
		{
			_max = Math.Max(0, max);
			_current = Math.Max(0, Math.Min(_max, current));
		}

		int IProgressAmount.Minimum
		{
			get { return 0; }
		}

		int IProgressAmount.Maximum
		{
			get { return _max; }
		}

		int IProgressAmount.Current
		{
			get { return _current; }
		}

		int IProgressAmount.Percentage
		{
			// A zero maximum reports 100 percent; otherwise integer division applies, so 1 of 3
			// gives 33.
			get { return (_max <= 0 ? 100 : (_current * 100) / _max); }
		}
	}
}
