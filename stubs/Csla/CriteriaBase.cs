// Stand-in for the Csla library (3.x API), written for this project.
using System;

namespace Csla
{
    /// <summary>
    /// Base of criteria objects that name the business type they fetch. DataPortal.Fetch&lt;T&gt;
    /// already names that type, so it is not kept.
    /// </summary>
    [Serializable]
    public abstract class CriteriaBase
    {
        protected CriteriaBase(Type type)
        {
        }
    }
}
