namespace PelvaVio.Core.Crypto
{
    /// <summary>Hash algorithms that SimpleHash can use.</summary>
    public enum HashAlgorithmType
    {
        MD5,
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }
}
