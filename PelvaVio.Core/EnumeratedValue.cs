/*
 * Abstract serializable base that pairs an int value with a name and an active flag, passing all
 * three to NamedValueMap<int>.
 */
using System;

namespace PelvaVio.Core
{
    [Serializable]
    public abstract class EnumeratedValue : NamedValueMap<int>, IEnumeratedType
    {
        protected EnumeratedValue(int value, string name, bool active)
            : base(value, name, active)
        {
        }
    }
}
