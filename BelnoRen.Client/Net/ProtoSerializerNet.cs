// Written for this project (the BelnoRen client SDK did not come with the parts): reads and writes a
// BelnoRen.Proto message in the form a content type names (binary protobuf or JSON).
using System;
using System.IO;
using System.Text;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;

namespace BelnoRen.Net
{
    public sealed class ProtoSerializerNet
    {
        public ProtoSerializerNet()
        {
            MimeTypes = MimeTypes.ApplicationProtobuf;
            Encoding = Encoding.UTF8;
        }

        /// <summary>The form of the stream: protobuf (binary) or JSON.</summary>
        public MimeTypes MimeTypes { get; set; }

        /// <summary>The text encoding of the JSON form.</summary>
        public Encoding Encoding { get; set; }

        /// <summary>Merges the message read from <paramref name="stream"/> into <paramref name="builder"/>.</summary>
        public TBuilder Merge<TBuilder>(TBuilder builder, Stream stream) where TBuilder : IBuilderLite
        {
            if (MimeTypes.IsJson)
            {
                using (TextReader reader = new StreamReader(stream, Encoding))
                    JsonFormatReader.CreateInstance(reader).Merge(builder);
            }
            else if (MimeTypes.IsProtobuf)
                builder.WeakMergeFrom(CodedInputStream.CreateInstance(stream), ExtensionRegistry.Empty);
            else
                throw new NotSupportedException("Unsupported content type: " + MimeTypes);
            return builder;
        }

        /// <summary>Writes <paramref name="message"/> to <paramref name="stream"/>.</summary>
        public void Serialize(IMessageLite message, Stream stream)
        {
            if (MimeTypes.IsJson)
            {
                TextWriter writer = new StreamWriter(stream, Encoding);
                JsonFormatWriter json = JsonFormatWriter.CreateInstance(writer);
                json.WriteMessage(message);
                json.Flush();
                writer.Flush();
            }
            else if (MimeTypes.IsProtobuf)
            {
                CodedOutputStream output = CodedOutputStream.CreateInstance(stream);
                message.WriteTo(output);
                output.Flush();
            }
            else
                throw new NotSupportedException("Unsupported content type: " + MimeTypes);
        }
    }
}
