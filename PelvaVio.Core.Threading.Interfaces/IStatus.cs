namespace PelvaVio.Core.Threading.Interfaces
{
    /// <summary>
    ///   Receives the status, progress, error and data reports of a running task.
    /// </summary>
    public interface IStatus
    {
        void ReportStatus(StatusDetail status);

        void ReportProgress(ProgressDetail progress);

        void ClearStatus();

        void ReportError(ErrorDetail error);

        void ReportData(object data);
    }
}
