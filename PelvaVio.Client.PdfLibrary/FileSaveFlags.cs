using System;

namespace PelvaVio.Client.PdfLibrary
{
    /// <summary>
    /// Specifies options to use when saving a file.
    /// </summary>
    [Flags()]
    public enum FileSaveFlags : int
    {
        /// <summary>
        /// Default: incremental update.
        /// </summary>
        Default = 0x0001, /* Savedoc Default*/

        /// <summary>
        /// If a file is completely on disk, this function will call FSCRT_FILEWRITE_WriteBlock as necessary to write the remainder of the file. If the file is not complete on disk, this function will call FSCRT_FILEWRITE_WriteBlock many times to write the entire file.
        /// 
        /// This should be used on small files only, because it requires the whole file to be written in one go. This should not include FPDF_INCREMENTAL because an incremental update only writes a small part of the file.
        /// </summary>
        Incremental = 0x0001,

        /// <summary>
        /// Drop original before saving. PDFLib requires the original to match the output for an incremental save.
        /// </summary>
        NoOriginal = 0x0002,

        /// <summary>
        /// If a file has any FPDF_REMOVESECURITY, we would warn and can use this flag to remove original security. But for the FPDF_REMOVESECURITY, we still can use this flag to save the document with out removing security.
        /// </summary>
        RemoveSecurity = 0x0004,

        /// <summary>
        /// This would use object stream if can.
        /// </summary>
        ObjectStream = 0x0008,

        /// <summary>
        /// This would do optimization when saving full.
        /// </summary>
        Optimize = 0x0010,

        /// <summary>
        /// This would try to use new object number when incremental saving.
        /// </summary>
        IncrementOnly = 0x0020,
    }
}
