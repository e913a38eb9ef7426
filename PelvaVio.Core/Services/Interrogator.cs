/*
 * Scans an assembly for load attributes and turns each one into load strategies. GetLoaders walks
 * every type that carries an attribute of the requested LoadAttribute type, then each
 * ServiceLocation and ServiceConfiguration value. For each pair the attribute's flags cover, it
 * asks the attribute to Create a strategy. Results are produced lazily, and the assembly's type
 * list is read once and cached.
 */
namespace PelvaVio.Core.Services
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// Pairs a type with one attribute instance found on it, so Create receives the type the
    /// attribute was declared on.
    /// </summary>
    internal class TypedAttribute<T> where T : Attribute
    {
        private readonly Type _type;
        private readonly T _attribute;

        internal TypedAttribute(Type t, T attribute)
        {
            _type = t;
            _attribute = attribute;
        }

        internal T Attribute
        {
            get { return _attribute; }
        }

        internal Type Type
        {
            get { return _type; }
        }
    }

    public class Interrogator
    {
        private readonly Assembly _assembly;
        private Type[] _types;

        public Interrogator(Assembly assembly)
        {
            _assembly = assembly;
        }

        public static IEnumerable<T> EnumEnumeration<T>()
        {
            List<T> list = new List<T>();
            // Enum.GetValues returns members sorted by their unsigned value, so callers see
            // locations and configurations in ascending numeric order.
            foreach (T t in Enum.GetValues(typeof(T)))
            {
                list.Add(t);
            }
            return list;
        }


        public IEnumerable<ILoadStrategy> GetLoaders<T>() where T : LoadAttribute
        {
            foreach (var att in GetTypes<T>(false))
            {
                foreach (ServiceLocation loc in EnumEnumeration<ServiceLocation>())
                {
                    foreach (ILoadStrategy entry in GetEntries<T>(loc, att))
                    {
                        yield return entry;
                    }
                }
            }
        }

        internal IEnumerable<ApplicationProfileAttribute> ApplicationProfiles
        {
            get
            {
                var profiles = _assembly.GetCustomAttributes(typeof (ApplicationProfileAttribute), false);
                for (int i = 0; i < profiles.Length; i++)
                {
                    ApplicationProfileAttribute p = (ApplicationProfileAttribute)profiles[i];
                    yield return p;
                }
            }
        }

        private IEnumerable<ILoadStrategy> GetEntries<T>(ServiceLocation location, TypedAttribute<T> si) where T : LoadAttribute
        {
            // This is a flag test: an attribute Location of 0b011 passes for a location of 0b001,
            // because 0b011 & 0b001 == 0b001, but fails for 0b100. Any enum member equal to zero
            // passes for every attribute.
            if ((si.Attribute.Location & location) != location) yield break;

            foreach (ServiceConfiguration config in EnumEnumeration<ServiceConfiguration>())
            {
                if ((si.Attribute.Configuration & config) != config) continue;
                yield return si.Attribute.Create(si.Type, location, config);
            }
        }

        private IEnumerable<TypedAttribute<T>> GetTypes<T>(bool inherit) where T : Attribute
        {
            foreach (Type type in GetTypes())
            {
                // With inherit set to false, only attributes declared directly on the type are
                // seen. A type with several matching attributes yields one pair for each.
                foreach (T attribute in type.GetCustomAttributes(typeof(T), inherit))
                {
                    yield return new TypedAttribute<T>(type, attribute);
                }
            }
        }

        private Type[] GetTypes()
        {
            if (_types == null)
            {
                try
                {
                    _types = _assembly.GetTypes();
                }
                catch
                {
                    // If the full type list cannot be loaded, this falls back to the exported
                    // types and then to an empty array. The result is cached either way, so a
                    // failed scan is not retried.
                    try
                    {
                        _types = _assembly.GetExportedTypes();
                    }
                    catch
                    {
                        _types = new Type[0];
                    }
                }
            }
            return _types;
        }
    }
}
