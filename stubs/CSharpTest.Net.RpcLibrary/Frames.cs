// Stand-in for the CSharpTest.Net.RpcLibrary library, written for this project: the wire format of
// the local transport. Every message is a frame: a 4-byte little-endian length, then a status byte
// (0 ok, 1 failed) and the payload (a failure's payload is its UTF-8 message). A connection opens
// with a bind frame (the 16-byte interface id, then 1 byte: 1 when the client authenticates as its
// own user, else 0) that the server answers; then each call is a request frame answered by a reply
// frame.
using System;
using System.IO;
using System.Text;

namespace CSharpTest.Net.RpcLibrary
{
    internal static class Frames
    {
        public const byte Ok = 0, Failed = 1;

        public static void Write(Stream stream, byte status, byte[] payload)
        {
            byte[] frame = new byte[4 + 1 + payload.Length];
            BitConverter.GetBytes(1 + payload.Length).CopyTo(frame, 0);
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(frame, 0, 4);
            frame[4] = status;
            payload.CopyTo(frame, 5);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        /// <summary>
        /// Reads one frame; returns null when the other side closed the connection before it.
        /// </summary>
        public static byte[] Read(Stream stream)
        {
            byte[] header = new byte[4];
            if (!ReadFully(stream, header, true))
                return null;
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(header);
            int length = BitConverter.ToInt32(header, 0);
            if (length < 1)
                throw new IOException("Invalid RPC frame length " + length + ".");
            byte[] frame = new byte[length];
            ReadFully(stream, frame, false);
            return frame;
        }

        /// <summary>
        /// The payload of a status-first frame, or an IOException carrying the failure message.
        /// </summary>
        public static byte[] Payload(byte[] frame)
        {
            if (frame == null)
                throw new IOException("The RPC connection was closed by the server.");
            byte[] payload = new byte[frame.Length - 1];
            Array.Copy(frame, 1, payload, 0, payload.Length);
            if (frame[0] != Ok)
                throw new IOException(Encoding.UTF8.GetString(payload));
            return payload;
        }

        private static bool ReadFully(Stream stream, byte[] buffer, bool endAllowed)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                int read = stream.Read(buffer, offset, buffer.Length - offset);
                if (read <= 0)
                {
                    if (offset == 0 && endAllowed)
                        return false;
                    throw new EndOfStreamException("The RPC connection closed inside a frame.");
                }
                offset += read;
            }
            return true;
        }
    }
}
