// Stand-in for the Csla library (3.x API), written for this project.
using System;

namespace Csla
{
    /// <summary>
    /// Base of command objects; DataPortal.Execute runs the object's DataPortal_Execute.
    /// </summary>
    [Serializable]
    public class CommandBase
    {
        protected virtual void DataPortal_Execute()
        {
            throw new NotSupportedException(GetType().Name + " does not implement DataPortal_Execute.");
        }
    }
}
