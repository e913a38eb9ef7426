/*
 * Extension helpers for the client data model: W3C date strings, display names and mail addresses
 * built from person records, one exception built from keyed errors, and lookup, indexing and
 * updating of Property lists matched by domain and key. When the property helpers get only a key,
 * they take the domain from the first property with that key, or empty if none has it, then match
 * the domain and key exactly. Tag helpers test existence ignoring case but look up indexes with
 * exact equality.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using BelnoRen.Client;
using BelnoRen.Proto;

namespace PelvaVio.Client.DataModel
{
    public static class Extensions
    {
        public static string ToW3CTimeString(this DateTimeOffset date)
        {
            TimeSpan offset = date.Offset;
            string toW3C = date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            // A zero offset gives "Z"; otherwise the sign and the absolute hours and minutes are
            // added, so an offset of -05:30 (Hours -5, Minutes -30) gives "-05:30". Fractional
            // seconds are not included.
            toW3C += offset == TimeSpan.Zero
                            ? "Z"
                            : String.Format("{0}{1:00}:{2:00}", (offset > TimeSpan.Zero) ? "+" : "-", Math.Abs(offset.Hours),
                                            Math.Abs(offset.Minutes));

            return toW3C;
        }

        public static string DisplayName(this PersonName name)
        {
            // Gives "Last, First" when both are present, for example "Doe, Ann"; otherwise just
            // the last name, or failing that the first name.
            return name.HasLastName ? (name.HasFirstName ? String.Format("{0}, {1}", name.LastName, name.FirstName) : name.LastName) : name.FirstName;
        }

        /// <summary>
        /// Yields at most one address, built from the first name and first email only; a name
        /// without an email yields nothing.
        /// </summary>
        public static IEnumerable<MailAddress> GetEmailAddresses(this Person person)
        {
            PersonName name = person.NamesList.FirstOrDefault();
            EmailAddress eml = person.EmailAddressesList.FirstOrDefault();

            MailAddress ma = null;

            //Construct the mail address from the parts
            try
            {
                if (name != null && eml != null)
                {
                    ma = new MailAddress(eml.Address, name.DisplayName());
                }
                else if (name == null && eml != null)
                {
                    ma = new MailAddress(eml.Address);
                }
            }
            catch
            {
                // An address the MailAddress constructor rejects is dropped, leaving the sequence
                // empty rather than throwing.
                ma = null;
            }

            if (ma != null) 
                yield return ma;
        }

        public static Exception ToException(this IEnumerable<KeyValuePair<string, Exception>> errors, string prefix = null)
        {
            // Each error becomes one "key: message" line; the prefix, if given, goes first and all
            // lines are joined with newlines.
            List<string> messages = errors.Select(kv => String.Format("{0}: {1}", kv.Key, kv.Value.Message)).ToList();

            if (prefix != null)
                messages.Insert(0, prefix);

            return new CreateUploadFailedException(String.Join(Environment.NewLine, messages));
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            return enumerable == null || !enumerable.Any();
        }

        public static String GetPropertyDomainValueByKeyName(this IList<Property> propertyList, string keyName)
        {
            // The key match is ordinal and case-sensitive, and a null key is matched as "". With
            // no match this returns "", so callers then search the empty domain.
            var prop = propertyList.ToList().FirstOrDefault(b => StringComparer.Ordinal.Equals(keyName ?? "", b.Key));
            return prop == null ? "" : prop.Domain;
        }

        public static string GetPropertyValueByKeyName(this IList<Property> propertyList, string keyName )
        {
            // Finds the domain from the key first, then matches both; returns null when nothing
            // matches.
            return propertyList.GetPropertyValueByKeyName(
                propertyList.GetPropertyDomainValueByKeyName( keyName ), keyName );
        }

        public static string GetPropertyValueByKeyName(this IList<Property> propertyList, string domain, string key)
        {           
            var prop = propertyList.ToList().FirstOrDefault(b => StringComparer.Ordinal.Equals(domain ?? "", b.Domain) && StringComparer.Ordinal.Equals(key ?? "", b.Key));
            return prop == null ? null : prop.Value;
        }

        public static Int32 GetPropertyIndexByKeyName(IList<Property> propertyList, string keyName)
        {
            return GetPropertyIndexByKeyName(propertyList,
                    propertyList.GetPropertyDomainValueByKeyName(keyName), keyName);
        }

        public static Int32 GetPropertyIndexByKeyName(IList<Property> propertyList, string domain, string keyName)
        {       
            // Returns -1 when no property has this exact domain and key.
            return propertyList.ToList().FindIndex(b => StringComparer.Ordinal.Equals(domain ?? "", b.Domain) && StringComparer.Ordinal.Equals(keyName ?? "", b.Key));
        }

        public static void SetProperty(this IList<Property> propertyList, string key, string value)
        {
            // An unknown key resolves to domain "", so a newly added property gets no domain.
            string domain = propertyList.GetPropertyDomainValueByKeyName(key);
            propertyList.SetProperty(domain, key, value);            
        }

        public static void SetProperty(this IList<Property> propertyList, string domain, string key, string value)
        {
            // A null or empty key throws; a null value means delete.
            if (String.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            // Only the first property with this domain and key is changed; the method returns
            // right after.
            for (int i = 0, l = propertyList.Count; i < l; i++)
            {
                var prop = propertyList[i];

                if (StringComparer.Ordinal.Equals(domain ?? "", prop.Domain))
                {
                    if (StringComparer.Ordinal.Equals(key ?? "", prop.Key))
                    {
                        if (value == null)
                        {
                            //Delete the property
                            propertyList.RemoveAt(i);
                            return;
                        }

                        //Update the property
                        propertyList[i] = prop.ToBuilder().SetValue(value).Build();
                        return;

                    }
                }
            }

            //No property was found above, meaning it doesn't exist yet, so add it
            if (value != null)
            {
                var pb = new Property.Builder();
                // An empty domain is left unset on the new property.
                if (!String.IsNullOrEmpty(domain))
                    pb.SetDomain(domain);

                pb.SetKey(key);
                pb.SetValue(value);

                propertyList.Add(pb.Build());
            }   
        }

        public static bool Exists(this IList<Tag> tags, string value)
        {
            // Comparison ignores case under the invariant culture, and a null value is compared as
            // "".
            return tags.Any(t => StringComparer.InvariantCultureIgnoreCase.Equals(t.Value, value ?? ""));
        }

        public static int GetTagIndexByValue(this IList<Tag> tags, string value )
        {
            // Uses exact equality, so for a tag "News" and value "news", Exists returns true while
            // this returns -1.
            return tags.ToList().FindIndex( b => (b.Value == value) );
        }
    }
}
