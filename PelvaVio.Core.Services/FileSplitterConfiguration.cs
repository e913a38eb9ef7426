/*
 * Holds the chunk size and the compression threshold used by FileSplitter and
 * FileChunkInformation. Each constructor passes a positivity check on its values to
 * ParameterChecker.IsTrue. The chunk-only constructor sets the compression threshold to 0, which
 * FileSplitter treats as no compression.
 */
namespace PelvaVio.Core.Services
{
    public class FileSplitterConfiguration
    {
        private long    _compressionThreshold;
        private long    _chunkThreshold;

        public FileSplitterConfiguration(long compressionThreshold, long chunkThreshold)
            : this(chunkThreshold)
        {
            ParameterChecker.IsTrue(compressionThreshold > 0);
            _compressionThreshold   = compressionThreshold;
        }
        public FileSplitterConfiguration(long chunkThreshold)
        {
            ParameterChecker.IsTrue(chunkThreshold > 0);
            _compressionThreshold   = 0;
            _chunkThreshold         = chunkThreshold;
        }

        public long CompressionThreshold
        {
            get
            {
                return _compressionThreshold;
            }
        }

        public long ChunkThreshold
        {
            get
            {
                return _chunkThreshold;
            }
        }
    }
}
