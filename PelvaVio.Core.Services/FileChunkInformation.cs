/*
 * Describes how a byte length splits into fixed-size chunks: the chunk count, the size of the last
 * chunk and each chunk's start offset. One constructor derives the layout from a length and
 * FileSplitterConfiguration.ChunkThreshold; the other rebuilds it from stored values.
 */
using System;

namespace PelvaVio.Core.Services
{
    public class FileChunkInformation
    {
        private int         _chunks;
        private long        _originalLength;
        private long        _length;
        private bool        _compressed;
        private long        _chunkSize;
        private long        _lastChunkSize;
        /// <summary>
        /// Example with ChunkThreshold 1000: length 2500 gives 2 full chunks plus a remainder of
        /// 500, so 3 chunks with a last size of 500. Length 3000 gives 3 chunks with a last size of
        /// 1000, and length 0 gives 0 chunks with a last size of 1000.
        /// </summary>
        public FileChunkInformation(long originalSize, long actualSize, bool compressed, FileSplitterConfiguration configuration)
        {
            _chunkSize          = configuration.ChunkThreshold;
            _length             = actualSize;
            _originalLength     = originalSize;
            _compressed         = compressed;
            _chunks             = Convert.ToInt32(_length / _chunkSize);
            _lastChunkSize      = _length % _chunkSize;
            if(_lastChunkSize != 0)
            {
                _chunks++;
            }
            else
            {
                _lastChunkSize = _chunkSize;
            }
        }
        /// <summary>
        /// The last chunk size follows from the count: a length of 2500 in 3 chunks of 1000 gives
        /// 2500 - 2*1000 = 500, and a single chunk takes the whole length.
        /// </summary>
        public FileChunkInformation(
            long originalLength, 
            long length, 
            int chunks, 
            bool compressed,
            int chunkSize
            )
        {
            _originalLength = originalLength;
            _length         = length;
            _chunks         = chunks;
            _compressed     = compressed;
            _chunkSize      = chunkSize;
            if(_chunks == 1)
            {
                _lastChunkSize = (int)_length;
            }
            else
            {
                _lastChunkSize  = (int)(_length - (_chunks-1)*_chunkSize);
            }
        }


        public long ChunkSize
        {
            get { return _chunkSize; }
        }

        public long OriginalLength
        {
            get { return _originalLength; }
        }

        public long Length
        {
            get{ return _length; }
            // Settable on its own, so the chunk count and last chunk size are not recomputed when
            // it changes.
            set{_length = value; }
        }

        public bool Compressed
        {
            get { return _compressed;  }
        }

        /// <summary>
        /// Valid chunk numbers run from 0 to Chunks - 1; every chunk except the last has ChunkSize
        /// bytes.
        /// </summary>
        public long GetChunkSize(int chunk)
        {
            if(chunk >= Chunks || chunk < 0)
            {
                throw new IndexOutOfRangeException();
            }
            long chunkSize = ChunkSize;
            if(chunk == (Chunks - 1))
            {
                chunkSize = LastChunkSize;
            }
            return chunkSize;
        }

        public long GetStartOffset(int chunk)
        {
            if (chunk >= Chunks || chunk < 0)
            {
                throw new IndexOutOfRangeException();
            }
            // For example, chunk 2 with ChunkSize 1000 starts at byte 2000; the product is
            // computed as a long.
            return chunk * ChunkSize;
        }

        public int Chunks
        {
            get { return _chunks; }
        }

        public long LastChunkSize
        {
            get{ return _lastChunkSize;}
        }

    }
}
