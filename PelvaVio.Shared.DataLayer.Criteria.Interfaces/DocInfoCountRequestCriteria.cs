/*
 * Holds one parent id as an AND-equality criterion; the explicitly implemented Values yields a
 * single ValueTriple of the String type, the name "ParentId" and the current value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
	[Serializable]
	public sealed class DocInfoCountRequestCriteria : IAndEqualCriteria
	{
		private String _parentid;

		#region ITestCriteria Members

		public object TestIdCriteria()
		{
			return null;
		}

		#endregion

		#region Criteria members

		public String ParentId
		{
			get { return _parentid; }
			set
			{
				_parentid = value;
			}
		}
		#endregion

		#region IAndEqualCriteria Members

		IEnumerable<ValueTriple> IAndEqualCriteria.Values
		{
			get
			{
				// Iteration is lazy, so ParentId is read at enumeration time, and null is passed
				// through unchanged.
				yield return new ValueTriple(typeof( String ), "ParentId", ParentId);

			}
		}

		#endregion
	}
}
