#region

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace PelvaVio.Core.Utils
{
	/// <summary>
	/// Keeps items sorted and unique by T's default comparer; a T that is not comparable makes
	/// BinarySearch throw InvalidOperationException.
	/// </summary>
	[Serializable]
	public class OurSortedList<T> : IEnumerable<T>
	{
		List<T> _items;

		#region Constructors
		// Serialization constructor.
		protected OurSortedList( int dontUse )
		{
		}

		protected void SetItems( List<T> items )
		{
			// Fills only a list left unset by the serialization constructor; a second call throws.
			if ( null != _items )
				throw new ArgumentException();
			_items = items;
		}

		// Normal constructor
		public OurSortedList( IEnumerable<T> input )
		{
			// Copied as given, without sorting or removing duplicates; Contains and Add assume the
			// input is already sorted.
			_items = new List<T>( input );
		}
		public OurSortedList()
		{
			_items = new List<T>();
		}

		#endregion

		public bool Contains( T item )
		{
			int index = _items.BinarySearch( item );
			return index >= 0;
		}

		public void Add( T item )
		{
			int index = _items.BinarySearch( item );
			// A miss returns the complement of the insertion point; in [1,3], searching 2 gives
			// -2, and ~(-2) is 1. Duplicates are skipped.
			if ( index < 0 )
				_items.Insert( ~index, item );
		}

		#region IEnumerable<T> Members

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		#endregion
	}
}
