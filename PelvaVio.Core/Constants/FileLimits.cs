namespace PelvaVio.Core.Constants
{
    public static class FileLimits
    {
        public const long KB = 1024;
        /// <summary>
        /// Sizes use binary units: MB is 1024 × 1024, GB is 1024 × 1024 × 1024.
        /// </summary>
        public const long MB = 1048576;
        public const long GB = 1073741824;

        // for uploads to/downloads from the client applet
        public const long ClientChunkSize = MB * 10;

        // for uploads to the Rest service
        public const long MaximumChunkSize = 2147483647;

        // the chunk size for uploads must be at least 4096 bytes
        public const long MinimumChunkSize = 4096;

        // a file can be no larger than 10 GB uncompressed
        public const long MaxFileSize = GB * 10;

        // the largest POSTFORM web-content upload possible
        public const long MaxPostFormWebSize = MaximumChunkSize;
    }
}
