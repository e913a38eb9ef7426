/*
 * Defines attribute rules that each check one property value: required, length and numeric bounds,
 * regular-expression matches (email, zip code, phone, file name), hostname-style labels, affiliate
 * codes, a forbidden value and HTTP URIs. Each rule has a two-argument ApplyRule that returns pass
 * or fail. Each rule also has a RuleHandler whose method only forwards to the base AssertValue,
 * which reads the property by reflection and runs the rule. LabelValidator and
 * AffiliateCodeValidator override the four-argument ApplyRule so they can return their own message
 * instead of the formatted ErrorDescriptionFormat. Static IsValid methods and throwing Test
 * methods let some rules be used without a business object.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using Csla.Validation;
using BelnoRen.Shared;

namespace PelvaVio.Shared.BusinessObjects
{
    public class RequiredValue : BusinessRule
    {
        /// <summary>
        /// Csla gets this method through BusinessRule's implicit RuleHandler conversion; like every
        /// handler in this file, it only forwards to AssertValue.
        /// </summary>
        protected override RuleHandler RuleHandler
        {
            get { return AssertRequiredValue; }
        }

        private bool AssertRequiredValue(object target, RuleArgs e)
        {
            return AssertValue(target, e);
        }

        public static string ErrorMessage
        {
            get { return Resources.FormatStrings.RequiredValue; }
        }

        /// <summary>
        /// Uses the shared format string, whose {0} receives the property name when AssertValue
        /// formats it.
        /// </summary>
        public RequiredValue()
            : base(ErrorMessage)
        {
        }

        protected override bool ApplyRule(object target, object value)
        {
            // Null becomes null and any other value becomes its trimmed text, so null, "" and "
            // " fail while "0" passes.
            return (!string.IsNullOrEmpty(value != null ? value.ToString().Trim() : null));
        }
    }

    public class MinLengthValue : BusinessRule
    {
        private int _min;

        protected override RuleHandler RuleHandler
        {
            get { return AssertMinLength; }
        }

        private bool AssertMinLength(object target, RuleArgs e)
        {
            return AssertValue(target, e);
        }

        public static string ErrorMessage
        {
            get { return Resources.FormatStrings.MinLengthValue; }
        }

        public MinLengthValue(int min)
            : base(ErrorMessage)
        {
            _min = min;
        }

        /// <summary>
        /// Lets a caller replace the shared format string with its own message.
        /// </summary>
        public MinLengthValue(int min, string errorMessage)
            : base(errorMessage)
        {
            _min = min;
        }

        protected override bool ApplyRule(object target, object value)
        {
            // Null counts as too short for any minimum, even 0.
            if (value == null)
                return false;
            // Length is taken from ToString without trimming, so with a minimum of 3, "ab "
            // passes.
            return (value.ToString().Length >= _min);
        }

        public int MinimumLength
        {
            get { return _min; }
        }
    }

    public class MaxLengthValue : BusinessRule
    {
        private int _max;

        protected override RuleHandler RuleHandler
        {
            get { return AssertMaxLength; }
        }

        private bool AssertMaxLength(object target, RuleArgs e)
        {
            return AssertValue(target, e);
        }

        public static string ErrorMessage
        {
            get { return Resources.FormatStrings.MaxLengthValue; }
        }

        public MaxLengthValue(int max)
            : base(ErrorMessage)
        {
            _max = max;
        }

        public MaxLengthValue(int max, string errorMessage)
            : base(errorMessage)
        {
            _max = max;
        }

        protected override bool ApplyRule(object target, object value)
        {
            // Null passes here, the opposite of MinLengthValue, so a missing value is left to
            // other rules.
            if (value == null)
                return true;
            return (value.ToString().Length <= _max);
        }

        public int MaximumLength
        {
            get { return _max; }
        }
    }

    public class MinValue : BusinessRule
    {
        private double _min;

        protected override RuleHandler RuleHandler
        {
            get { return AssertMinValue; }
        }

        private bool AssertMinValue(object target, RuleArgs e)
        {
            return AssertValue(target, e);
        }

        /// <summary>
        /// Unlike the length rules, there is no overload that takes a custom message.
        /// </summary>
        public MinValue(double min)
            : base(Resources.FormatStrings.MinValue)
        {
            _min = min;
        }

        protected override bool ApplyRule(object target, object value)
        {
            if (value == null)
                return false;
            // Convert.ChangeType accepts numeric types and numeric strings. Text such as "abc"
            // throws FormatException, which Test turns into a failure carrying the exception's
            // message.
            double dValue = (double)Convert.ChangeType(value, TypeCode.Double);
            // The bound is inclusive: with a minimum of 0, the value 0 passes and -0.5 fails.
            return (dValue >= _min);
        }

        public double MinimumValue
        {
            get { return _min; }
        }
    }

    public class MaxValue : BusinessRule
    {
        private double _max;

        protected override RuleHandler RuleHandler
        {
            get { return AssertMaxValue; }
        }

        private bool AssertMaxValue(object target, RuleArgs e)
        {
            return AssertValue(target, e);
        }

        public MaxValue(double max)
            : base(Resources.FormatStrings.MaxValue)
        {
            _max = max;
        }

        protected override bool ApplyRule(object target, object value)
        {
            // Null passes for the upper bound, the opposite of MinValue.
            if (value == null)
                return true;

            double dValue = (double)Convert.ChangeType(value, TypeCode.Double);
            return (dValue <= _max);
        }

        public double MaximumValue
        {
            get { return _max; }
        }
    }

    /// <summary>
    /// IsMatch finds a match anywhere in the text, so a pattern needs ^ and $ to cover the whole
    /// value; every subclass pattern here has both.
    /// </summary>
    public class RegExMatchValue : BusinessRule
    {
        private readonly Regex _expression;
        private readonly string _pattern;

        protected override RuleHandler RuleHandler
        {
            get { return AssertRegExMatch; }
        }

        private bool AssertRegExMatch(object target, RuleArgs e)
        {
            return AssertValue(target, e);
        }

        public static string ErrorMessage
        {
            get { return Resources.FormatStrings.RegExMatchValue; }
        }

        public RegExMatchValue(string pattern)
            : this(ErrorMessage, pattern)
        {
        }

        public RegExMatchValue(string message, string pattern)
            : base(message)
        {
            // Stores the pattern and builds the Regex in one expression, so an invalid pattern
            // throws at construction.
            _expression = new Regex(_pattern = pattern);
        }

        protected override bool ApplyRule(object target, object value)
        {
            // Null fails every regex rule, including PhoneNumberValidator, whose pattern would
            // accept an empty string.
            if (value == null)
                return false;
            return _expression.IsMatch(value.ToString());
        }

        /// <summary>
        /// Public entry to the virtual ApplyRule, so on a subclass it runs the override, for
        /// example EMailAddressValidator's length and dot checks.
        /// </summary>
        public bool TryRule(object target, object value)
        {
            return ApplyRule(target, value);
        }

        public string RegexPattern
        {
            get { return _pattern; }
        }
    }

    public class EMailAddressValidator : RegExMatchValue
    {
        /// <summary>
        /// The part before '@' allows letters, digits and _ - . +. The domain is dotted labels or a
        /// bracketed numeric prefix, ending in 2 to 20 letters or 1 to 3 digits. Neither side
        /// admits '@', so any match holds exactly one '@'.
        /// </summary>
        public const string EMAIL_PATTERN = "^([a-zA-Z0-9_\\-\\.\\+]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))([a-zA-Z]{2,20}|[0-9]{1,3})$";
        /// <summary>
        /// Created on the first call to Test and reused after that; it is separate from the base
        /// class's _expression.
        /// </summary>
        private Regex _regex;

        /// <summary>
        /// Throws an exception that indicates why the string is not a valid email address.
        /// </summary>
        public void Test(string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new InvalidEmailException();

            if (_regex == null)
                _regex = new Regex(EMAIL_PATTERN);

            if (!_regex.IsMatch(value))
                throw new InvalidEmailException();

            // The match above guarantees exactly one '@', so parts holds two elements.
            string[] parts = value.Split('@');

            // Limits are 64 characters before the '@' and 254 after it.
            if (parts[0].Length > 64) 
                throw new InvalidEmailException();

            if (parts[1].Length > 254) 
                throw new InvalidEmailException();
        }

        public static string ErrorMessage
        {
            get { return Resources.FormatStrings.EMailNotValid; }
        }

        public EMailAddressValidator() : base(ErrorMessage, EMAIL_PATTERN) { }

        protected override bool ApplyRule(object target, object value)
        {
            // The pattern runs first, so null or non-matching input fails before the split below
            // can run.
            if (false == base.ApplyRule(target, value))
                return false;

            string email = (string) value;
            string[] parts = email.Split('@');
            var user = parts[0];
            var domain = parts[1];

            if (user.Length > 64)
                return false;

            if (domain.Length > 254)
                return false;

            if (user[0] == '.' || user[user.Length - 1] == '.')
                return false;

            if (user.Contains(".."))
                return false;

            return true;
        }
    }

    public class ZipCodeValidator : RegExMatchValue
    {
        /// <summary>
        /// Five digits, optionally followed by a hyphen and four digits: "12345" and "12345-6789"
        /// pass, while "12345-" and "1234" fail.
        /// </summary>
        public const string ZIPCODE_PATTERN = @"^\d{5}(-\d{4})?(?!-)$";
        private Regex _regex;

        /// <summary>
        /// Throws an exception if the given string is not a valid zip code
        /// </summary>
        public void Test(string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new InvalidZipCodeException();

            if (_regex == null)
                _regex = new Regex(ZIPCODE_PATTERN);

            if (!_regex.IsMatch(value))
                throw new InvalidZipCodeException();

        }

        public static string ErrorMessage
        {
            get { return Resources.FormatStrings.ZipCodeNotValid; }
        }

        public ZipCodeValidator()
            : base(ErrorMessage, ZIPCODE_PATTERN)
        {
        }
    }

    public class PhoneNumberValidator : RegExMatchValue
    {
        /// <summary>
        /// Digits only, up to 20 of them: "" matches, and "555-1234" fails on the hyphen.
        /// </summary>
        private const string PATTERN = "^[0-9]{0,20}$";
        private Regex _regex = new Regex(PATTERN);

        public PhoneNumberValidator()
            : base(Resources.FormatStrings.RegExMatchValue, PATTERN)
        {
        }
    }

    /// <summary>
    /// Checks a hostname-style label, or an array of labels, against length, character and
    /// reserved-word rules. Its messages come from the four-argument ApplyRule, not from the format
    /// string.
    /// </summary>
    public class LabelValidator : BusinessRule
    {
        #region Rules
        /// <summary>
        /// Letters, digits and hyphens, 1 to 63 characters; letters of either case pass because the
        /// regex uses IgnoreCase.
        /// </summary>
        private const string LDHRule = "(^[a-z0-9-]{1,63}$)";
        /// <summary>
        /// The second alternative has no anchor, so "portal" is matched anywhere in a label.
        /// </summary>
        private const string DoesNotBeginWith = "(^[-])|(portal)";
        private const string DoesNotEndWith = "([-]$)";
        private const string DoesNotEndWithMy = "(-my$)";
        private const string DoesNotContain = "belnoren";

        private static Regex _positiveRule;
        private static Regex _negativeRule;
        private static Regex _reserved;
        /// <summary>
        /// Each entry becomes an exact, case-insensitive match, so mixed-case entries still match
        /// lower-case labels.
        /// </summary>
        private static string[] DoesNotEqual =
{
            "auth",
            "login",
            "kb",
            "www",
            "ftp",
            "mail",
            "docs",
            "transfer",
            "beta",
            "help",
            "support",
            "email",
            "smtp",
            "office",
            "Paperless",
            "Portal",
            "connect",
            "Toolbar",
            "Inbox",
            "my",
            "Sage",
            "SageConnect",
            "Method",
            "Peachtree",
            "Simply",
            "SimplyAccounting",
            "Intuit",
            "QuickBook",
            "QuickBooks",
            "Quick-Book",
            "Quick-Books",
            "Books",
            "autodiscover",
            "e",
            "imap",
            "mobilemail",
            "pda",
            "pop",
            "webmail",
            "Webportal",
            "ClientPortal",
            "Client",
            "clients",
            "Documents",
            "Files",
            "Folders",
            "Cloud",
            "Store",
            "Share",
            "Access",
            "Directory",
            "Grants",
            "Grantmanagement",
            "Fundaccounting",
            "Act",
            "Saleslogix",
            "Salesforce",
            "Intact",
            "Netsuite",
            "CCH",
            "Thomson",
            "Microsoft",
            "Oracle",
            "Emc",
            "Hp",
            "Ibm",
            "sdk",
            "api",
            "rest",
            "json",
            "xml",
            "partner"
        };
        #endregion

        public LabelValidator()
            : base(Resources.FormatStrings.LabelInvalid)
        {
        }
        /// <summary>
        /// The three regexes are built once per type, and the reserved pattern is assembled from
        /// the lists above. With the entries "auth" and "kb", for example, the result would be
        /// (^auth$)|(^kb$)|(belnoren)|(-my$).
        /// </summary>
        static LabelValidator()
        {
            _positiveRule = new Regex(LDHRule, RegexOptions.IgnoreCase);
            
            StringBuilder result = new StringBuilder();
            foreach (string value in DoesNotEqual)
            {
                if (result.Length != 0)
                    result.Append("|");
                result.AppendFormat("(^{0}$)", value);
            }
            // The contains and ends-with alternatives follow the exact-word list. The leading "|"
            // relies on that list being non-empty, because an empty first alternative would match
            // every label.
            result.AppendFormat("|({0})", DoesNotContain);
            result.AppendFormat("|({0})", DoesNotEndWithMy);
            _reserved = new Regex(result.ToString(), RegexOptions.IgnoreCase);

            // A new builder for the second regex: a leading hyphen or "portal", or a trailing
            // hyphen.
            result = new StringBuilder();
            result.AppendFormat("{0}", DoesNotBeginWith);
            result.AppendFormat("|{0}", DoesNotEndWith);
            _negativeRule = new Regex(result.ToString(), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, each putting its own message in desc.
        /// For example, "web-" fails the negative rule, "WWW" fails only the reserved check, and
        /// "shop-my" is reserved through its "-my" ending.
        /// </summary>
        public static bool IsValid(object target, string label, out string desc)
        {
            desc = null;

            if (string.IsNullOrEmpty(label))
            {
                desc = Resources.LabelCannotBeEmpty;
                return false;
            }

            // LDHRule's {1,63} would also reject this length; checking it first gives the length
            // message instead.
            if (label.Length > 63)
            {
                desc = Resources.LabelMustBeLessThan63Characters(label);
                return false;
            }

            if (!_positiveRule.IsMatch(label))
            {
                desc = Resources.LabelInvalidCharacter(label);
                return false;
            }

            if (_negativeRule.IsMatch(label))
            {
                desc = Resources.LabelInvalidCharacter(label);
                return false;
            }

            if (_reserved.IsMatch(label))
            {
                desc = Resources.LabelReservedWord(label);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null or empty array passes. Otherwise the method returns at the first invalid label,
        /// with that label's message in desc.
        /// </summary>
        public static bool IsValid(object target, string[] labels, out string desc)
        {
            desc = null;
            if (labels == null || labels.Length == 0)
                return true;

            foreach (string label in labels)
            {
                if (!IsValid(target, label, out desc))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Drops the message; Test calls the four-argument overload directly and keeps it.
        /// </summary>
        protected override bool ApplyRule(object target, object value)
        {
            string desc = null;
            return ApplyRule(target, null, value, out desc);
        }

        protected override bool ApplyRule(object target, string propertyName, object value, out string desc)
        {
            desc = null;
            // Null is neither string nor string[], so it reaches the throw; Test catches that and
            // reports the exception's message.
            if (value is string)
                return IsValid(target, value as string, out desc);

            if (value is string[])
                return IsValid(target, value as string[], out desc);

            throw new ArgumentException();
        }

        protected override RuleHandler RuleHandler
        {
            get { return AssertLabelValue; }
        }

        private bool AssertLabelValue(object target, RuleArgs e)
        {
            return AssertValue(target, e);
        }
    }

    /// <summary>
    /// Checks an affiliate code's characters and length. It applies its prefix and substring bans
    /// only when the target's BelnoRen flag is false.
    /// </summary>
    public class AffiliateCodeValidator : BusinessRule
    {
        public AffiliateCodeValidator()
            : base(Resources.FormatStrings.AffiliateCodeInvalid)
        {
        }
        #region RULES
        /// <summary>
        /// 4 to 50 characters from letters, digits, underscore, hyphen and dot; the commas listed
        /// in the class are accepted as characters too.
        /// </summary>
        private static readonly Regex _alphNumericOnly = new Regex(@"^[a-z,0-9,_,\-,\.]{4,50}$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Groups 1 to 4 capture the banned prefix that matched; group 0 is the whole code.
        /// </summary>
        private static readonly Regex _doesNotBeginWith = new Regex(@"^(?:(free)|(promo)|(sv)|(code)).*$", RegexOptions.IgnoreCase);
        private static readonly Regex _doesNotContain = new Regex(@"^.*(?:(paperless)|(smart)|(vault)|(toolbar)|(inbox)|(quick[\-_]*book[s]?)).*$", RegexOptions.IgnoreCase);
        #endregion RULES
        public static bool IsValid(IAffiliateCode affiliateCode, string code, out string desc)
        {
            // desc starts as the generic message, so every early false return carries it; only the
            // prefix and contains branches replace it.
            desc = Resources.AffiliateCodeInvalid(code);

            if (string.IsNullOrEmpty(code))
                return false;

            string match = null;

            if (!_alphNumericOnly.IsMatch(code))
                return false;

            /*
             * If what is being added to our affiliate code is not-belnoren only
             *  then we are going to not allow a wide variety of terms to be set as the value
             *  for that code.  This is to help prevent people from trying to spoof users
             *  into thinking they are using a belnoren partner app instead of a customer
             *  app.
             */

            if (!affiliateCode.BelnoRen)
            {
                Match m;
                if ((m = _doesNotBeginWith.Match(code)).Success)
                {
                    // Keeps the value of the last successful group, so the captured prefix wins
                    // over group 0: for "freebies", groups 0 and 1 succeed and match is "free".
                    foreach (var g in m.Groups)
                    {
                        if (((Group) g).Success)
                            match = ((Group) g).Value;
                    }
                    desc = Resources.AffiliateCodeInvalidPrefix(code, match);
                    return false;
                }
                // For "myvaultapp", group 3 succeeds last and match is "vault"; for "quick_books",
                // the last group captures the whole "quick_books".
                if ((m = _doesNotContain.Match(code)).Success)
                {
                    foreach (var g in m.Groups)
                    {
                        if (((Group) g).Success)
                            match = ((Group) g).Value;
                    }
                    desc = Resources.AffiliateCodeInvalidContain(code, match);
                    return false;
                }
            }
            return true;
        }

        protected override bool ApplyRule(object target, object value)
        {
            string d;
            // The `as` casts turn a non-string value into null, which fails the empty check; the
            // message is discarded.
            return IsValid(target as IAffiliateCode, value as string, out d);
        }

        protected override bool ApplyRule(object target, string propertyName, object value, out string desc)
        {
            return IsValid(target as IAffiliateCode, value as string, out desc);
        }

        protected override RuleHandler RuleHandler
        {
            get { return AssertAffiliateCodeValue; }
        }

        private bool AssertAffiliateCodeValue(object target, RuleArgs e)
        {
            return AssertValue(target, e);
        }
    }

    public class FileSystemCompatibleName : RegExMatchValue
    {
        /// <summary>
        /// Needs at least one character, rejects the characters FixName replaces and control
        /// characters anywhere, and rejects a dot as the last character.
        /// </summary>
        private const string FILE_PATTERN
            = "^[^\\\\\\/\\:\\*\\+\\?\\\"\\<\\>\\|\\%\\u0000-\\u001F]*[^\\.//\\\\\\/\\:\\*\\+\\?\\\"\\<\\>\\|\\%\\u0000-\\u001F]$";

        public FileSystemCompatibleName() : base(Resources.FormatStrings.FileNameNotValid, FILE_PATTERN) { }

        /// <summary>
        /// Removes all invalid characters from the file name.
        /// </summary>
        public static string FixName(string name)
        {
            StringBuilder b = new StringBuilder(name.Length);
            // True while the builder ends in a space, whether inserted or copied, so a run of bad
            // characters, or a bad character after a space, adds no extra space.
            bool lastCharWasReplacement = false;
            for (int i = 0; i < name.Length; i++)
            {
                switch (name[i])
                {
                    case '\\':
                    case '/':
                    case ':':
                    case '*':
                    case '+':
                    case '?':
                    case '"':
                    case '<':
                    case '>':
                    case '|':
                    case '%':
                        if (!lastCharWasReplacement)
                        {
                            b.Append(' ');
                            lastCharWasReplacement = true;
                        }
                        break;
                    default:
                        // Control characters 0 to 31 are handled like the reserved characters
                        // above.
                        if ((name[i] >= 0) && (name[i] <= 31))
                        {
                            if (!lastCharWasReplacement)
                            {
                                b.Append(' ');
                                lastCharWasReplacement = true;
                            }
                        }
                        else
                        {
                            // A copied space also suppresses the replacement for a following bad
                            // character: "a :b" becomes "a b".
                            lastCharWasReplacement = (name[i] == ' ');
                            b.Append(name[i]);
                        }
                        break;
                }
            }

            // Trailing dots and spaces are trimmed after replacement. For example, "report?."
            // becomes "report ." and then "report", and a name made only of bad characters becomes
            // "".
            name = b.ToString().TrimEnd(new char[] { '.', ' ' });

            return name;
        }

        protected override bool ApplyRule(object target, object value)
        {
            if (value == null)
                return false;

            // Trimmed before matching, so surrounding spaces do not fail the rule.
            string v = value.ToString().Trim();

            return base.ApplyRule(target, v);
        }
    }

    public class NotAllowedValue : BusinessRule
    {
        private readonly string _notAllowed;

        public NotAllowedValue(string value)
            : base(Resources.FormatStrings.NotAllowedValue)
        {
            _notAllowed = value;
        }

        protected override bool ApplyRule(object target, object value)
        {
            if (value == null)
                return true;

            // Ordinal, case-insensitive comparison of the whole text: with "admin" forbidden,
            // "ADMIN" fails and "admin1" passes; null passes.
            return !(StringComparer.OrdinalIgnoreCase.Equals(_notAllowed, value.ToString()));
        }

        protected override RuleHandler RuleHandler
        {
            get { return AssertNotAllowedValue; }
        }

        private bool AssertNotAllowedValue(object target, RuleArgs e)
        {
            return AssertValue(target, e);
        }
    }

    public class IsValidHttpUri : BusinessRule
    {
        public IsValidHttpUri() : base(Resources.FormatStrings.IsValidHttpUri) { }

        protected override bool ApplyRule(object target, object value)
        {
            // Null and "" pass; requiring a value is left to other rules such as RequiredValue.
            if (value == null)
                return true;

            string s = value.ToString();
            if (s == string.Empty)
                return true;

            // Validate that our input is a well-formed HTTP or HTTPS uri.
            try
            {
                var uri = new Uri(s);
                if ((uri.Scheme != "http") && (uri.Scheme != "https"))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        protected override RuleHandler RuleHandler
        {
            get { return AssertUriValue; }
        }

        private bool AssertUriValue(object target, RuleArgs e)
        {
            return AssertValue(target, e);
        }
    }
}
