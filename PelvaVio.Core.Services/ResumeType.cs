/*
 * Kinds of resumable transfer; the names appear in resumable file names and parse back ignoring
 * case.
 */
namespace PelvaVio.Core.Services
{
    public enum ResumeType
    {
        Upload,
        Download,
        Update,
        DocUpdate,
        Pausable
    }
}
