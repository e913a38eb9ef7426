/*
 * Short string codes naming the read, write and read-write access levels.
 */
namespace PelvaVio.Core.Constants
{
    public static class AccessCriteria
    {
        public const string ReadWrite = "RW";
        public const string Read = "R";
        public const string Write = "W";
    }
}
