using System;

namespace PelvaVio.Core.Utils
{
    /// <summary>
    /// Names a type, either by the type itself or by its "Namespace.Type, Assembly" text, which is
    /// resolved on first use. Two keys are equal when they name the same type.
    /// </summary>
    public class TypeKey
    {
        private readonly string _name;
        private Type _type;

        public TypeKey(Type type)
        {
            _type = type;
            _name = string.Format("{0}, {1}", type.FullName, type.Assembly.GetName().Name);
        }

        public TypeKey(string typename)
        {
            _name = typename.Trim();
        }

        /// <summary>
        /// Returns the named type, or null when it cannot be found.
        /// </summary>
        public Type ResolveType()
        {
            if (_type == null)
                _type = Type.GetType(_name, false);
            return _type;
        }

        /// <summary>
        /// Creates an instance with the type's parameterless constructor, public or not.
        /// </summary>
        public object Construct()
        {
            Type type = ResolveType();
            if (type == null)
                throw new TypeLoadException(string.Format("Could not load type \"{0}\".", _name));
            return Activator.CreateInstance(type, true);
        }

        public T Construct<T>()
        {
            return (T)Construct();
        }

        public override bool Equals(object obj)
        {
            TypeKey other = obj as TypeKey;
            if (other == null)
                return false;
            Type mine = ResolveType();
            Type theirs = other.ResolveType();
            if (mine != null || theirs != null)
                return mine == theirs;
            return _name == other._name;
        }

        public override int GetHashCode()
        {
            Type type = ResolveType();
            return type != null ? type.GetHashCode() : _name.GetHashCode();
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
