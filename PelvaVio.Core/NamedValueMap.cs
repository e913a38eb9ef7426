using System;

namespace PelvaVio.Core
{
    /// <summary>
    /// Base of the enumerated-value classes: a fixed value with a display name and an active flag,
    /// all set once by the constructor.
    /// </summary>
    [Serializable]
    public abstract class NamedValueMap<T> : INamedValueMap<T>
    {
        private readonly T _value;
        private readonly string _name;
        private readonly bool _active;

        protected NamedValueMap(T value, string name, bool active)
        {
            _value = value;
            _name = name;
            _active = active;
        }

        public T Value
        {
            get { return _value; }
        }

        object INamedValueMap.Value
        {
            get { return _value; }
        }

        public string Name
        {
            get { return _name; }
        }

        public bool Active
        {
            get { return _active; }
        }
    }
}
