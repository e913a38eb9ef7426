/*
 * Serves a file as fixed-size chunks for upload, optionally gzip-compressing it first. The
 * temp-file constructor compresses the file when the configuration allows it and builds the
 * FileChunkInformation from the resulting length. The resume constructor takes an existing layout
 * as is. The indexer and ReadRange read byte ranges through one lazily opened read stream that
 * stays open between calls, so consecutive chunks need no seek. MoveToState, OnSuccess, Delete and
 * Dispose each close that stream before acting on the file.
 */
using System;
using System.IO;

using PelvaVio.Core;
using PelvaVio.Core.Constants;
using PelvaVio.Core.Log;
using BelnoRen.Shared;

namespace PelvaVio.Core.Services
{
    public class FileSplitter : IDisposable
    {
        #region member variables
        private static       ILog           Logger = PelvaVio.Core.Log.LogManager.GetLogger();
        private IManagedFile                _file;
        private FileChunkInformation        _fileChunkInformation;
        private Stream                      _stream;

        /// <summary>
        /// 2^32 bytes; files of this size or larger are never compressed.
        /// </summary>
        const long GB4 = 4294967296L;
        #endregion

        #region constructor    
        public FileSplitter(IManagedTempFile file, FileSplitterConfiguration configuration)
		{
            ParameterChecker.NotNull(file);
            ParameterChecker.NotNull(configuration);
            bool compressed = false;
            long length,origLength;

            // After this call, _file may be a different temp file holding the compressed data, in
            // which case the passed-in file has been disposed.
            _file = CompressIfNeeded(file, out origLength, out length, out compressed, configuration);
            _fileChunkInformation = new FileChunkInformation(origLength, length, compressed, configuration);
        }

        public FileSplitter(IManagedResumeFile file, FileChunkInformation information)
        {
            _file = file;
            _fileChunkInformation = information;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Converting changes only the file; the chunk layout stays the same.
        /// </summary>
        public string MakeResumable(string userId, string fileId)
        {
            if (_file is IManagedResumeFile)
            {
                return _file.Path;
            }
            else
            {
                _file = ParameterChecker.Cast<IManagedTempFile>(_file).AsResumable(userId, fileId, ResumeType.Upload);
                return _file.Path;
            }
        }

        
        /// <summary>
        /// Requires _file to be a resume file; the read stream is closed first so that no handle
        /// from this splitter stays open.
        /// </summary>
        public void MoveToState(FileStatus status)
        {
            if (_stream != null)
            {
                _stream.Close();
                _stream.Dispose();
                _stream = null;
            }
            ParameterChecker.Cast<IManagedResumeFile>(_file).MoveToState(status);
        }

        /// <summary>
        /// A resume file is deleted before disposal; any failure is only logged as a warning.
        /// </summary>
        public void OnSuccess()
        {
            try
            {
                if (_stream != null)
                {
                    _stream.Close();
                    _stream.Dispose();
                    _stream = null;
                }
                if (_file != null)
                {
                    IManagedResumeFile resume = _file as IManagedResumeFile;
                    if (resume != null)
                    {
                        resume.Delete();
                    }
                    _file.Dispose();
                    _file = null;
                }
            }
            catch (Exception e)
            {
                Logger.WarnFormat("Could not delete completed file {0} : {1}", _file.Path, e);
            }
        }

        /// <summary>
        /// Example with CompressionThreshold 1000000: a 5000000-byte file under 2^32 is compressed,
        /// an 800000-byte file is not, and a threshold of 0 disables compression entirely. When
        /// compression throws, the temp output is disposed, and the original file comes back with
        /// bCompress false and both lengths equal.
        /// </summary>
        private IManagedTempFile CompressIfNeeded(IManagedTempFile file, out long origLength, out long length, out bool bCompress, FileSplitterConfiguration config)
        {
            bCompress = false;
            length = origLength = new FileInfo(file.Path).Length;
            
            if (config.CompressionThreshold > 0 && 
                origLength > config.CompressionThreshold && 
                origLength < GB4 
                )
            {
                IManagedTempFile tempFile = ServiceManager.Get<IManagedTempFileService>().CreateWithExtension(Path.GetExtension(file.Path));
                try
                {
                    try
                    {
                        CompressFileTo(file.Path, tempFile.Path);
                    }
                    catch
                    {
                        //Dispose of our temp file on error
                        tempFile.Dispose();
                        //Just swallow any compression exceptions and keep going
                        return file;
                    }

                    //we dont want to trust the File().FileLength property, it was measured after the compression in some cases, 
                    //and we can get an invalid zero length return from the file in that case
                    length = new FileInfo(tempFile.Path).Length;
                    // Any exception after the compression step, including this empty-file check,
                    // lands in the outer catch, which disposes the compressed temp file and
                    // rethrows.
                    FileIsEmtpyException.Assert(length > 0);
                    bCompress = true;
                    // The original temp file is disposed only once the compressed copy is known to
                    // be non-empty.
                    file.Dispose();
                    file = tempFile;
                }
                catch
                {
                    tempFile.Dispose();
                    throw;
                }
            }
            return file;
        }

        private void CompressFileTo(string input, string output)
        {
            using (Stream sIn = File.Open(input, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (Stream sOut = File.Open(output, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // leaveOpen is true and the GZipStream is disposed before sOut, so the gzip
                    // trailer is written before the output file closes.
                    using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(sOut, System.IO.Compression.CompressionMode.Compress, true))
                    {
                        FileCopy.CopyTo(sIn, gzip);
                    }
                }
            }
        }

        public FileChunkInformation FileChunkInformation
        {
            get
            {
                return _fileChunkInformation;
            }
        }

        /// <summary>
        /// This is NOT the "right" way to release a FileSplitter
        /// normally you want to call Dispose() UNLESS the upload is
        /// determined to be invalid and the temp file should be deleted.
        /// 
        /// The calling function should call .Dispose(), and then call
        /// .Delete(). You should delete only the splitter that you
        /// created. This special case arises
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
        /// Each access reads the bytes again and creates a new FileChunk with its own temp file,
        /// which the caller must dispose.
        /// </summary>
        public FileChunk this[int chunk]
		{
			get
			{
		        return new FileChunk(chunk, GetChunk(chunk));
			}
		}

		/// <summary>
		/// Ranges must lie within Length. With Length 2500, a start of 2000 with length 500 passes,
		/// while a start of 2000 with length 600 throws, and any start on an empty file throws. The
		/// whole range comes from a single Read call, and receiving fewer bytes than requested also
		/// throws IndexOutOfRangeException.
		/// </summary>
		public byte[] ReadRange(long startOffset, long length)
		{
		    if(startOffset >= _fileChunkInformation.Length || startOffset+length > _fileChunkInformation.Length || startOffset < 0)
		    {
                Logger.ErrorFormat("IndexOutOfRangeException startOffset='{0}', _fileChunkInformation.Length='{1}', length='{2}'",startOffset,_fileChunkInformation.Length,length);
				throw new IndexOutOfRangeException();
		    }
		    if(_stream == null)
			{
				_stream = _file.OpenRead();
			}
			// The seek is skipped when the previous read ended where this one starts.
			if(_stream.Position != startOffset)
			{
                try
                {
				    _stream.Seek(startOffset, SeekOrigin.Begin);
                }
                catch(Exception e)
                {
                    Logger.ErrorFormat("Error in _stream.Seek, startOffset='{0}', Error='{1}", startOffset, e);
                    throw;
                }
			}
			byte[] buffer = new byte[length];
			if (_stream.Read(buffer, 0, (int)length) != length)
			{
				throw new IndexOutOfRangeException();
			}
		    return buffer;
		}

        /// <summary>
        /// Disposes without deleting; Delete is the method that removes the file.
        /// </summary>
        public void Dispose()
        {
            if(_stream != null)
            {
                _stream.Close();
                _stream.Dispose();
                _stream = null;
            }
            if (_file != null)
            {
                _file.Dispose();
                _file = null;
            }
        }

        #endregion
        #region fileChunkInformation

        #endregion

        #region internalMethods
        /// <summary>
        /// Chunk numbers outside 0 to Chunks - 1 throw from FileChunkInformation before any read.
        /// </summary>
        byte[] GetChunk(int chunk)
        {
            return ReadRange(_fileChunkInformation.GetStartOffset(chunk), _fileChunkInformation.GetChunkSize(chunk));
        }
        #endregion

    }
}
