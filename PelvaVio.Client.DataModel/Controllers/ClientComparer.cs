using System;
using System.Collections.Generic;
using System.Reflection;
using PelvaVio.Client.DataModel.Accounting;

namespace PelvaVio.Client.DataModel.Controllers
{
	/// <summary>
	/// Orders clients by the column of the client list named by its property (Name, ClientId,
	/// TaxIdentifierMasked, ...), ignoring case for text; equal values, and an empty or unknown
	/// column, fall back to the name. Descending reverses the order.
	/// </summary>
	public class ClientComparer : IComparer<ClientEntity>
	{
		private readonly PropertyInfo _column;
		private readonly bool _descending;

		public ClientComparer(string column, bool descending)
		{
			_column = String.IsNullOrEmpty(column) ? null
				: typeof(ClientEntity).GetProperty(column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
			_descending = descending;
		}

		public int Compare(ClientEntity x, ClientEntity y)
		{
			int result = 0;
			if (_column != null && _column.GetIndexParameters().Length == 0)
				result = CompareValues(_column.GetValue(x, null), _column.GetValue(y, null));
			if (result == 0)
				result = CompareValues(x.Name, y.Name);
			return _descending ? -result : result;
		}

		private static int CompareValues(object a, object b)
		{
			if (a == null || b == null)
				return a == null ? (b == null ? 0 : -1) : 1;
			string sa = a as string;
			if (sa != null)
				return StringComparer.CurrentCultureIgnoreCase.Compare(sa, b as string ?? b.ToString());
			IComparable ca = a as IComparable;
			return ca != null ? ca.CompareTo(b) : StringComparer.CurrentCultureIgnoreCase.Compare(a.ToString(), b.ToString());
		}
	}
}
