// Stand-in for the Google.ProtocolBuffers library, written for this project: pairs a message
// descriptor with the generated message and builder classes. On construction it checks, as the
// generated holders expect, that there is one property name per descriptor field and that each
// names a property of both the message and the builder (a repeated field's property ends in "List").
using System;
using System.Reflection;
using Google.ProtocolBuffers.Descriptors;

namespace Google.ProtocolBuffers.FieldAccess
{
    public sealed class FieldAccessorTable<TMessage, TBuilder>
        where TMessage : IMessage<TMessage, TBuilder>
        where TBuilder : IBuilder<TMessage, TBuilder>
    {
        private readonly MessageDescriptor descriptor;

        public FieldAccessorTable(MessageDescriptor descriptor, string[] propertyNames)
        {
            if (descriptor == null)
                throw new ArgumentNullException("descriptor");
            if (propertyNames == null)
                throw new ArgumentNullException("propertyNames");
            if (propertyNames.Length != descriptor.Fields.Count)
                throw new ArgumentException(descriptor.FullName + " has " + descriptor.Fields.Count
                                            + " fields but " + propertyNames.Length + " property names were given.");
            for (int i = 0; i < propertyNames.Length; i++)
            {
                string property = descriptor.Fields[i].IsRepeated ? propertyNames[i] + "List" : propertyNames[i];
                CheckProperty(typeof(TMessage), property, descriptor.Fields[i]);
                CheckProperty(typeof(TBuilder), property, descriptor.Fields[i]);
            }
            this.descriptor = descriptor;
        }

        private static void CheckProperty(Type type, string property, FieldDescriptor field)
        {
            if (type.GetProperty(property, BindingFlags.Public | BindingFlags.Instance) == null)
                throw new ArgumentException("Field " + field.Name + ": " + type.FullName + " has no public property " + property + ".");
        }

        public MessageDescriptor Descriptor
        {
            get { return descriptor; }
        }
    }
}
