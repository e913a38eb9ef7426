/*
 * UI task context named "Open Database" that carries an OpenDatabase value, which handlers read
 * through Data.
 */
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.Context
{
  public class OpenDatabaseTask: IUITaskContext
  {
    public const string TaskName = "Open Database";

    private OpenDatabase _item;

    public OpenDatabaseTask(OpenDatabase db)
      : base( null, TaskName )
    {
      _item = db;
    }

    public OpenDatabase Data
    {
      get { return _item; }
    }
  }
}
