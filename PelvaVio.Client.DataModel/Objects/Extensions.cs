/*
 * Helper extensions for converting named values to and from key dictionaries, and for mapping
 * phone types to the tag strings that store them. Tags and enum values are linked in both
 * directions: ToTagKeys indexes an array by the enum's integer value, and the dictionary maps tags
 * back to types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen.Proto;


namespace PelvaVio.Client.DataModel.Objects
{
    public static class Extensions
    {
        #region NamedKeys Dictionary<>

        public static Dictionary<NamedKey, string> ToNamedKeyDictionary(this IEnumerable<NamedValue> values)
        {
            if (values == null) return new Dictionary<NamedKey, string>(NamedKey.KeyComparer);

            // Distinct keeps the first value for each key, so duplicate keys are dropped rather
            // than making ToDictionary throw.
            var order = values.Distinct(NamedValue.KeyComparer);
            return order.ToDictionary(n => n.ToKey(), n => n.Value, NamedKey.KeyComparer);
        }

        public static IEnumerable<NamedValue> ToNamedValues(this Dictionary<NamedKey, string> values)
        {
            return values.Select(kv => kv.Key.ToValue(kv.Value));
        }

        #endregion
        #region PhoneType

        static readonly string[] TagKeys = {"", "fax_number", "cell_number", "work_number"};
        static readonly Dictionary<string, PhoneTypeEnumeration> TagToType = new Dictionary<string, PhoneTypeEnumeration>(StringComparer.Ordinal)
            {
                {"fax_number", PhoneTypeEnumeration.FaxNumber},
                {"cell_number", PhoneTypeEnumeration.CellNumber},
                {"work_number", PhoneTypeEnumeration.WorkNumber}
            };

        public static IEnumerable<string> ToTagKeys(this PhoneTypeEnumeration value)
        {
            int ix = (int)value;
            // Index 0 and any out-of-range value yield no tag. For example, an integer value of 2
            // yields "cell_number" and 0 yields nothing.
            if (ix > 0 && ix < TagKeys.Length)
                yield return TagKeys[ix];
        }

        public static KeyValuePair<string, PhoneTypeEnumeration>[] GetPhoneTypes(this PhoneTypeEnumeration value)
        {
            // The receiver is ignored, and each call returns a new array of every pair.
            return TagToType.ToArray();
        }

        public static PhoneTypeEnumeration GetPhoneType(this PhoneNumber phone)
        {
            if (phone.TagsList.Count == 0) return PhoneTypeEnumeration.PrimaryNumber;

            PhoneTypeEnumeration type;
            // Tags are checked in message order and the first known one wins. Unknown tags are
            // skipped, and no match gives PrimaryNumber.
            foreach (string key in phone.TagsList.Select(t => t.Value))
            {
                if (TagToType.TryGetValue(key, out type))
                    return type;
            }

            return PhoneTypeEnumeration.PrimaryNumber;
        }

        #endregion
    }
}
