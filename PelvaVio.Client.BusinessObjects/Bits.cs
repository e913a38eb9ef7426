using System;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// Which chunks of an upload the service has received, one bit per chunk (bit 0 of byte 0 is
    /// chunk 0).
    /// </summary>
    [Serializable]
    public class Bits
    {
        private readonly int _count;
        private readonly byte[] _bits;

        /// <summary>
        /// No chunk received yet.
        /// </summary>
        public Bits(int count)
            : this(count, null)
        {
        }

        /// <summary>
        /// The received bits as the service sends them; a shorter or missing array leaves the
        /// remaining chunks unreceived.
        /// </summary>
        public Bits(int count, byte[] bits)
        {
            _count = count;
            _bits = new byte[(count + 7) / 8];
            if (bits != null)
            {
                Array.Copy(bits, _bits, Math.Min(bits.Length, _bits.Length));
            }
        }
    }
}
