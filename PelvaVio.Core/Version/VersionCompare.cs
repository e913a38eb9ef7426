using System;

namespace PelvaVio.Core.Version
{
	/// <summary>
	/// Orders versions by major, minor, build and private number, in that order.
	/// </summary>
	public static class VersionCompare
	{
		/// <summary>
		/// Negative when lhs is older than rhs, 0 when equal, positive when newer; a null version is
		/// older than any other.
		/// </summary>
		public static int Compare(IVersion lhs, IVersion rhs)
		{
			if (ReferenceEquals(lhs, rhs))
				return 0;
			if (lhs == null)
				return -1;
			if (rhs == null)
				return 1;

			int compare = lhs.MajorVersion.CompareTo(rhs.MajorVersion);
			if (compare == 0)
				compare = lhs.MinorVersion.CompareTo(rhs.MinorVersion);
			if (compare == 0)
				compare = lhs.BuildNumber.CompareTo(rhs.BuildNumber);
			if (compare == 0)
				compare = lhs.PrivateNumber.CompareTo(rhs.PrivateNumber);
			return compare;
		}
	}
}
