/*
 * Fills in the computed upload details of a document from its first attachment and saves the
 * document. It then leaves the split file resumable and locked for the current user.
 */
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Services;
using PelvaVio.Core.Utils;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
	internal static class UploadCommand
	{
		public static void SaveOldUpload( DocUpload document )
		{
			// Only the first attachment is used, and an empty attachment collection throws here.
			var tempfile = document.DocAttachments[ 0 ].File;
			var server = ServerInfo.Get();
			var details = (IUploadComputedDetails)document;

			details.MimeType = FileTypeInfo.GetMimeType( tempfile.OriginalPath );
			details.MD5CheckSum = Hash.ComputeMD5( tempfile.Path );

			using ( document )
			using ( var splitter = new FileSplitter( tempfile, new FileSplitterConfiguration( server.CompressionThreshold, server.ChunkThreshold ) ) )
			{
				details.Chunks = splitter.FileChunkInformation.Chunks;
				details.ChunkSize = System.Convert.ToInt32( splitter.FileChunkInformation.ChunkSize );
				details.Compressed = splitter.FileChunkInformation.Compressed;
				details.ComputerId = ComputerId.LocalMachineId;
				details.Length = splitter.FileChunkInformation.Length;
				details.OriginalLength = splitter.FileChunkInformation.OriginalLength;
				document.ApplyEdit();

				// Save must come first because MakeResumable needs the saved document's Id. Both
				// the document and the splitter are disposed when the block ends.
				var saved = document.Save();
				splitter.MakeResumable( UserInfo.Get().Id, saved.Id );
				splitter.MoveToState( FileStatus.ResumableLocked );
			}
		}
	}
}
