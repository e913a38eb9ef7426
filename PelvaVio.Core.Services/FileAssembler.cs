/*
 * Rebuilds a file from numbered chunks, writing each one into a managed file at a running byte
 * offset. Add accepts only the chunk whose number equals NextChunk. Write then drains it and
 * advances _offset and _nextChunk. Once _offset equals the expected length, Write gunzips the file
 * in place if the data was compressed and calls Finish. When the file is a resume file that
 * already holds data, HandleResume picks up after the last whole chunk on disk, and MakeResumable
 * can switch a temp file into that mode partway through. The write stream is opened lazily and
 * closed on completion, state changes, deletion and disposal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PelvaVio.Core;
using PelvaVio.Core.Constants;
namespace PelvaVio.Core.Services
{
    public class FileAssembler : IDisposable
    {
        #region static
        private static PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();
        #endregion

        #region member variables
        private IManagedFile            _file;
        private int                     _nextChunk;
        /// <summary>
        /// Pending chunks keyed by number; because Add rejects any number but _nextChunk, this
        /// holds at most one entry, which Write removes at once.
        /// </summary>
        private Dictionary<int, FileChunk> _chunks = new Dictionary<int, FileChunk>();
        /// <summary>
        /// Holds the chunk size, expected length, original length and compression flag; Complete,
        /// HandleResume and DecompressInPlace all read it.
        /// </summary>
        private FileChunkInformation    _fileChunkInformation;
        private Stream                  _stream;
        /// <summary>
        /// Bytes written so far, which is also the seek position for the next chunk.
        /// </summary>
        private long                    _offset;
        #endregion

        #region constructor
        public FileAssembler(IManagedFile file, FileChunkInformation fileChunkInformation)
        {
            _fileChunkInformation = fileChunkInformation;
            _file = file;
            // Runs before any chunk is accepted, so NextChunk and AmountAssembled reflect data
            // already on disk.
            HandleResume();
        }
        #endregion

        #region public methods

        /// <summary>
        /// Requires _file to be a resume file; the stream is closed first so that this assembler
        /// holds no open handle when the state changes.
        /// </summary>
        public void MoveToState(FileStatus status)
        {
            if(_stream != null)
            {
                _stream.Close();
                _stream.Dispose();
                _stream = null;
            }
            ParameterChecker.Cast<IManagedResumeFile>(_file).MoveToState(status);
        }

        /// <summary>
        /// For a resume file, the resume file itself is deleted before disposing; any failure is
        /// only logged as a warning.
        /// </summary>
        public void OnSuccess()
        {
            try
            {
                if(_stream != null)
                {
                    _stream.Close();
                    _stream.Dispose();
                    _stream = null;
                }
                if (_file != null)
                {
                    IManagedResumeFile resume = _file as IManagedResumeFile;
                    if(resume != null)
                    {
                        resume.Delete();
                    }
                    _file.Dispose();
                    _file = null;
                }
            }
            catch(Exception e)
            {
                Logger.WarnFormat("Could not delete completed file {0} : {1}", _file.Path, e);
            }
        }

		/// <summary>
		/// Acts only on a resume file that exists and is non-empty. Example with ChunkSize 1000 and
		/// expected Length 2500: 2000 bytes on disk give _nextChunk 2, remainder 0 and _offset
		/// 2000, so writing resumes at chunk 2. With 2300 bytes on disk, the remainder of 300 goes
		/// to ResumeFileIsCorruptedException.Assert, as does any on-disk length above 2500.
		/// </summary>
		private void HandleResume()
		{
		    if(_file is IManagedResumeFile)
		    {
			    if(File.Exists(_file.Path))
			    {
				    FileInfo fileInfo = new FileInfo(_file.Path);
                    if(fileInfo.Length != 0)
				    {
                        // Convert.ToInt32 throws OverflowException if the chunk count exceeds
                        // Int32.MaxValue.
                        _nextChunk = Convert.ToInt32(fileInfo.Length / _fileChunkInformation.ChunkSize);
					    long remainder = fileInfo.Length % _fileChunkInformation.ChunkSize;
					    if(fileInfo.Length < _fileChunkInformation.Length)
					    {
						    if(remainder != 0)
						    {
							    BelnoRen.Shared.ResumeFileIsCorruptedException.Assert(true, _file.Path);
						    }
					    }
					    else if(fileInfo.Length != _fileChunkInformation.Length)
					    {
						    BelnoRen.Shared.ResumeFileIsCorruptedException.Assert(true, _file.Path);
					    }
					    // The offset is recomputed from whole chunks rather than taken from the
					    // file length.
					    _offset = _nextChunk*_fileChunkInformation.ChunkSize;
				    }
			    }
		    }
        }

        /// <summary>
        /// Look for a resume file by their user/file GUIDS, if not found,
        /// convert a temp file to resume state
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="fileId"></param>
        /// <param name="destination"></param>
        /// <param name="resumeType"></param>
        /// <returns>the path of the resume file</returns>
        public string MakeResumable(string userId, string fileId, string destination, ResumeType resumeType)
        {
            if (_file is IManagedResumeFile)
            {
                return _file.Path;
            }
            else
            {
                // Conversion replaces _file, so HandleResume runs again to pick up any data the
                // resume file already holds.
                _file = ParameterChecker.Cast<IManagedTempFile>(_file).AsResumable(userId, fileId, resumeType);
                HandleResume();
                return _file.Path;
            }
        }

        public int NextChunk
        {
            get { return _nextChunk; }
        }

        public long AmountAssembled
        {
            get { return _offset; }
        }

        /// <summary>
        /// Throws InvalidOperationException for an out-of-order chunk, such as chunk 3 when
        /// NextChunk is 2; returns true once the whole file has been written.
        /// </summary>
        public bool Add(FileChunk chunk)
        {
            if(chunk.Chunk != _nextChunk)
            {
                throw new InvalidOperationException();
            }
            _chunks.Add(chunk.Chunk, chunk);
            return Write();
        }

        /// <summary>
        /// Chunks are copied out and the dictionary is cleared before disposal. Each resource is
        /// disposed in its own try, so a failure is logged without stopping the rest. The file is
        /// disposed but not deleted; Delete is the method that removes it.
        /// </summary>
        public void Dispose()
        {
            List<FileChunk> chunks = new List<FileChunk>(_chunks.Values);
            _chunks.Clear();
            
            foreach(FileChunk chunk in chunks)
            {
                try
                {
                    chunk.Dispose();
                }
                catch(Exception e)
                {
                    Logger.Error("Dispose: Error disposing chunk", e);
                }
            }
            try
            {
                if(_stream != null)
                {
                    _stream.Dispose();
                }
            }
            catch(Exception e)
            {
                Logger.Error("Dispose: Error disposing stream", e);
            }
            finally
            {
                _stream = null;
            }
            try
            {
                if(_file != null)
                {
                    _file.Dispose();
                }
            }
            catch(Exception e)
            {
                Logger.Error("Dispose: Error disposing file", e);
            }
            finally
            {
                _file = null;
            }
        }

        public bool Complete
        {
            get
            {
                // Compares against the stored length, which is the compressed size for compressed
                // data, not OriginalLength.
                return _offset == _fileChunkInformation.Length;
            }
        }

        /// <summary>
        /// This is NOT the "right" way to release a FileAssambler
        /// normally you want to call Dispose() UNLESS the upload is
        /// determined to be invalid and the temp file should be deleted.
        /// 
        /// The calling function should call .Dispose(), and then call
        /// .Delete(). You should delete only the assembler that you
        /// created. IE. do NOT call .Delete() on an assembler you
        /// found it the _incoming hashtable. This special case arises
        /// when uploading a whole file using 0 chunks. In which case
        /// the file is determined to be a duplicate, or some other error
        /// condition occurs where part or all of the file is not valid
        /// </summary>
        public void Delete()
        {
            if (_stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
            if (_file != null)
            {
                _file.SafeDelete();
                _file = null;
            }
        }

        /// <summary>
        /// The loop writes every chunk that is in sequence, and the completion work runs in the
        /// same call that writes the last byte.
        /// </summary>
        private bool Write()
        {
            FileChunk chunk = null;
            while(_chunks.TryGetValue(_nextChunk, out chunk))
            {
                _chunks.Remove(_nextChunk);
                WriteChunk(chunk);
            }
            if (Complete)
            {
                if(_fileChunkInformation.Compressed)
                {
                    DecompressInPlace(_file.Path);
                }
                _file.Finish();
            }
            return Complete;
        }

        /// <summary>
        /// The size check confirms that all compressed bytes are present. The compressed file is
        /// first copied to a temp file. The original path is then recreated with FileMode.Create
        /// and filled from a gzip reader over the copy, and the result must match OriginalLength.
        /// The temp copy is disposed when the outer using ends.
        /// </summary>
        private void DecompressInPlace(string fullPath)
        {
            BelnoRen.Shared.FileCorruptException.Assert(_fileChunkInformation.Length == new FileInfo(fullPath).Length);
            if(_fileChunkInformation.Compressed)
            {
                using (IManagedTempFile temp = ServiceManager.Get<IManagedTempFileService>().CreateFrom(fullPath, false))
                {
                    using (Stream sIn = File.Open(temp.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (Stream sOut = File.Open(fullPath, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            // leaveOpen is true, so sIn is closed by its own using rather than by
                            // the GZipStream.
                            using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(sIn, System.IO.Compression.CompressionMode.Decompress, true))
                            {
                                FileCopy.CopyTo(gzip, sOut);
                            }
                        }
                    }
                }
                BelnoRen.Shared.FileCorruptException.Assert(_fileChunkInformation.OriginalLength == new FileInfo(fullPath).Length);
            }
        }

        /// <summary>
        /// using(chunk) disposes the chunk's temp file once its bytes are written, whether or not
        /// the write succeeds.
        /// </summary>
        private void WriteChunk(FileChunk chunk)
        {
            using(chunk)
            {
                if(_stream == null)
                {
                    _stream = _file.OpenWrite();
                }
                // Seeks only when needed, for example when a freshly opened stream does not sit at
                // a resumed offset.
                if (_stream.Position != _offset)
                {
                    _stream.Seek(_offset, SeekOrigin.Begin);
                }
                byte[] data = chunk.File.Data;
                _stream.Write(data, 0, data.Length);
                _offset += data.Length;
                _nextChunk++;
                if (Complete)
                {
                    // Closing here releases the file before Write decompresses it in place and
                    // calls Finish.
                    _stream.Dispose();
                    _stream = null;
                }
            }
        }

        #endregion
    }
}
