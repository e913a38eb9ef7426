using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelnoRen.Proto;
using Google.ProtocolBuffers;
using Xunit;
using Node = BelnoRen.Proto.NodeResponse.Types.Message;

namespace PelvaVio.Shared.Tests
{
    /// <summary>
    /// BelnoRen.Proto's node message through the coded streams: as bytes, and as the
    /// length-prefixed array (ended by a zero length) that 027's RestConnection.SerializeArray
    /// writes and DeserializeArray reads.
    /// </summary>
    public class ProtoRoundTripTests
    {
        private static Node Folder()
        {
            return new Node.Builder
            {
                Uri = "/accounts/acme/vaults/2023/folders/tax",
                Name = "Tax Returns \u00e9t\u00e9 2023",
                NodeType = NodeType.FolderNode,
                Size = 5000000000L,
                YourPermissions = -1,
                TotalChildren = 2,
                PropertyExProperties = new PropertyExtendedProperties.Builder { Value = "clientcopy" }.Build(),
            }
            .AddChildren(new Node.Builder { Uri = "/files/1", Name = "Return.pdf", NodeType = NodeType.FileNode, Size = 300 })
            .AddChildren(new Node.Builder { Uri = "/files/2", Name = "Letter.pdf", NodeType = NodeType.FileNode })
            .Build();
        }

        [Fact]
        public void NodeSurvivesTheBinaryFormat()
        {
            Node folder = Folder();
            Node back = Node.ParseFrom(folder.ToByteArray());

            Assert.Equal(folder, back);
            Assert.Equal("Tax Returns \u00e9t\u00e9 2023", back.Name);
            Assert.Equal(5000000000L, back.Size);
            Assert.Equal(-1, back.YourPermissions);
            Assert.Equal(NodeType.FolderNode, back.NodeType);
            Assert.Equal("clientcopy", back.PropertyExProperties.Value);
            Assert.Equal(new[] { "Return.pdf", "Letter.pdf" }, back.ChildrenList.Select(c => c.Name).ToArray());
            Assert.Equal(300L, back.GetChildren(0).Size);
            // Field presence is kept: an unset field stays unset, not merely empty.
            Assert.False(back.HasDescription);
            Assert.False(back.GetChildren(1).HasSize);
            Assert.Equal(folder.SerializedSize, back.ToByteArray().Length);
        }

        [Fact]
        public void WireBytesFollowTheProtobufEncoding()
        {
            Node file = new Node.Builder { Uri = "/a", NodeType = NodeType.FileNode, Size = 300, YourPermissions = -2 }.Build();
            var expected = new List<byte> { (byte)(Node.UriFieldNumber << 3 | 2), 2, (byte)'/', (byte)'a' };
            expected.AddRange(new byte[] { (byte)(Node.NodeTypeFieldNumber << 3), (byte)NodeType.FileNode });
            expected.AddRange(new byte[] { (byte)(Node.SizeFieldNumber << 3), 0xAC, 0x02 });
            // A negative int32 is sign-extended to ten bytes.
            expected.AddRange(new byte[] { (byte)(Node.YourPermissionsFieldNumber << 3), 0xFE, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x01 });
            Assert.Equal(expected.ToArray(), file.ToByteArray());

            // A field the reader does not know is skipped, and the known ones still read.
            uint tag = 1000 << 3 | 2;
            var withUnknown = new List<byte> { (byte)(tag & 0x7F | 0x80), (byte)(tag >> 7), 3, 1, 2, 3 };
            withUnknown.AddRange(file.ToByteArray());
            Assert.Equal(300L, Node.ParseFrom(withUnknown.ToArray()).Size);
        }

        [Fact]
        public void NodesSurviveTheLengthPrefixedArray()
        {
            Node folder = Folder();
            var selection = new[] { folder, folder.GetChildren(0), Node.DefaultInstance.ToBuilder().SetName("x").Build() };

            // As SerializeArray: children stripped, each message after its varint length, then 0.
            byte[] bytes;
            using (var mem = new MemoryStream())
            {
                CodedOutputStream output = CodedOutputStream.CreateInstance(mem);
                foreach (Node node in selection)
                {
                    Node msg = node.ChildrenCount > 0 ? node.ToBuilder().ClearChildren().Build() : node;
                    output.WriteRawVarint32((uint)msg.SerializedSize);
                    msg.WriteTo(output);
                }
                output.WriteRawVarint32(0);
                output.Flush();
                bytes = mem.ToArray();
            }

            // As DeserializeArray: each length bounds one message.
            var read = new List<Node>();
            CodedInputStream input = CodedInputStream.CreateInstance(new MemoryStream(bytes));
            uint size;
            while ((size = input.ReadRawVarint32()) != 0)
            {
                int oldLimit = input.PushLimit((int)size);
                read.Add(new Node.Builder().MergeFrom(input).Build());
                input.PopLimit(oldLimit);
            }

            Assert.Equal(3, read.Count);
            Assert.Equal(folder.ToBuilder().ClearChildren().Build(), read[0]);
            Assert.Equal(0, read[0].ChildrenCount);
            Assert.Equal(2, read[0].TotalChildren);
            Assert.Equal(folder.GetChildren(0), read[1]);
            Assert.Equal("x", read[2].Name);
            Assert.Equal(0, bytes[bytes.Length - 1]);

            // The stream API's delimited form: one message after another on a stream.
            var stream = new MemoryStream();
            foreach (Node node in selection)
                node.WriteDelimitedTo(stream);
            stream.Position = 0;
            Assert.Equal(selection, selection.Select(n => Node.ParseDelimitedFrom(stream)).ToArray());
            Assert.Equal(stream.Length, stream.Position);
        }
    }
}
