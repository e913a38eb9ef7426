namespace PelvaVio.Client.Common.UI.Taskpad
{
    /// <summary>The two sides of the launch pad and the warning shown above them (null: none).</summary>
    public class TaskpadView
    {
        public readonly TaskpadSide Left;
        public readonly TaskpadSide Right;
        public readonly string Message;

        public TaskpadView(TaskpadSide left, TaskpadSide right, string message)
        {
            Left = left;
            Right = right;
            Message = message;
        }
    }
}
