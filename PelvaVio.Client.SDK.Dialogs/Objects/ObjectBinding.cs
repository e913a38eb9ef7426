/*
 * Keeps property values for a bindable object in a name-keyed dictionary, and sets a dirty flag
 * and raises PropertyChanged whenever a value is stored. Derived classes read through Get, which
 * returns a supplied default for names never set, and write through Set. Validate reflects over
 * the object's public properties and runs each BusinessRule attribute found on them. Cancel drops
 * all stored values, so later reads fall back to their defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.SDK.Dialogs.Objects
{
    public class ObjectBinding : INotifyPropertyChanged
    {
        /// <summary>
        /// Ordinal comparison makes property names case-sensitive, so "Name" and "name" are
        /// separate entries.
        /// </summary>
        readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.Ordinal);
        bool _isDirty;

        public void Cancel()
        {
            // No PropertyChanged event is raised here; after this every Get returns the caller's
            // default until Set is called again.
            _values.Clear();
            _isDirty = false;
        }

        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }

            set
            {
                _isDirty = value;
            }
        }

        protected T Get<T>(string property, T deflt)
        {
            object returnValue;

            if (_values.TryGetValue(property, out returnValue))
            {
                // If the value stored under this name has a type that does not convert to T, this
                // cast throws InvalidCastException.
                return (T)returnValue;
            }
            else
            {
                return deflt;
            }

        }

        protected void Set<T>(string property, T value)
        {
            object oldValue;

            // The early return needs both an existing entry and a T that implements IEquatable<T>.
            // For example, calling Set("Title", "a") twice skips the second store and event. For a
            // type without IEquatable<T>, every call marks the object dirty and raises the event.
            if (_values.TryGetValue(property, out oldValue) && typeof(IEquatable<T>).IsAssignableFrom(typeof(T)))
            {
                IEquatable<T> equatable = (IEquatable<T>)value;

                if ((equatable == null && oldValue == null) || (equatable != null && ((object)equatable).Equals(oldValue)))
                {
                    return;
                }
            }

            _isDirty = true;

            _values[property] = value;

            // Exceptions thrown by handlers are caught and discarded, so Set returns normally once
            // the value is stored.
            try
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(property));
                }
            }
            catch (Exception)
            {
            }

        }

        public bool IsValid
        {
            get
            {
                return Validate(null);
            }
        }

        public bool Validate(Action<string> onErrorFound)
        {
            int errors = 0;
            string error;

            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                foreach (BusinessRule rule in Attribute.GetCustomAttributes(pi, typeof(BusinessRule),true))
                {
                    // Each failing rule adds one to the count, so a property with two failing
                    // rules counts twice. A message is passed on only when a callback is given and
                    // the text is non-empty.
                    if (!rule.Test(this, pi.Name, pi.GetValue(this,null), out error ) )
                    {
                        errors++;

                        if (onErrorFound != null && !string.IsNullOrEmpty(error))
                        {
                            onErrorFound(error);
                        }
                    }
                }
            }

            // invert the sense; if !errors then validate is true.
            return errors == 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
