/*
 * Pairs a string id with a FileChunk, taken as given or built from an int and optional data passed
 * to FileChunk's constructor. Dispose disposes the chunk once and clears it, so a second Dispose
 * does nothing and FileChunk then returns null.
 */
using System;
using PelvaVio.Core.Services;

namespace PelvaVio.Shared.BusinessObjects
{
    public class DocChunkBase : IDisposable
    {
        private string _id;
        private FileChunk _fileChunk;

        public DocChunkBase(string id, FileChunk chunk)
        {
            _id = id;
            _fileChunk = chunk;
        }

        public DocChunkBase(string id, int chunk)
        {
            _id = id;
            _fileChunk = new FileChunk(chunk);
        }

        public DocChunkBase(string id, int chunk, byte[] data)
        {
            _id = id;
            _fileChunk = new FileChunk(chunk, data);
        }

        public string Id
        {
            get { return _id; }
        }

        public FileChunk FileChunk
        {
            get { return _fileChunk; }
        }

        public void Dispose()
        {
            if (_fileChunk != null)
            {
                _fileChunk.Dispose();
                _fileChunk = null;
            }
        }
    }
}
