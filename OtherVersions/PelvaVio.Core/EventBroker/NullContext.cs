using System;

namespace PelvaVio.Core.EventBroker
{
	/// <summary>
	/// A marker for empty context (not inside a user session)
	/// </summary>
	public class NullContext : IUserContext, IEquatable<IUserContext>
	{
		/// <summary>
		/// Single shared instance with a private constructor, so reference equality is enough to
		/// recognise "no session".
		/// </summary>
		public static readonly NullContext Instance = new NullContext();
		private NullContext()
		{ }

		/// <summary>
		/// Reference comparison.
		/// </summary>
		public bool Equals(IUserContext other)
		{
			return Object.ReferenceEquals(this, other);
		}
	}
}
