// Stand-in for the Csla library (3.x API), written for this project.
using System;
using Csla.Data;

namespace Csla
{
    /// <summary>
    /// Creates, fetches, saves and executes business objects in this process by calling the
    /// object's own DataPortal_XYZ methods. Exceptions thrown by those methods reach the caller
    /// unwrapped.
    /// </summary>
    public static class DataPortal
    {
        /// <summary>
        /// A new object filled by its DataPortal_Create; an editable object comes back new and
        /// changed.
        /// </summary>
        public static T Create<T>()
        {
            T obj = DataPortalMethods.CreateInstance<T>();
            DataPortalMethods.Call(obj, "DataPortal_Create");
            Core.BusinessBase editable = obj as Core.BusinessBase;
            if (editable != null)
                editable.MarkNew();
            return obj;
        }

        /// <summary>
        /// A new object filled by the DataPortal_Fetch whose parameter best matches the criteria;
        /// an editable object comes back old and unchanged.
        /// </summary>
        public static T Fetch<T>(object criteria)
        {
            T obj = DataPortalMethods.CreateInstance<T>();
            DataPortalMethods.Call(obj, "DataPortal_Fetch", criteria);
            Core.BusinessBase editable = obj as Core.BusinessBase;
            if (editable != null)
                editable.MarkOld();
            return obj;
        }

        public static T Execute<T>(T obj) where T : CommandBase
        {
            DataPortalMethods.Call(obj, "DataPortal_Execute");
            return obj;
        }

        /// <summary>
        /// Deletes (DataPortal_DeleteSelf, skipped for an object never stored), inserts or updates
        /// the object, then marks it accordingly.
        /// </summary>
        internal static T Update<T>(T obj) where T : Core.BusinessBase
        {
            if (obj.IsDeleted)
            {
                if (!obj.IsNew)
                    DataPortalMethods.Call(obj, "DataPortal_DeleteSelf");
                obj.MarkNew();
            }
            else
            {
                DataPortalMethods.Call(obj, obj.IsNew ? "DataPortal_Insert" : "DataPortal_Update");
                obj.MarkOld();
            }
            return obj;
        }
    }
}
