// Stand-in for the Csla library (3.x API), written for this project.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Csla.Validation;

namespace Csla.Core
{
    /// <summary>
    /// Non-generic base of editable business objects. It keeps the new/dirty/deleted/child state,
    /// the object's validation rules and its property-changed notification.
    /// </summary>
    [Serializable]
    public abstract class BusinessBase : INotifyPropertyChanged
    {
        // A freshly built object counts as new and changed until the data portal or the object
        // itself marks it otherwise.
        private bool _isNew = true;
        private bool _isDirty = true;
        private bool _isDeleted;
        private bool _isChild;

        // The broken rules travel with a copy; the rule methods are added again on the copy's first
        // use, because they point at rule objects that are not serializable.
        private ValidationRules _validationRules;
        [NonSerialized] private bool _rulesAdded;

        // Handlers whose target is serializable travel with a copy (a parent listening to its
        // child); all others (forms, closures) stay with the original.
        [NonSerialized] private PropertyChangedEventHandler _nonSerializableHandlers;
        private PropertyChangedEventHandler _serializableHandlers;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                if (value != null && value.Target != null && value.Target.GetType().IsSerializable)
                    _serializableHandlers += value;
                else
                    _nonSerializableHandlers += value;
            }
            remove
            {
                _serializableHandlers -= value;
                _nonSerializableHandlers -= value;
            }
        }

        public bool IsNew
        {
            get { return _isNew; }
        }

        public virtual bool IsDirty
        {
            get { return _isDirty; }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
        }

        public bool IsChild
        {
            get { return _isChild; }
        }

        /// <summary>
        /// True while no rule of Error severity is broken. Rules run when a property reports a
        /// change or when the object calls ValidationRules.CheckRules.
        /// </summary>
        public virtual bool IsValid
        {
            get { return ValidationRules.IsValid; }
        }

        public BrokenRulesCollection BrokenRulesCollection
        {
            get { return ValidationRules.BrokenRules; }
        }

        protected ValidationRules ValidationRules
        {
            get
            {
                if (_validationRules == null)
                {
                    _validationRules = new ValidationRules();
                }
                if (!_rulesAdded)
                {
                    _rulesAdded = true;
                    _validationRules.SetTarget(this);
                    AddBusinessRules();
                    AddAuthorizationRules();
                }
                return _validationRules;
            }
        }

        protected virtual void AddBusinessRules()
        {
        }

        protected virtual void AddAuthorizationRules()
        {
        }

        /// <summary>
        /// The object's identity value, shown by ToString.
        /// </summary>
        protected virtual object GetIdValue()
        {
            return null;
        }

        public override string ToString()
        {
            object id = GetIdValue();
            return id == null ? base.ToString() : id.ToString();
        }

        /// <summary>
        /// Edits go straight into the object and no undo copy is kept, so there is nothing further
        /// to commit.
        /// </summary>
        public void ApplyEdit()
        {
        }

        /// <summary>
        /// Marks the object for deletion; the next Save deletes it.
        /// </summary>
        public void Delete()
        {
            MarkDeleted();
        }

        /// <summary>
        /// Called by a setter after it changed a value: the setter's property name is taken from
        /// the calling method (set_Name gives Name).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void PropertyHasChanged()
        {
            string name = new StackTrace().GetFrame(1).GetMethod().Name;
            PropertyHasChanged(name.StartsWith("set_", StringComparison.Ordinal) ? name.Substring(4) : name);
        }

        /// <summary>
        /// Runs the property's rules, marks the object changed and raises PropertyChanged.
        /// </summary>
        protected void PropertyHasChanged(string propertyName)
        {
            ValidationRules.CheckRules(propertyName);
            _isDirty = true;
            OnPropertyChanged(propertyName);
        }

        protected internal void MarkNew()
        {
            _isNew = true;
            _isDeleted = false;
            MarkDirty();
        }

        protected internal void MarkOld()
        {
            _isNew = false;
            MarkClean();
        }

        /// <summary>
        /// Marks the object changed and tells listeners that its state changed (with an empty
        /// property name).
        /// </summary>
        protected void MarkDirty()
        {
            _isDirty = true;
            OnPropertyChanged(string.Empty);
        }

        protected void MarkClean()
        {
            _isDirty = false;
        }

        protected void MarkAsChild()
        {
            _isChild = true;
        }

        internal void MarkDeleted()
        {
            _isDeleted = true;
            _isDirty = true;
        }

        protected virtual void DataPortal_Create()
        {
            throw NotImplemented("DataPortal_Create");
        }

        protected virtual void DataPortal_Fetch(object criteria)
        {
            throw NotImplemented("DataPortal_Fetch");
        }

        protected virtual void DataPortal_Insert()
        {
            throw NotImplemented("DataPortal_Insert");
        }

        protected virtual void DataPortal_Update()
        {
            throw NotImplemented("DataPortal_Update");
        }

        protected virtual void DataPortal_DeleteSelf()
        {
            throw NotImplemented("DataPortal_DeleteSelf");
        }

        private Exception NotImplemented(string method)
        {
            return new NotSupportedException(GetType().Name + " does not implement " + method + ".");
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
            if (_nonSerializableHandlers != null)
                _nonSerializableHandlers(this, args);
            if (_serializableHandlers != null)
                _serializableHandlers(this, args);
        }
    }
}
