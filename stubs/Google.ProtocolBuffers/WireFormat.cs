// Stand-in for the Google.ProtocolBuffers library, written for this project: the tag layout of the
// protobuf wire format (field number shifted left by three bits, wire type in the low three bits).
namespace Google.ProtocolBuffers
{
    public static class WireFormat
    {
        internal enum WireType : uint
        {
            Varint = 0,
            Fixed64 = 1,
            LengthDelimited = 2,
            StartGroup = 3,
            EndGroup = 4,
            Fixed32 = 5,
        }

        private const int TagTypeBits = 3;
        private const uint TagTypeMask = (1 << TagTypeBits) - 1;

        public static bool IsEndGroupTag(uint tag)
        {
            return (WireType)(tag & TagTypeMask) == WireType.EndGroup;
        }

        internal static WireType GetTagWireType(uint tag)
        {
            return (WireType)(tag & TagTypeMask);
        }

        internal static int GetTagFieldNumber(uint tag)
        {
            return (int)(tag >> TagTypeBits);
        }

        internal static uint MakeTag(int fieldNumber, WireType wireType)
        {
            return (uint)(fieldNumber << TagTypeBits) | (uint)wireType;
        }
    }
}
