/*
 * Contract for a file wrapper: its path, an optional original location, byte and stream access,
 * copying and moving, plus Finish to hand the file back and Detatch to release it from management.
 */
using System.IO;

namespace PelvaVio.Core.Services
{
    public interface IManagedFile : IManagedTempItem
    {
        void CopyTo(IManagedFile file);

        void CopyTo(string file);

        string Path { get; }

        string OriginalPath { get; }

        bool OriginalTemp { get; }

        string Extension { get; }

        byte[] Data { get; set; }

        long Length { get; }

        Stream OpenRead();

        Stream OpenWrite();

        void Finish();

        void MoveTo(string path);

        void CopyTo(Stream destination);

        void CopyFrom(Stream source);

        string Detatch();
    }
}
