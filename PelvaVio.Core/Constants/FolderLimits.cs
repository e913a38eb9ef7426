/*
 * Holds one folder limit: a length cap of 4096 for access control.
 */
namespace PelvaVio.Core.Constants
{
    public static class FolderLimits
    {
        public const int LengthAccessControl = 4096;
    }
}
