/*
 * Wraps exactly one value triple as an IDataObject. Create<T> builds the triple with
 * ValueTriple.Create from a name and a value, and Values yields that single triple once.
 */
using System.Collections.Generic;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    public class SimpleDataObject : IDataObject
    {
        ValueTriple _value;

        public SimpleDataObject(ValueTriple value) { _value = value; }


        public static SimpleDataObject Create<T>(string name, T value) { return new SimpleDataObject(ValueTriple.Create(name, value)); }

        public IEnumerable<ValueTriple> Values
        {
            get
            {
                yield return _value;
            }
        }
    }
}
