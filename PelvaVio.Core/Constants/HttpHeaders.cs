/*
 * Custom HTTP header names; members take the default values zero through five.
 */
namespace PelvaVio.Core.Constants
{
    public enum HttpHeaders
    {
        PelvaVioUser,
        PelvaVioMD5,
        PelvaVioZipSize,
        PelvaVioUploadId,
        PelvaVioException,
        PelvaVioCompId
    }
}
