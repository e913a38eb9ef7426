using System;

namespace PelvaVio.Client.SDK.UI.Bases
{
    /// <summary>
    /// Base of value-like classes: a subclass says when two instances are equal (Equals(T)) and
    /// gives a matching hash code; object.Equals and GetHashCode follow them.
    /// </summary>
    abstract class Equatable<T> : IEquatable<T> where T : Equatable<T>
    {
        public abstract bool Equals(T other);

        /// <summary>
        /// The hash code; equal instances must give the same value.
        /// </summary>
        protected abstract int HashCode { get; }

        public override bool Equals(object obj)
        {
            return Equals(obj as T);
        }

        public override int GetHashCode()
        {
            return HashCode;
        }
    }
}
