/*
 * Loads a naming template from XML text and runs it against a fake host that holds record XML
 * keyed by "type:id" and logs every fetch. TemplateApp wraps a template as the handler that
 * AutoTextFactory dispatches to. The tests check the generated names, descriptions and window
 * titles, and which records were fetched in what order. Each test loads its own template and
 * builds its own Query, so no state carries over between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelnoRen.Proto;
using BelnoRen.Shared;
using PelvaVio.Shared.AutoNaming;
using PelvaVio.Shared.AutoNaming.Implementation;
using PelvaVio.Shared.AutoNaming.Model;
using Xunit;

namespace PelvaVio.Shared.Tests
{
    /// <summary>
    /// 071's auto-naming: a template read by StandardLoader names a record from its XML data (and
    /// the records it refers to); AutoTextFactory dispatches by application type.
    /// </summary>
    public class AutoNamingTests
    {
        /// <summary>
        /// Most names come from $(...) groups. Constants such as ScanPrefix are declared at the
        /// top. The prefix q is bound to the namespace of the record XML, so the XPath selects
        /// match it. Customer and BillTo refer to the same record. Memo is missing from the invoice
        /// data and expands to nothing. That is why the name ends right after the customer's full
        /// name. Description and WindowTitle have no pattern of their own under the object, so they
        /// come from the prefixes and the defaults element.
        /// </summary>
        private const string Template =
@"<autoNamingTemplate applicationType='QuickBooks'>
  <variable name='ScanPrefix' value='Scan of' />
  <variable name='DescriptionPrefix' value='Attached to' />
  <ns prefix='q' uri='urn:example:qb' />
  <object type='Invoice'>
    <xVar name='Name' select='/q:Invoice/q:RefNumber' />
    <xVar name='CustomerId' select='/q:Invoice/q:CustomerRef' />
    <xVar name='Memo' select='/q:Invoice/q:Memo' />
    <ref name='Customer' recordType='Customer' recordId='$(CustomerId)' var='FullName' />
    <ref name='BillTo' recordType='Customer' recordId='$(CustomerId)' var='FullName' />
    <autos name='$(ScanPrefix) invoice $(Name) for $(Customer)$(Memo)' />
  </object>
  <object type='Customer'>
    <xVar name='FullName' select='/q:Customer/q:FullName' />
  </object>
  <defaults windowTitle='$(CompanyName): $(RecordTypeDisplayName) $(Name)' pendingWindowTitle='$(CompanyName): new $(RecordTypeDisplayNameLower)' />
</autoNamingTemplate>";

        /// <summary>
        /// The host's side: record data by type and id, and which records were fetched.
        /// </summary>
        private class Query : IAutoTextQuery
        {
            /// <summary>
            /// The keys have the same "RecordType:RecordId" form that RetrieveData builds. A test
            /// may overwrite an entry to change what a record contains before transforming.
            /// </summary>
            public readonly Dictionary<string, string> Records = new Dictionary<string, string>
            {
                { "Invoice:INV-1", "<Invoice xmlns='urn:example:qb'><RefNumber>1001</RefNumber><CustomerRef>C-7</CustomerRef></Invoice>" },
                { "Customer:C-7", "<Customer xmlns='urn:example:qb'><FullName>Jane Doe</FullName></Customer>" },
            };
            /// <summary>
            /// Every call is logged, including one for a record that is not found. The tests use
            /// this to count fetches and to check their order.
            /// </summary>
            public readonly List<string> Retrieved = new List<string>();

            public string CompanyName { get; set; }
            public ApplicationMapping Mapping { get; set; }
            public bool IsPending { get; set; }

            /// <summary>
            /// Returns the type unchanged, so the window title shows "Invoice" as written. The
            /// pending title's lower-case variable gives "invoice".
            /// </summary>
            public string GetRecordTypeDisplay(string recordType)
            {
                return recordType;
            }

            public RecordData RetrieveData(RecordTypeId id)
            {
                string key = id.RecordType + ":" + id.RecordId;
                Retrieved.Add(key);
                string xml;
                // A key that is missing gets the RecordData(true) form. The tests show that the
                // template then fills the record's variables with empty text instead of failing.
                return Records.TryGetValue(key, out xml) ? new RecordData(xml) : new RecordData(true);
            }
        }

        /// <summary>
        /// A naming handler as a host registers it: the request's mapping over the host's data.
        /// </summary>
        private class TemplateApp : IAutoTextApplication
        {
            private readonly AutoNamingTemplate _template;
            public readonly Query Query = new Query();

            public TemplateApp(AutoNamingTemplate template)
            {
                _template = template;
            }

            public AutoNameResult Apply(AutoNameRequest request)
            {
                // Returning null declines the request. The factory then falls back to its default
                // naming, as the Estimate case in DefaultNamingAndBadRequestsOrPatterns expects.
                if (request.ApplicationMapping.RecordType == "Estimate")
                    return null;
                // Transform reads the mapping and company name from the query. This handler reuses
                // one Query for every request, so each call overwrites the previous values first.
                Query.Mapping = request.ApplicationMapping;
                Query.CompanyName = request.AutoCompanyName;
                return _template.Transform(Query);
            }
        }

        private static AutoNameRequest Request(string appType, string recordType, string recordId, string company)
        {
            var request = new AutoNameRequest.Builder
            {
                ApplicationMapping = new ApplicationMapping.Builder
                {
                    ApplicationType = appType,
                    ApplicationId = "app-1",
                    RecordType = recordType,
                    RecordId = recordId,
                }.Build(),
            };
            // The company is set only when one is given. A request without a company gets default
            // naming with no Name or WindowTitle at all.
            if (company != null)
                request.AutoCompanyName = company;
            return request.Build();
        }

        private static AutoNamingTemplate LoadTemplate(string xml)
        {
            // StandardLoader reads Templates/<type>.xml beside the assembly when no web request
            // is running.
            string dir = Path.Combine(Path.GetDirectoryName(typeof(StandardLoader).Assembly.Location), "Templates");
            string type = "Test" + Guid.NewGuid().ToString("N");
            string file = Path.Combine(dir, type + ".xml");
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, xml);
            try
            {
                return StandardLoader.Load(type);
            }
            finally
            {
                // Load must have read the file completely before this cleanup runs. The folder is
                // removed only if nothing else is left in it.
                File.Delete(file);
                if (Directory.GetFileSystemEntries(dir).Length == 0)
                    Directory.Delete(dir);
            }
        }

        [Fact]
        public void FactoryNamesARecordFromItsTemplate()
        {
            var app = new TemplateApp(LoadTemplate(Template));
            var factory = new AutoTextFactory();
            // The handler is registered under one spelling and requested in lower case, so the
            // lookup ignores case. Registering the same name again in other letter case throws, as
            // shown in DefaultNamingAndBadRequestsOrPatterns.
            factory.RegisterFactory("QuickBooks", app);

            AutoNameResult result = factory.Apply(Request("quickbooks", "Invoice", "INV-1", "Acme CPA"));

            Assert.Equal("Scan of invoice 1001 for Jane Doe", result.OutVariables.Get("Name"));
            Assert.Equal("Attached to invoice 1001", result.OutVariables.Get("Description"));
            // The defaults pattern "$(CompanyName): $(RecordTypeDisplayName) $(Name)" expands here
            // with the record's own Name variable "1001". It does not use the finished output
            // name.
            Assert.Equal("Acme CPA: Invoice 1001", result.OutVariables.Get("WindowTitle"));
            // Variables read by XPath that are not output names end up in InternalVariables.
            Assert.Equal("C-7", result.InternalVariables.Get("CustomerId"));
            // The customer is referred to twice but fetched once per transform.
            Assert.Equal(new[] { "Invoice:INV-1", "Customer:C-7" }, app.Query.Retrieved);
        }

        [Fact]
        public void PendingRecordsUseThePendingPatternsAndFetchNothing()
        {
            AutoNamingTemplate template = LoadTemplate(Template);
            var query = new Query { IsPending = true, CompanyName = "Acme CPA" };
            query.Mapping = Request("QuickBooks", "Invoice", "INV-1", null).ApplicationMapping;

            // The query is pending, so nothing is fetched. The expected strings end in a space
            // where the record's number would have gone.
            VariableCollection names = template.Transform(query).OutVariables;

            Assert.Equal("Scan of pending invoice ", names.Get("Name"));
            Assert.Equal("Attached to pending invoice ", names.Get("Description"));
            Assert.Equal("Acme CPA: new invoice", names.Get("WindowTitle"));
            Assert.Empty(query.Retrieved);

            // A record that cannot be fetched, and a type the template does not know (never
            // fetched), keep only the standard and constant variables.
            query.IsPending = false;
            query.Mapping = Request("QuickBooks", "Invoice", "INV-404", null).ApplicationMapping;
            // The id is missing, so the fetch is attempted and logged but yields nothing. Both
            // groups expand empty, which leaves two spaces and a trailing space.
            Assert.Equal("Scan of invoice  for ", template.Transform(query).OutVariables.Get("Name"));
            query.Mapping = Request("QuickBooks", "Vendor", "V-1", null).ApplicationMapping;
            // The template has no object for this type, so no fetch happens. That leaves INV-404
            // as the only logged key.
            Assert.Equal("Scan of vendor ", template.Transform(query).OutVariables.Get("Name"));
            Assert.Equal(new[] { "Invoice:INV-404" }, query.Retrieved);
        }

        [Fact]
        public void RecordsThatReferToEachOtherAreEvaluatedOncePerTransform()
        {
            // The customer refers back to its last invoice: naming either record reaches the other and back.
            AutoNamingTemplate template = LoadTemplate(Template.Replace("<xVar name='FullName' select='/q:Customer/q:FullName' />",
                "<xVar name='FullName' select='/q:Customer/q:FullName' /><xVar name='LastId' select='/q:Customer/q:LastInvoice' />"
                + "<ref name='Last' recordType='Invoice' recordId='$(LastId)' var='Name' />"));
            var query = new Query { CompanyName = "Acme CPA" };
            query.Records["Customer:C-7"] = "<Customer xmlns='urn:example:qb'><FullName>Jane Doe</FullName><LastInvoice>INV-1</LastInvoice></Customer>";

            query.Mapping = Request("QuickBooks", "Invoice", "INV-1", null).ApplicationMapping;
            Assert.Equal("Scan of invoice 1001 for Jane Doe", template.Transform(query).OutVariables.Get("Name"));
            query.Mapping = Request("QuickBooks", "Customer", "C-7", null).ApplicationMapping;
            Assert.Equal("1001", template.Transform(query).InternalVariables.Get("Last"));
            // Within one transform each record is fetched once, and the reference back to the
            // starting record is not fetched again. Naming the invoice logs invoice then customer.
            // Naming the customer logs customer then invoice. The cache does not last across
            // transforms.
            Assert.Equal(new[] { "Invoice:INV-1", "Customer:C-7", "Customer:C-7", "Invoice:INV-1" }, query.Retrieved);
        }

        [Fact]
        public void DefaultNamingAndBadRequestsOrPatterns()
        {
            var factory = new AutoTextFactory();
            factory.RegisterFactory("QuickBooks", new TemplateApp(LoadTemplate(Template)));

            // An unknown application, or a handler that declines, falls back to the default.
            AutoNameResult result = factory.Apply(Request("Lacerte", "CLIENT", "42", "Acme CPA"));
            // This application type has no handler. The default uses the description prefix with
            // the company name for both Name and Description.
            Assert.Equal("Attached to Acme CPA", result.OutVariables.Get("Name"));
            Assert.Equal("Attached to Acme CPA", result.OutVariables.Get("Description"));
            // The default window title shows the record type "CLIENT" with only its first letter
            // capitalised.
            Assert.Equal("Client for Acme CPA", result.OutVariables.Get("WindowTitle"));
            Assert.Equal("Estimate for Acme CPA", factory.Apply(Request("QuickBooks", "Estimate", "E-1", "Acme CPA")).OutVariables.Get("WindowTitle"));

            result = factory.Apply(Request("Lacerte", "CLIENT", "42", null));
            // Without a company the default leaves out Name and WindowTitle. Description keeps the
            // prefix followed by empty text.
            Assert.False(result.OutVariables.ContainsKey("Name"));
            Assert.False(result.OutVariables.ContainsKey("WindowTitle"));
            Assert.Equal("Attached to ", result.OutVariables.Get("Description"));

            // A request built without an application mapping is rejected.
            Assert.Throws<ArgumentException>(() => factory.Apply(new AutoNameRequest.Builder { AutoCompanyName = "Acme CPA" }.Build()));
            // The duplicate name is rejected during registration, so the null template is never
            // used.
            Assert.Throws<ArgumentException>(() => factory.RegisterFactory("quickbooks", new TemplateApp(null)));

            // Every '$' must open a non-empty $(...) group.
            foreach (string pattern in new[] { "Cost $5", "$()", "$(Name" })
            {
                // Each pattern loads without error, because the malformed "$" is only reported
                // when Transform expands it: "Cost $5" has no group, "$()" is empty, and "$(Name"
                // is unclosed.
                AutoNamingTemplate bad = LoadTemplate(Template.Replace("$(ScanPrefix) invoice $(Name) for $(Customer)$(Memo)", pattern));
                var query = new Query { CompanyName = "Acme CPA" };
                query.Mapping = Request("QuickBooks", "Invoice", "INV-1", null).ApplicationMapping;
                Assert.Throws<InvalidExprException>(() => bad.Transform(query));
            }
        }
    }
}
