// Stand-in for the Csla library (3.x API), written for this project.
using System;

namespace Csla
{
    /// <summary>
    /// Base of a read-only business object of type T, filled by DataPortal.Fetch.
    /// </summary>
    [Serializable]
    public abstract class ReadOnlyBase<T>
        where T : ReadOnlyBase<T>
    {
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

        protected virtual void DataPortal_Fetch(object criteria)
        {
            throw new NotSupportedException(GetType().Name + " does not implement DataPortal_Fetch.");
        }
    }
}
