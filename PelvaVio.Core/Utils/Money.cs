/*
 * Holds a decimal amount rounded to two decimal places, with implicit conversions to and from
 * decimal and arithmetic that rounds each result. It also provides currency formatting, comparison
 * and IConvertible members that forward to the decimal.
 */
using System;
using System.Globalization;

namespace PelvaVio.Core.Utils
{
	[Serializable]
	public struct Money:IComparable,IConvertible
	{
		private decimal _amount;

		public Money(decimal amount)
		{
			_amount = RoundIt(amount);
		}

		public decimal Amount
		{
			get { return _amount; }
		}

		public int Dollars
		{
			get { return (int)Amount; }
		}

		/// <summary>
		/// Dollars truncates toward zero, so Cents carries the sign: 3.07 gives 3 and 7, and -1.25
		/// gives -1 and -25.
		/// </summary>
		public int Cents
		{
			get { return (int)((Amount - Dollars) * (decimal)100); }
		}

		#region operators
		public static implicit operator Money(decimal amount)
		{
			return new Money(amount);
		}

		public static implicit operator decimal(Money amount)
		{
			return amount._amount;
		}

		public static Money operator *(Money a, decimal b)
		{
			return new Money(a.Amount * b);
		}

		/// <summary>
		/// Math.Round defaults to banker's rounding: 2.345 becomes 234.5, then 234, giving 2.34,
		/// while 2.355 gives 2.36.
		/// </summary>
		private static decimal RoundIt(decimal amount)
		{
			amount *= 100;
			amount = Math.Round(amount);
			amount /= 100;
			return amount;
		}

		public static Money operator *(Money a, int b)
		{
			return (Money)(a.Amount * b);
		}

		public static Money operator *(Money a, uint b)
		{
			return (Money)(a.Amount * b);
		}

		public static Money operator +(Money a, Money b)
		{
			return (Money)(a.Amount + b.Amount);
		}
		#endregion

		#region object overrides

		public override string ToString()
		{
			// The currency format uses the current culture.
			return string.Format("{0:C}", _amount);
		}

		public string ToString(CultureInfo c)
		{
			return string.Format(c, "{0:C}", _amount);
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj is Money)
			{
				Money money = (Money)obj;
				return _amount == money._amount;
			}
			else
			{
				// Other arguments fall through to decimal.Equals, so a boxed decimal of the same
				// value is equal but a boxed int is not.
				return _amount.Equals(obj);
			}
		}

		#endregion

		#region IComparable Members
		public int CompareTo(Money rhs)
		{
			return _amount.CompareTo(rhs.Amount);
		}

		public int CompareTo(object rhs)
		{
			if (rhs is Int32)
			{
				// Compares the amount with the integer value as decimals, returning a negative
				// number, zero or a positive number.
				return this._amount.CompareTo((decimal)(int)rhs);
			}
			else if (rhs is Money)
			{
				return CompareTo((Money)rhs);
			}
			else
			{
				// decimal.CompareTo(object) treats null as smaller and throws ArgumentException
				// for non-decimal values.
				return _amount.CompareTo(rhs);
			}
		}
		#endregion

		public override int GetHashCode()
		{
			return _amount.GetHashCode();
		}

		#region IConvertible Members

		public TypeCode GetTypeCode()
		{
			return C.GetTypeCode();
		}

		/// <summary>
		/// Boxes the amount so each IConvertible member forwards to decimal's own conversion.
		/// </summary>
		private IConvertible C
		{
			get
			{
				return _amount;
			}
		}

		public bool ToBoolean(IFormatProvider provider)
		{
			return C.ToBoolean(provider);
		}

		public byte ToByte(IFormatProvider provider)
		{
			return C.ToByte(provider);
		}

		public char ToChar(IFormatProvider provider)
		{
			return C.ToChar(provider);
		}

		public DateTime ToDateTime(IFormatProvider provider)
		{
			return C.ToDateTime(provider);
		}

		public decimal ToDecimal(IFormatProvider provider)
		{
			return C.ToDecimal(provider);
		}

		public double ToDouble(IFormatProvider provider)
		{
			return C.ToDouble(provider);
		}

		public short ToInt16(IFormatProvider provider)
		{
			return C.ToInt16(provider);
		}

		public int ToInt32(IFormatProvider provider)
		{
			return C.ToInt32(provider);
		}

		public long ToInt64(IFormatProvider provider)
		{
			return C.ToInt64(provider);
		}

		public sbyte ToSByte(IFormatProvider provider)
		{
			return C.ToSByte(provider);
		}

		public float ToSingle(IFormatProvider provider)
		{
			return C.ToSingle(provider);
		}

		public string ToString(IFormatProvider provider)
		{
			// Unlike ToString(), this formats the plain decimal without a currency symbol.
			return C.ToString(provider);
		}

		public object ToType(Type conversionType, IFormatProvider provider)
		{
			return C.ToType(conversionType, provider);
		}

		public ushort ToUInt16(IFormatProvider provider)
		{
			return C.ToUInt16(provider);
		}

		public uint ToUInt32(IFormatProvider provider)
		{
			return C.ToUInt32(provider);
		}

		public ulong ToUInt64(IFormatProvider provider)
		{
			return C.ToUInt64(provider);
		}

		#endregion
	}
}
