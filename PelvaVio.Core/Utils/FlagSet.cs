/*
 * Bit-flag sets stored in a single 32-bit unsigned integer. FlagSet holds the raw bits plus a
 * position count that limits enumeration. FlagValue<T> is a named flag with a mask and a symbol,
 * and it converts implicitly to uint. FlagSet<T> wraps a FlagSet and works with those typed flags,
 * mapping positions back to flags through a subclass hook.
 */
using System;
using System.Collections.Generic;

namespace PelvaVio.Core.Utils
{
    [Serializable]
    public class FlagSet
    {
        /// <summary>
        /// Entry i is the single bit 1 &lt;&lt; i, so position 3 maps to 0x8; a position outside
        /// 0..31 throws IndexOutOfRangeException wherever this table is indexed.
        /// </summary>
        private static uint[] Masks = { 
            0x00000001, 0x00000002, 0x00000004, 0x00000008, 0x00000010, 0x00000020, 0x00000040, 0x00000080, 
            0x00000100, 0x00000200, 0x00000400, 0x00000800, 0x00001000, 0x00002000, 0x00004000, 0x00008000, 
            0x00010000, 0x00020000, 0x00040000, 0x00080000, 0x00100000, 0x00200000, 0x00400000, 0x00800000, 
            0x01000000, 0x02000000, 0x04000000, 0x08000000, 0x10000000, 0x20000000, 0x40000000, 0x80000000 
        };

        private uint _value;
        /// <summary>
        /// Number of positions, counted from 0, that Values walks; it does not limit which bits the
        /// indexer, Set or the constructor mask can turn on.
        /// </summary>
        private int _max;

        public FlagSet(FlagSet rhs)
        {
            _value = rhs._value;
            _max = rhs._max;
        }

        public FlagSet(int max)
            : this(max, 0) { }

        public FlagSet(int max, uint mask)
        {
            _max = max;
            ParameterChecker.IsTrue(max > 0 && max <= 32);

            // The mask is stored as given, so bits at or above max stay set but are never reported
            // by Values.
            _value = mask;
        }

        public void Clear()
        {
            _value = 0;
        }

        public bool Empty { get { return _value == 0; } }

        public uint Value { get { return _value; } }

        public static uint GetMask(int position) { return Masks[position]; }

        /// <summary>
        /// Only exact single-bit masks match: 0x8 gives 3, while 0x6 or 0 throw ArgumentException.
        /// </summary>
        public static int GetPosition(uint mask)
        {
            for (int i = 0; i < Masks.Length; ++i)
            {
                if (mask == Masks[i])
                    return i;
            }

            throw new ArgumentException();
        }

        public void Combine(FlagSet rhs)
        {
            _value |= rhs._value;
        }

        public bool this[int position]
        {
            get { return ((_value & Masks[position]) != 0); }
            set
            {
                if (value) _value |= Masks[position];
                else _value &= ~Masks[position];
            }
        }

        /// <summary>
        /// value may hold several bits, and all of them are set or cleared together.
        /// </summary>
        public void Set(uint value, bool on)
        {
            if (on) _value |= value;
            else _value &= ~value;
        }

        /// <summary>
        /// True only when every bit of value is set, so Test(0) is always true.
        /// </summary>
        public bool Test(uint value) { return (_value & value) == value; }

        public IEnumerable<uint> Values
        {
            get
            {
                for (int i = 0; i < _max; ++i)
                {
                    if (this[i])
                        yield return Masks[i];
                }
            }
        }

        public int MaxPos { get { return _max; } }

        /// <summary>
        /// Only the bits are compared, so two sets with different MaxPos but the same value are
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is FlagSet)) return false;

            return this.Value == ((FlagSet)obj).Value;
        }

        public override int GetHashCode() { return (int)_value; }

        public override string ToString()
        {
            // Lowercase hex without padding; bits 2, 3 and 5 give 4 + 8 + 32 = 44, shown as 0x2c.
            return string.Format("0x{0:x}", _value);
        }
    }

    [Serializable]
    public abstract class FlagValue<T> where T : FlagValue<T>
    {
        public readonly uint Value;
        public readonly string Symbol;

        protected FlagValue(uint value, string symbol)
        {
            Value = value;
            Symbol = symbol;
        }

        /// <summary>
        /// Equality uses only Value, so two flags with the same bits but different symbols are
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var rhs = obj as FlagValue<T>;
            if (rhs == null) return false;

            return Value == rhs.Value;
        }

        public override int GetHashCode() { return (int)Value; }

        public override string ToString() { return Symbol; }

        /// <summary>
        /// These conversions let a flag be passed where FlagSet expects a uint mask, as the indexer
        /// and HasAll below do.
        /// </summary>
        public static implicit operator uint(FlagValue<T> value) { return value.Value; }

        public static implicit operator string(FlagValue<T> value) { return value.Symbol; }
    }

    [Serializable]
    public abstract class FlagSet<T> where T : FlagValue<T>
    {
        private FlagSet _values;

        protected abstract T GetFlagFromPosition(int i);

        /// <summary>
        /// Copies the bits into a new FlagSet, so later changes to one set do not affect the other.
        /// </summary>
        public FlagSet(FlagSet<T> rhs)
        {
            _values = new FlagSet(rhs._values);
        }

        protected FlagSet(int max)
        {
            _values = new FlagSet(max);
        }

        protected FlagSet(int max, uint mask)
        {
            _values = new FlagSet(max, mask);
        }

        /// <summary>
        /// Reading returns true only if all bits of flag are set; writing sets or clears all of
        /// them.
        /// </summary>
        public bool this[T flag]
        {
            get { return _values.Test(flag); }
            set { _values.Set(flag, value); }
        }

        public void Combine(FlagSet<T> rhs)
        {
            _values.Combine(rhs._values);
        }

        public void Add(params T[] flags)
        {
            foreach (T flag in flags)
                this[flag] = true;
        }

        public void Add(IEnumerable<T> flags)
        {
            foreach (T flag in flags)
                this[flag] = true;
        }

        public void Remove(params T[] flags)
        {
            foreach (T flag in flags)
                this[flag] = false;
        }

        /// <summary>
        /// Each argument is tested whole, so a multi-bit flag counts only when all of its bits are
        /// present; no arguments gives false.
        /// </summary>
        public bool HasAny(params T[] args)
        {
            for (int i = 0; i < args.Length; ++i)
            {
                if (_values.Test(args[i]))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The arguments are merged into one mask first; with no arguments the mask is 0 and the
        /// result is true.
        /// </summary>
        public bool HasAll(params T[] args)
        {
            uint mask = 0;
            for (int i = 0; i < args.Length; ++i)
                mask |= args[i];

            return _values.Test(mask);
        }

        public bool HasAll(IEnumerable<T> args)
        {
            uint mask = 0;
            foreach (T arg in args)
                mask |= arg;

            return _values.Test(mask);
        }

        public void Clear() { _values.Clear(); }

        public bool Empty { get { return _values.Empty; } }

        /// <summary>
        /// Walks the positions below MaxPos and asks the subclass for the flag at each set
        /// position.
        /// </summary>
        public IEnumerable<T> Values
        {
            get
            {
                for (int i = 0; i < _values.MaxPos; ++i)
                {
                    if (_values[i])
                        yield return GetFlagFromPosition(i);
                }
            }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FlagSet<T>)) return false;

            return this.Mask == ((FlagSet<T>)obj).Mask;
        }

        public override int GetHashCode() { return _values.GetHashCode(); }

        public override string ToString() { return _values.ToString(); }

        public uint Mask { get { return _values.Value; } }
    }
}
