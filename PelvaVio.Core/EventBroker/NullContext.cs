using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Core.EventBroker
{
    /// <summary>
    /// A Null User Context object.  This singleton must be used
    /// in place of null (C#) / nothing (VB) for a user context for methods
    /// that require a user context but the user context is not
    /// available.  In other words, use the NullContext object instead of
    /// a calling client side method that require a user context that isn't
    /// available.  Using this singleton will keep the client side dll's
    /// that don't have access to the User class on the business side
    /// to not lose any functionality due to lack of a user context.
    /// </summary>
    public class NullContext : IUserContext, IEquatable<IUserContext>
    {
        #region Constructors

        /// <summary>
        /// A Null User Context object.  This singleton must be used
        /// in place of null (C#) / nothing (VB) for a user context for methods
        /// that require a user context but the user context is not
        /// available.  In other words, use the NullContext object instead of
        /// a calling client side method that require a user context that isn't
        /// available.  Using this singleton will keep the client side dll's
        /// that don't have access to the User class on the business side
        /// to not lose any functionality due to lack of a user context.
        /// </summary>
        private NullContext()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// The singleton instance of the NullContext object.
        /// </summary>
        public static readonly NullContext Instance = new NullContext();

        #endregion

        #region Methods

        /// <summary>
        /// Indicates that this instance and a specified context object are equal by
        /// determining if the two instances have the same reference.
        /// </summary>
        /// <param name="other">The user context to compare with this </param>
        /// <returns>Returns true if the specified context instance has the 
        /// same reference as this instance.</returns>
        public bool Equals(IUserContext other)
        {
            // Equality is by reference, so only the singleton equals itself; another context with
            // the same values does not.
            return object.ReferenceEquals(this, other);
        }

        #endregion
    }
}
