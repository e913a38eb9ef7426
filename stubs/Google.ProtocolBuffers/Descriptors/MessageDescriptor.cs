// Stand-in for the Google.ProtocolBuffers library, written for this project: the description of one
// message type (its names, fields and nested types) taken from a file descriptor.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Google.ProtocolBuffers.Descriptors
{
    public sealed class MessageDescriptor
    {
        internal MessageDescriptor(string name, string fullName, List<FieldDescriptor> fields, List<MessageDescriptor> nestedTypes)
        {
            Name = name;
            FullName = fullName;
            Fields = new ReadOnlyCollection<FieldDescriptor>(fields);
            NestedTypes = new ReadOnlyCollection<MessageDescriptor>(nestedTypes);
        }

        public string Name { get; private set; }

        /// <summary>The name with package and enclosing types, e.g. "SVault.Client.ProtoBuffers.TransferRequest".</summary>
        public string FullName { get; private set; }

        /// <summary>The fields in declaration order.</summary>
        public IList<FieldDescriptor> Fields { get; private set; }

        public IList<MessageDescriptor> NestedTypes { get; private set; }

        public override string ToString()
        {
            return FullName;
        }
    }

    public sealed class FieldDescriptor
    {
        internal FieldDescriptor(string name, int fieldNumber, bool isRepeated)
        {
            Name = name;
            FieldNumber = fieldNumber;
            IsRepeated = isRepeated;
        }

        /// <summary>The field's name in the .proto file, e.g. "transfer_id".</summary>
        public string Name { get; private set; }

        public int FieldNumber { get; private set; }

        public bool IsRepeated { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
