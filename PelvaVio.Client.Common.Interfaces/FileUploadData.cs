/*
 * Describes one file upload: the local file and target path are set in the constructor, and the
 * remaining optional settings start at their default values (null or false) through the chained
 * parameterless constructor.
 */
using System;
using BelnoRen.Proto;

namespace PelvaVio.Client.Common.Interfaces
{
	public struct FileUploadData
	{
		public readonly string LocalFile;
		public readonly string UploadPath;
		public NodeResponse.Types.Message DocUpload;
		public Action<string> BeforeUpload;
		public bool Silent;
		public string AbortTestMd5;
		public bool CancelIfSameMd5;

		public FileUploadData(string localFile, string uploadPath)
			: this()
		{
			LocalFile = localFile;
			UploadPath = uploadPath;
		}
	}
}
