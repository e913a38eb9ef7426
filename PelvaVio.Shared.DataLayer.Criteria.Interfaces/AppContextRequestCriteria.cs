/*
 * Holds five optional string filters for an application-context lookup and exposes them, through
 * IAndEqualCriteria, as a fixed sequence of type, name and value triples. Each property is a plain
 * get/set over its own field with no validation, so unset filters stay null and still appear in
 * the sequence.
 */
using System;
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces  {
	[Serializable]
	public sealed class AppContextRequestCriteria : IAndEqualCriteria {
		
		private string _parentid;
		private string _id;
		private string _name;
		private string _type;
		private string _lookupid;


		public object TestIdCriteria() {
			return null;
		}

		
		public string ParentId {
			get { return _parentid; }
			set { _parentid = value; }
		}

		public string Id {
			get { return _id; }
			set { _id = value; }
		}

		public string Name {
			get { return _name; }
			set { _name = value; }
		}
		
		public string Type {
			get { return _type; }
			set { _type = value; }
		}
		
		public string LookupId {
			get { return _lookupid; }
			set { _lookupid = value; }
		}
		
		/// <summary>
		/// Implemented explicitly, so it is reachable only through an IAndEqualCriteria reference;
		/// the iterator reads current property values each time it is enumerated.
		/// </summary>
		IEnumerable<ValueTriple> IAndEqualCriteria.Values {
			get {
				yield return new ValueTriple(typeof(string), "ParentId", ParentId);
				yield return new ValueTriple(typeof(string), "Id", Id);
				yield return new ValueTriple(typeof(string), "Name", Name);
				yield return new ValueTriple(typeof(string), "Type", Type);
				yield return new ValueTriple(typeof(string), "LookupId", LookupId);
			}
		}
	}
}
