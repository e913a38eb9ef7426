// Stand-in for the Csla library (3.x API), written for this project.
using System;
using Csla.Serialization;
using Csla.Validation;

namespace Csla
{
    /// <summary>
    /// Base of an editable business object of type T.
    /// </summary>
    [Serializable]
    public abstract class BusinessBase<T> : Core.BusinessBase
        where T : BusinessBase<T>
    {
        /// <summary>
        /// Writes a changed object through the data portal (insert when new, update when old,
        /// delete when marked deleted) and returns the saved object. An unchanged object is
        /// returned as it is; an invalid one (not marked for deletion) throws ValidationException.
        /// </summary>
        public T Save()
        {
            if (!IsDeleted && !IsValid)
            {
                throw new ValidationException("Object is not valid and can not be saved:"
                    + Environment.NewLine + BrokenRulesCollection);
            }
            if (!IsDirty)
            {
                return (T)this;
            }
            return DataPortal.Update((T)this);
        }

        /// <summary>
        /// A deep copy made through serialization; fields marked NonSerialized start empty in the
        /// copy.
        /// </summary>
        public T Clone()
        {
            return (T)ObjectCloner.Clone(this);
        }
    }
}
