// Stand-in for the CSharpTest.Net library, written for this project: the dictionary interface of
// its concurrent collections (LurchTable, BPlusTree).
using System;
using System.Collections.Generic;

namespace CSharpTest.Net.Collections
{
    /// <summary>Gives the new value for an existing key from its current value.</summary>
    public delegate TValue KeyValueUpdate<TKey, TValue>(TKey key, TValue original);

    /// <summary>Tells whether an entry meets a condition.</summary>
    public delegate bool KeyValuePredicate<TKey, TValue>(TKey key, TValue value);

    /// <summary>A dictionary whose read-modify-write operations are atomic.</summary>
    public interface IConcurrentDictionary<TKey, TValue> : IDictionary<TKey, TValue>, IDisposable
    {
        /// <summary>The value of <paramref name="key"/>, added from <paramref name="fnCreate"/> when missing.</summary>
        TValue GetOrAdd(TKey key, Func<TKey, TValue> fnCreate);

        /// <summary>Adds the value of <paramref name="fnCreate"/>, or replaces the existing one with that of <paramref name="fnUpdate"/>.</summary>
        TValue AddOrUpdate(TKey key, Func<TKey, TValue> fnCreate, KeyValueUpdate<TKey, TValue> fnUpdate);

        /// <summary>Replaces the value of an existing key with that of <paramref name="fnUpdate"/>; false when the key is missing.</summary>
        bool TryUpdate(TKey key, KeyValueUpdate<TKey, TValue> fnUpdate);

        bool TryRemove(TKey key, out TValue value);
    }
}
