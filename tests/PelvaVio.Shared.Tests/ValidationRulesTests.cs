/*
 * Checks the rule classes in two ways. First, they are attached to a CSLA business object through
 * AddBusinessRules: each property change reruns that property's rules, and Save refuses an object
 * whose rules are broken. Second, they are declared as attributes and run through
 * BusinessRule.GetRulesFrom and ApplyRules. FirmProfile is created through the data portal, so its
 * rules are checked once at creation, and ValidProfile gives each test a profile with no broken
 * rules. The table-driven test changes one property at a time on such a profile and gathers every
 * mismatch before failing once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.Validation;
using PelvaVio.Shared.BusinessObjects;
using Xunit;

namespace PelvaVio.Shared.Tests
{
    /// <summary>
    /// 072's validation rules, run by Csla's ValidationRules on an editable business object (the
    /// way 017's Signup, AppContext and DocUpload add them) and through the attribute path of
    /// BusinessRule.ApplyRules.
    /// </summary>
    public class ValidationRulesTests
    {
        /// <summary>
        /// A firm's sign-up profile, joined to the rules as 017's business objects are: each setter
        /// reports the change, which runs that property's rules.
        /// </summary>
        [Serializable]
        public class FirmProfile : BusinessBase<FirmProfile>
        {
            private string _email, _contact, _phone, _zip, _subdomain, _folder, _website;

            /// <summary>
            /// Set by DataPortal_Insert, so a test can see whether Save got as far as the insert.
            /// </summary>
            public bool Inserted;

            /// <summary>
            /// Each setter stores the value and then calls PropertyHasChanged, which in CSLA marks
            /// the object dirty and checks the rules under that property name. The string must
            /// therefore match the one used in AddBusinessRules.
            /// </summary>
            public string Email { get { return _email; } set { _email = value; PropertyHasChanged("Email"); } }
            public string Contact { get { return _contact; } set { _contact = value; PropertyHasChanged("Contact"); } }
            public string Phone { get { return _phone; } set { _phone = value; PropertyHasChanged("Phone"); } }
            public string Zip { get { return _zip; } set { _zip = value; PropertyHasChanged("Zip"); } }
            public string Subdomain { get { return _subdomain; } set { _subdomain = value; PropertyHasChanged("Subdomain"); } }
            public string Folder { get { return _folder; } set { _folder = value; PropertyHasChanged("Folder"); } }
            public string Website { get { return _website; } set { _website = value; PropertyHasChanged("Website"); } }

            /// <summary>
            /// Private, so instances come only from New through the data portal.
            /// </summary>
            private FirmProfile() { }

            public static FirmProfile New()
            {
                // DataPortal.Create runs DataPortal_Create, locally because of [RunLocal], and
                // returns the object marked as new.
                return DataPortal.Create<FirmProfile>();
            }

            /// <summary>
            /// Rules are keyed by property name. All the rules on one property run, and each one
            /// that fails adds its own broken rule.
            /// </summary>
            protected override void AddBusinessRules()
            {
                ValidationRules.AddRule(new RequiredValue(), "Email");
                ValidationRules.AddRule(new EMailAddressValidator(), "Email");
                // With a limit of 320, the test's value of 11 characters plus 320 more, 331 in
                // all, breaks this rule.
                ValidationRules.AddRule(new MaxLengthValue(320), "Email");
                ValidationRules.AddRule(new RequiredValue(), "Contact");
                // Contact must be 2 to 45 characters: one character fails MinLengthValue, 45
                // passes, and 46 fails MaxLengthValue.
                ValidationRules.AddRule(new MinLengthValue(2), "Contact");
                ValidationRules.AddRule(new MaxLengthValue(45), "Contact");
                ValidationRules.AddRule(new PhoneNumberValidator(), "Phone");
                ValidationRules.AddRule(new ZipCodeValidator(), "Zip");
                ValidationRules.AddRule(new LabelValidator(), "Subdomain");
                ValidationRules.AddRule(new FileSystemCompatibleName(), "Folder");
                ValidationRules.AddRule(new IsValidHttpUri(), "Website");
            }

            [RunLocal]
            protected override void DataPortal_Create()
            {
                // Checking every rule at creation makes a new, empty profile invalid at once,
                // before any setter runs.
                ValidationRules.CheckRules();
            }

            protected override void DataPortal_Insert()
            {
                // Save on a new, valid object reaches this insert, and afterwards the object is no
                // longer new.
                Inserted = true;
            }
        }

        /// <summary>
        /// Each value passes every rule on its property, so the profile starts with no broken rules
        /// and a test can break one property at a time.
        /// </summary>
        private static FirmProfile ValidProfile()
        {
            FirmProfile p = FirmProfile.New();
            p.Email = "jane.doe@smith-cpa.example";
            p.Contact = "Jane Doe";
            p.Phone = "5551234567";
            p.Zip = "12345";
            p.Subdomain = "smith-cpa";
            p.Folder = "Tax Returns 2023";
            p.Website = "https://www.smith-cpa.example/";
            return p;
        }

        [Fact]
        public void ProfileIsSavedOnlyWhileItsRulesPass()
        {
            FirmProfile fresh = FirmProfile.New();
            // Creation ran CheckRules, so the unset Email already fails RequiredValue.
            Assert.False(fresh.IsValid);
            Assert.Contains("Email is required.", fresh.BrokenRulesCollection.ToString());

            FirmProfile p = ValidProfile();
            Assert.True(p.IsValid, p.BrokenRulesCollection.ToString());

            // Two properties each break one rule, the e-mail format and the zip format, giving a
            // count of 2. The values are not blank, so RequiredValue still passes.
            p.Email = "jane.doe@";
            p.Zip = "1234";
            Assert.False(p.IsValid);
            Assert.Equal(2, p.BrokenRulesCollection.Count);
            string broken = p.BrokenRulesCollection.ToString();
            Assert.Contains("Email is not a valid e-mail address.", broken);
            Assert.Contains("Zip is not a valid zip code.", broken);
            // Save throws ValidationException while the object is invalid, so DataPortal_Insert
            // never runs.
            Assert.Throws<ValidationException>(() => p.Save());
            Assert.False(p.Inserted);

            // Mending one property re-runs only its rules and drops only its broken rule.
            p.Zip = "12345-6789";
            Assert.Single(p.BrokenRulesCollection);
            p.Email = "jane.doe@smith-cpa.example";
            Assert.True(p.IsValid);
            // Valid again, so Save reaches DataPortal_Insert and the object stops being new.
            p.Save();
            Assert.True(p.Inserted);
            Assert.False(p.IsNew);
        }

        [Fact]
        public void RulesAcceptAndRejectAsNamed()
        {
            // property, value, accepted, part of the message when rejected
            var cases = new List<Tuple<string, string, bool, string>>
            {
                // required and lengths: blank text is missing; null passes a maximum length
                Tuple.Create("Contact", "   ", false, "Contact is required."),
                Tuple.Create("Contact", (string)null, false, "Contact is too short."),
                Tuple.Create("Contact", "J", false, "Contact is too short."),
                Tuple.Create("Contact", new string('x', 45), true, (string)null),
                Tuple.Create("Contact", new string('x', 46), false, "Contact is too long."),
                Tuple.Create("Email", "a@b.example" + new string('x', 320), false, "Email is too long."),
                // e-mail
                Tuple.Create("Email", "jane.o+tax@mail.smith-cpa.example", true, (string)null),
                Tuple.Create("Email", ".jane@smith.example", false, "e-mail"),
                Tuple.Create("Email", "jane.@smith.example", false, "e-mail"),
                Tuple.Create("Email", "ja..ne@smith.example", false, "e-mail"),
                Tuple.Create("Email", "jane@smith", false, "e-mail"),
                Tuple.Create("Email", "jane smith@smith.example", false, "e-mail"),
                Tuple.Create("Email", new string('j', 65) + "@smith.example", false, "e-mail"),
                // zip: five digits, optionally a hyphen and four more
                Tuple.Create("Zip", "12345-6789", true, (string)null),
                Tuple.Create("Zip", "12345-", false, "zip code"),
                Tuple.Create("Zip", "123456", false, "zip code"),
                Tuple.Create("Zip", "1234a", false, "zip code"),
                // phone: digits only, at most 20, blank allowed
                Tuple.Create("Phone", "", true, (string)null),
                Tuple.Create("Phone", new string('5', 20), true, (string)null),
                Tuple.Create("Phone", new string('5', 21), false, "Phone is not in the expected format."),
                Tuple.Create("Phone", "555-1234", false, "Phone is not in the expected format."),
                // label (subdomain): letters, digits, inner hyphens, at most 63, no reserved word
                Tuple.Create("Subdomain", "Smith-CPA-2", true, (string)null),
                Tuple.Create("Subdomain", new string('a', 63), true, (string)null),
                Tuple.Create("Subdomain", new string('a', 64), false, "63 characters"),
                Tuple.Create("Subdomain", "", false, "cannot be empty"),
                Tuple.Create("Subdomain", "smith_cpa", false, "only letters, digits and hyphens"),
                Tuple.Create("Subdomain", "-smith", false, "only letters, digits and hyphens"),
                Tuple.Create("Subdomain", "smith-", false, "only letters, digits and hyphens"),
                Tuple.Create("Subdomain", "smithportal", false, "only letters, digits and hyphens"),
                Tuple.Create("Subdomain", "WWW", false, "reserved word"),
                Tuple.Create("Subdomain", "quickbooks", false, "reserved word"),
                Tuple.Create("Subdomain", "mybelnorenfirm", false, "reserved word"),
                Tuple.Create("Subdomain", "smith-my", false, "reserved word"),
                Tuple.Create("Subdomain", "wwwsmith", true, (string)null),
                // file-system name: no separators, wildcards or '%', no final dot, not blank
                Tuple.Create("Folder", " Client Copy (final) ", true, (string)null),
                Tuple.Create("Folder", "2023/Returns", false, "not a valid file name"),
                Tuple.Create("Folder", "Returns?", false, "not a valid file name"),
                Tuple.Create("Folder", "100%", false, "not a valid file name"),
                Tuple.Create("Folder", "Returns.", false, "not a valid file name"),
                Tuple.Create("Folder", "a\tb", false, "not a valid file name"),
                Tuple.Create("Folder", "", false, "not a valid file name"),
                // URI: http or https only; blank allowed
                Tuple.Create("Website", "", true, (string)null),
                Tuple.Create("Website", "HTTP://Smith-cpa.example/a?b=c", true, (string)null),
                Tuple.Create("Website", "ftp://smith-cpa.example/", false, "not a valid http or https address"),
                Tuple.Create("Website", "www.smith-cpa.example", false, "not a valid http or https address"),
            };

            // Mismatches are gathered instead of asserted one at a time, so a single run lists
            // every failing case with its broken-rule text.
            var wrong = new List<string>();
            foreach (var c in cases)
            {
                // A fresh valid profile per case, so the only broken rules are those of the
                // property just set.
                FirmProfile p = ValidProfile();
                // Setting through reflection runs the real setter and so PropertyHasChanged. For
                // example, setting Contact to "J" leaves RequiredValue passing but breaks
                // MinLengthValue(2), which gives "Contact is too short."
                typeof(FirmProfile).GetProperty(c.Item1).SetValue(p, c.Item2, null);
                string broken = p.BrokenRulesCollection.ToString();
                // A null expected message checks validity only. Otherwise the text need only
                // appear somewhere in the broken rules, since one value can break several rules.
                bool messageOk = c.Item4 == null || broken.Contains(c.Item4);
                if (p.IsValid != c.Item3 || !messageOk)
                    wrong.Add(string.Format("{0}='{1}': valid={2} [{3}]", c.Item1, c.Item2, p.IsValid, broken));
            }
            Assert.True(wrong.Count == 0, string.Join(Environment.NewLine, wrong));
        }

        /// <summary>
        /// Rules declared as attributes, as 051's bindings do.
        /// </summary>
        public class DocumentBinding
        {
            /// <summary>
            /// Three rules that BusinessRule.GetRulesFrom reads from the property's attributes.
            /// </summary>
            [FileSystemCompatibleName]
            [RequiredValue]
            [MaxLengthValue(10)]
            public string Name { get; set; }
        }

        [Fact]
        public void AttributeRulesReportEachFailureAndBadTargets()
        {
            string[] errors;
            var doc = new DocumentBinding { Name = "Tax Return 2023.pdf" };
            Assert.Equal(3, BusinessRule.GetRulesFrom(doc, "Name").Length);
            // The name is 19 characters and is a valid file name that is present, so only
            // MaxLengthValue(10) fails, giving a single message.
            Assert.False(BusinessRule.ApplyRules(doc, "Name", out errors));
            Assert.Equal(new[] { "Name is too long." }, errors);

            // Every failing rule adds its own message: a blank name is not a file name and is
            // missing.
            doc.Name = "  ";
            Assert.False(BusinessRule.ApplyRules(doc, "Name", out errors));
            Assert.Equal(2, errors.Length);
            Assert.Contains("Name is required.", errors);

            doc.Name = "Return.pdf";
            // "Return.pdf" is 10 characters, exactly the maximum, so every rule passes and the
            // errors array is empty rather than null.
            Assert.True(BusinessRule.ApplyRules(doc, "Name", out errors));
            Assert.Empty(errors);

            // A null target, or a property the type lacks, makes ApplyRules return false with a
            // single message instead of throwing.
            Assert.False(BusinessRule.ApplyRules(null, "Name", out errors));
            Assert.Equal(new[] { "The object is null." }, errors);
            Assert.False(BusinessRule.ApplyRules(doc, "Title", out errors));
            Assert.Contains("'Title'", errors.Single());
        }
    }
}
