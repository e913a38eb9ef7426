using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using PelvaVio.Client.SDK.Dialogs.Serialization;

namespace PelvaVio.Client.SDK.Dialogs.Reflection
{
    /// <summary>
    /// Writes chosen properties or fields of an object to an <see cref="INameValueStore"/> as text and
    /// reads them back. The values are stored under the object's type name. A member is named by its
    /// name, or by a dotted path through other members ("Panel.Width").
    /// </summary>
    public class ObjectSerializer
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly object _instance;
        private readonly List<string> _members;

        /// <summary>
        /// When true a member that cannot be read, converted or written is skipped instead of thrown.
        /// </summary>
        public bool ContinueOnError;

        public ObjectSerializer(object instance, IEnumerable<string> members)
        {
            _instance = instance;
            _members = new List<string>(members);
        }

        public void AddMember(string qualifiedMember)
        {
            _members.Add(qualifiedMember);
        }

        private string StoragePath
        {
            get { return _instance.GetType().FullName; }
        }

        /// <summary>
        /// Writes every member's current value.
        /// </summary>
        public void Serialize(INameValueStore store)
        {
            foreach (string member in _members)
            {
                try
                {
                    object target;
                    MemberInfo info = Resolve(member, out target);
                    object value = GetValue(info, target);
                    string text = value == null ? null : TypeDescriptor.GetConverter(TypeOf(info)).ConvertToInvariantString(value);
                    store.Write(StoragePath, member, text);
                }
                catch
                {
                    if (!ContinueOnError)
                        throw;
                }
            }
        }

        /// <summary>
        /// Sets every member that has a stored value.
        /// </summary>
        public void Deserialize(INameValueStore store)
        {
            foreach (string member in _members)
            {
                try
                {
                    string text;
                    if (!store.Read(StoragePath, member, out text))
                        continue;
                    object target;
                    MemberInfo info = Resolve(member, out target);
                    object value = TypeDescriptor.GetConverter(TypeOf(info)).ConvertFromInvariantString(text);
                    SetValue(info, target, value);
                }
                catch
                {
                    if (!ContinueOnError)
                        throw;
                }
            }
        }

        private MemberInfo Resolve(string qualifiedMember, out object target)
        {
            target = _instance;
            string[] parts = qualifiedMember.Split('.');
            for (int i = 0; ; i++)
            {
                Type type = target.GetType();
                MemberInfo info = (MemberInfo)type.GetProperty(parts[i], Flags) ?? type.GetField(parts[i], Flags);
                if (info == null)
                    throw new MissingMemberException(type.FullName, parts[i]);
                if (i == parts.Length - 1)
                    return info;
                target = GetValue(info, target);
            }
        }

        private static Type TypeOf(MemberInfo info)
        {
            var property = info as PropertyInfo;
            return property != null ? property.PropertyType : ((FieldInfo)info).FieldType;
        }

        private static object GetValue(MemberInfo info, object target)
        {
            var property = info as PropertyInfo;
            return property != null ? property.GetValue(target, null) : ((FieldInfo)info).GetValue(target);
        }

        private static void SetValue(MemberInfo info, object target, object value)
        {
            var property = info as PropertyInfo;
            if (property != null)
                property.SetValue(target, value, null);
            else
                ((FieldInfo)info).SetValue(target, value);
        }
    }
}
