/*
 * Managed temp file that can be turned into a resumable file for a user and an id.
 */
namespace PelvaVio.Core.Services
{
    public interface IManagedTempFile : IManagedFile
    {
        IManagedResumeFile AsResumable(string userId, string id, ResumeType resumeType);
    }
}
