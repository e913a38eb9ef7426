// Stand-in for the Google.ProtocolBuffers library, written for this project: the description of a
// .proto file that generated file holders build from their embedded serialized FileDescriptorProto.
// Only names, message types (with nested types) and their fields are read from it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Google.ProtocolBuffers.Descriptors
{
    public sealed class FileDescriptor
    {
        /// <summary>
        /// Called by InternalBuildGeneratedFileFrom with the built descriptor; the generated holder
        /// stores it and its message descriptors. A returned registry would name extensions to re-read
        /// the descriptor with; the project's files declare none.
        /// </summary>
        public delegate ExtensionRegistry InternalDescriptorAssigner(FileDescriptor descriptor);

        private readonly IList<MessageDescriptor> messageTypes;

        private FileDescriptor(string name, List<MessageDescriptor> messageTypes)
        {
            Name = name;
            this.messageTypes = new ReadOnlyCollection<MessageDescriptor>(messageTypes);
        }

        /// <summary>The .proto file name, e.g. "Transfer.proto".</summary>
        public string Name { get; private set; }

        /// <summary>The top-level message types, in the order the file declares them.</summary>
        public IList<MessageDescriptor> MessageTypes
        {
            get { return messageTypes; }
        }

        /// <summary>
        /// Builds the descriptor from the serialized FileDescriptorProto of a generated file and hands
        /// it to <paramref name="descriptorAssigner"/>.
        /// </summary>
        public static void InternalBuildGeneratedFileFrom(byte[] descriptorData, FileDescriptor[] dependencies,
                                                          InternalDescriptorAssigner descriptorAssigner)
        {
            FileDescriptor file = Parse(descriptorData, dependencies ?? new FileDescriptor[0]);
            // The registry the assigner returns is ignored in this stub, whereas the library
            // re-reads the descriptor with it when it is not null.
            descriptorAssigner(file);
        }

        // Field numbers of descriptor.proto (FileDescriptorProto, DescriptorProto, FieldDescriptorProto).
        private const int FileName = 1, FilePackage = 2, FileDependency = 3, FileMessageType = 4;
        private const int MessageName = 1, MessageField = 2, MessageNestedType = 3;
        private const int FieldName = 1, FieldNumber = 3, FieldLabel = 4;
        private const int LabelRepeated = 3;

        private static FileDescriptor Parse(byte[] data, FileDescriptor[] dependencies)
        {
            string name = "", package = "";
            List<string> dependencyNames = new List<string>();
            List<RawMessage> messages = new List<RawMessage>();

            CodedInputStream input = CodedInputStream.CreateInstance(data);
            uint tag;
            string ignored;
            while (input.ReadTag(out tag, out ignored))
            {
                switch (WireFormat.GetTagFieldNumber(tag))
                {
                    case FileName: input.ReadString(ref name); break;
                    case FilePackage: input.ReadString(ref package); break;
                    case FileDependency:
                        string dependency = null;
                        input.ReadString(ref dependency);
                        dependencyNames.Add(dependency);
                        break;
                    case FileMessageType: messages.Add(ReadMessageType(input)); break;
                    // Enum types, services, extensions and options fall here and are skipped, so
                    // this stub describes no enums or services, unlike the library's
                    // FileDescriptor.
                    default: input.SkipField(); break;
                }
            }

            // A wrong count, order or name of dependencies throws ArgumentException in this stub;
            // the library throws DescriptorValidationException instead.
            if (dependencyNames.Count != dependencies.Length)
                throw new ArgumentException("Descriptor of " + name + " imports " + dependencyNames.Count
                                            + " files but " + dependencies.Length + " were given.");
            for (int i = 0; i < dependencies.Length; i++)
            {
                if (dependencies[i] == null || dependencies[i].Name != dependencyNames[i])
                    throw new ArgumentException("Descriptor of " + name + " imports " + dependencyNames[i] + " in place "
                                                + i + " but was given " + (dependencies[i] == null ? "null" : dependencies[i].Name) + ".");
            }

            List<MessageDescriptor> messageTypes = new List<MessageDescriptor>();
            FileDescriptor file = new FileDescriptor(name, messageTypes);
            string prefix = package.Length == 0 ? "" : package + ".";
            foreach (RawMessage raw in messages)
                messageTypes.Add(raw.Create(prefix));
            return file;
        }

        private static RawMessage ReadMessageType(CodedInputStream input)
        {
            RawMessage raw = new RawMessage();
            int oldLimit = input.PushLimit((int)input.ReadRawVarint32());
            uint tag;
            string ignored;
            while (input.ReadTag(out tag, out ignored))
            {
                switch (WireFormat.GetTagFieldNumber(tag))
                {
                    case MessageName: input.ReadString(ref raw.Name); break;
                    case MessageField: raw.Fields.Add(ReadField(input)); break;
                    case MessageNestedType: raw.NestedTypes.Add(ReadMessageType(input)); break;
                    default: input.SkipField(); break;
                }
            }
            input.PopLimit(oldLimit);
            return raw;
        }

        private static FieldDescriptor ReadField(CodedInputStream input)
        {
            string name = "";
            int number = 0, label = 0;
            int oldLimit = input.PushLimit((int)input.ReadRawVarint32());
            uint tag;
            string ignored;
            while (input.ReadTag(out tag, out ignored))
            {
                switch (WireFormat.GetTagFieldNumber(tag))
                {
                    case FieldName: input.ReadString(ref name); break;
                    case FieldNumber: input.ReadInt32(ref number); break;
                    case FieldLabel: input.ReadInt32(ref label); break;
                    default: input.SkipField(); break;
                }
            }
            input.PopLimit(oldLimit);
            // Only whether the label is repeated is kept; the field's type, default value and
            // required label are dropped, though the library's FieldDescriptor keeps them.
            return new FieldDescriptor(name, number, label == LabelRepeated);
        }

        private sealed class RawMessage
        {
            public string Name = "";
            public readonly List<FieldDescriptor> Fields = new List<FieldDescriptor>();
            public readonly List<RawMessage> NestedTypes = new List<RawMessage>();

            public MessageDescriptor Create(string prefix)
            {
                List<MessageDescriptor> nested = new List<MessageDescriptor>();
                foreach (RawMessage raw in NestedTypes)
                    nested.Add(raw.Create(prefix + Name + "."));
                return new MessageDescriptor(Name, prefix + Name, Fields, nested);
            }
        }
    }
}
