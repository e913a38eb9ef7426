/*
 * Carries the figures worked out for an upload: chunk count and size, compression, lengths before
 * and after, MIME type and MD5 checksum.
 */
namespace PelvaVio.Client.BusinessObjects
{
  public interface IUploadComputedDetails
  {
    int Chunks { get; set; }
    int ChunkSize { get; set; }
    bool Compressed { get; set; }
    string ComputerId { get; set; }
    long Length { get; set; }
    long OriginalLength { get; set; }
    string MimeType { get; set; }
    string MD5CheckSum { get; set; }
  }
}
