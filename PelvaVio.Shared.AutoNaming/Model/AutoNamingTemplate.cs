/*
 * Evaluates a loaded template against one record, and the records it references, to produce its
 * Name, Description and WindowTitle. Transform creates a context for each call, and the context
 * caches fetched record XML and computed variables by record id. Each record first gets standard
 * and template variables. The object for its record type then adds values read by XPath from its
 * XML and values copied from referenced records. The output texts are $(name) expressions chosen
 * from built-in, template-wide or per-object settings and expanded against those variables.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;

using BelnoRen;
using BelnoRen.Shared;
using PelvaVio.Shared.AutoNaming.Model;
using BelnoRen.Proto;

namespace PelvaVio.Shared.AutoNaming.Model
{
    public class AutoNamingTemplate
    {
        private List<AutoNamingTemplatePersist.Namespace> _namespaces = new List<AutoNamingTemplatePersist.Namespace>();
        private List<AutoNamingTemplatePersist.Variable> _variables = new List<AutoNamingTemplatePersist.Variable>();
        /// <summary>
        /// Objects keyed by record type, ignoring case; only record types listed here have their
        /// data fetched.
        /// </summary>
        private Dictionary<string, AutoNamingTemplate.Object> _objects = new Dictionary<string, Object>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Template-wide texts; null when the XML has no defaults element.
        /// </summary>
        private AutoNamingTemplatePersist.Default _default;

        public AutoNamingTemplate(AutoNamingTemplatePersist persist)
        {
            this._default = persist.Defaults;
            // The persisted arrays are fresh copies and never null, so AddRange needs no null
            // check.
            this._namespaces.AddRange(persist.Namespaces);
            this._variables.AddRange(persist.Variables);

            foreach (AutoNamingTemplatePersist.Object o in persist.Objects)
            {
                // Dictionary.Add throws if two objects share a type, in any letter case.
                this._objects.Add(o.Type, new Object(o));
            }
        }

        public AutoNameResult Transform(IAutoTextQuery query)
        {
            // A new context per call, so documents and variables are cached only for this one
            // evaluation.
            AutoTextContext context = new AutoTextContext(this, query);
            return context.GetResult();
        }

        /// <summary>
        /// Expands each $(name) in expr with that variable's value, matched ignoring case; an
        /// unknown name expands to nothing. Example: with Name = "42" and RecordTypeDisplayName =
        /// "Order", "$(RecordTypeDisplayName) $(Name)" becomes "Order 42". Every "$" must start a
        /// reference: a "$" not followed by "(", a "$(" at the end, "$()" or a missing ")" fails
        /// the InvalidExprException assertions.
        /// </summary>
        internal static string TransformExpr(string expr, VariableCollection variablesIn)
        {
            StringBuilder builder = new StringBuilder();
            int idx = 0;
            int previousStartIdx = 0;

            // Each pass leaves idx on the closing ")", so the next search resumes after the
            // reference just handled.
            while ((idx = expr.IndexOf("$", idx)) != -1)
            {
                InvalidExprException.Assert(idx + 1 < expr.Length, expr);
                InvalidExprException.Assert(expr[idx + 1] == '(', expr);
                InvalidExprException.Assert(idx + 2 < expr.Length, expr);
                InvalidExprException.Assert(expr[idx + 2] != ')', expr);

                // Copies the literal text between the previous reference and this "$".
                builder.Append(expr.Substring(previousStartIdx, idx - previousStartIdx));

                int nameStart = idx + 2;
                // Searches from the "$" itself; the earlier asserts guarantee the name has at
                // least one character before ")".
                idx = expr.IndexOf(')', idx);
                InvalidExprException.Assert(idx != -1, expr);
                string varName = expr.Substring(nameStart, idx - nameStart);
                Variable varValue = null;
                variablesIn.TryGetValue(varName, out varValue);
                if (varValue == null) varValue = new Variable(varName, String.Empty);
                builder.Append(varValue.Value);
                previousStartIdx = idx + 1;
            }

            // Appends the text after the last reference, or the whole of expr when it has none.
            builder.Append(expr.Substring(previousStartIdx));

            return builder.ToString();
        }

        /// <summary>
        /// Rules for one record type: XPath variables read from the record's XML, and references
        /// that copy a variable from another record.
        /// </summary>
        internal class Object
        {
            /// <summary>
            /// Per-object texts that override the template-wide ones in GetExternalData; null when
            /// the object has no autos element.
            /// </summary>
            public AutoNamingTemplatePersist.Default Autos;

            private List<AutoNamingTemplate.Object.XVar> _xvars = new List<XVar>();
            private List<AutoNamingTemplate.Object.Ref> _refs = new List<Ref>();

            /// <summary>
            /// Used for record types without a template entry: it has no rules, so Apply adds
            /// nothing, and Autos is null.
            /// </summary>
            public Object() { }

            public Object(AutoNamingTemplatePersist.Object def)
            {
                foreach (AutoNamingTemplatePersist.XVar xvar in def.XPathVariables)
                {
                    this._xvars.Add(new XVar(xvar));
                }

                foreach (AutoNamingTemplatePersist.Ref xref in def.References)
                {
                    this._refs.Add(new Ref(xref));
                }

                this.Autos = def.Autos;
            }

            /// <summary>
            /// XPath variables run before references, so a reference's record type and id
            /// expressions can use them; a reference can also use the result of an earlier
            /// reference.
            /// </summary>
            internal void Apply(AutoTextContext context, XmlDocument document, VariableCollection collection)
            {
                foreach (AutoNamingTemplate.Object.XVar xvar in this._xvars)
                {
                    xvar.GetData(context, document, collection);
                }

                foreach (AutoNamingTemplate.Object.Ref xref in this._refs)
                {
                    xref.GetData(context, collection);
                }
            }

            internal class XVar
            {
                private AutoNamingTemplatePersist.XVar _xvar;

                public XVar(AutoNamingTemplatePersist.XVar xvar)
                {
                    this._xvar = xvar;
                }

                public void GetData(AutoTextContext context, XmlDocument document, VariableCollection collectionIn)
                {
                    // Only the first matching node is used; the namespace manager supplies the
                    // template's prefixes.
                    XmlNode node = document.SelectSingleNode(_xvar.Select, context.NamespaceManager);
                    string text = null;

                    if (node != null)
                    {
                        text = node.InnerText;
                    }

                    // When nothing matches, the variable is still set, with a null value, which
                    // VariableCollection.Get reads as the empty string.
                    collectionIn.Set(this._xvar.Name, text);
                }
            }

            internal class Ref
            {
                private AutoNamingTemplatePersist.Ref _ref;

                public Ref(AutoNamingTemplatePersist.Ref reference)
                {
                    _ref = reference;
                }

                public void GetData(AutoTextContext context, VariableCollection collectionIn)
                {
                    // Both expressions are expanded against the variables gathered so far, so for
                    // example a recordId of "$(CustomerId)" uses the id read by an earlier XPath
                    // variable.
                    string recordType = AutoNamingTemplate.TransformExpr(this._ref.RecordType, collectionIn);
                    string recordId = AutoNamingTemplate.TransformExpr(this._ref.RecordId, collectionIn);

                    // If either expression expands to empty, the reference leaves its variable
                    // unset.
                    if (!String.IsNullOrEmpty(recordType) && !String.IsNullOrEmpty(recordId))
                    {
                        // Computes the referenced record's internal variables, or reuses them from
                        // the context cache; they may follow further references.
                        VariableCollection variables = context.GetInternalData(new RecordTypeId { RecordType = recordType, RecordId = recordId });
                        // The value is taken from the referenced record's internal variables; a
                        // missing one gives the empty string.
                        string value = variables.Get(this._ref.Variable);
                        collectionIn.Set(this._ref.Name, value);
                    }
                }
            }
        }

        internal class AutoTextContext
        {
            private const string EmptyXml = "<empty/>";

            /// <summary>
            /// Built-in fallback expressions, used where neither the template defaults nor the
            /// record's object supply a text.
            /// </summary>
            private const string Name = "$(ScanPrefix) $(RecordTypeDisplayNameLower) $(Name)";
            private const string Description = "$(DescriptionPrefix) $(RecordTypeDisplayNameLower) $(Name)";
            private const string WindowTitle = "$(RecordTypeDisplayName) $(Name)";
            private const string PendingName = "$(ScanPrefix) pending $(RecordTypeDisplayNameLower) $(Name)";
            private const string PendingDescription = "$(DescriptionPrefix) pending $(RecordTypeDisplayNameLower) $(Name)";
            private const string PendingWindowTitle = "$(RecordTypeDisplayName) pending $(Name)";

            /// <summary>
            /// Built on first use from the default document's name table, then reused for XPath
            /// queries on every record's document.
            /// </summary>
            private XmlNamespaceManager _namespaceManager;

            /// <summary>
            /// Caches for each evaluation, keyed by record id: the raw record data, and the
            /// internal variables computed from it.
            /// </summary>
            private readonly Dictionary<RecordTypeId, RecordData> _documents = new Dictionary<RecordTypeId, RecordData>();
            private readonly Dictionary<RecordTypeId, VariableCollection> _internal = new Dictionary<RecordTypeId, VariableCollection>();

            internal AutoTextContext(AutoNamingTemplate template, IAutoTextQuery query)
            {
                this.Template = template;
                this.Query = query;
            }

            internal XmlNamespaceManager NamespaceManager
            {
                get
                {
                    // First use fetches the request's own record through GetDocument, which caches
                    // it.
                    if (_namespaceManager == null)
                    {
                        RecordData data = this.DefaultDocument;
                        _namespaceManager = new XmlNamespaceManager(data.Document.NameTable);
                        foreach (AutoNamingTemplatePersist.Namespace ns in this.Template._namespaces)
                        {
                            this._namespaceManager.AddNamespace(ns.Prefix, ns.Uri);
                        }
                    }

                    return _namespaceManager;
                }
            }

            internal RecordData DefaultDocument
            {
                get
                {
                    RecordTypeId id = new RecordTypeId();
                    id.RecordType = this.Query.Mapping.RecordType;
                    id.RecordId = this.Query.Mapping.RecordId;
                    return this.GetDocument(id);
                }
            }

            internal AutoNamingTemplate.Object GetObject(RecordTypeId id)
            {
                AutoNamingTemplate.Object o = null;

                // Record types without a template object get a fresh empty object that contributes
                // no variables or texts.
                if (!this.Template._objects.TryGetValue(id.RecordType, out o))
                {
                    o = new Object();
                }

                return o;
            }

            internal RecordData GetDocument(RecordTypeId id)
            {
                RecordData r = null;

                if (!this._documents.TryGetValue(id, out r))
                {
                    // Data is fetched only for record types the template describes, and only when
                    // the query is not pending; otherwise an empty record whose document is a
                    // single empty element is used.
                    if (this.Template._objects.ContainsKey(id.RecordType) && !this.Query.IsPending)
                    {
                        r = this.Query.RetrieveData(id);
                    }
                    else
                    {
                        r = new RecordData();
                    }

                    // The empty record is cached too, so each id is looked up at most once per
                    // evaluation.
                    this._documents.Add(id, r);
                }

                return r;

            }

            internal AutoNamingTemplate Template { get; private set; }
            internal IAutoTextQuery Query { get; private set; }

            internal VariableCollection GetInternalData(RecordTypeId id)
            {
                VariableCollection collectionIn = null;

                if (!this._internal.TryGetValue(id, out collectionIn))
                {
                    collectionIn = new VariableCollection();
                    // Added before evaluation, so a reference chain leading back to this same
                    // record finds the values set so far instead of evaluating it again.
                    this._internal.Add(id, collectionIn);

                    // Standard variables are set first and template variables second, and Set
                    // replaces by name, so a template variable can overwrite a standard one;
                    // object variables come last and can overwrite both.
                    collectionIn.Set("CompanyName", this.Query.CompanyName);
                    collectionIn.Set("RecordTypeDisplayName", this.Query.GetRecordTypeDisplay(id.RecordType));
                    collectionIn.Set("RecordTypeDisplayNameLower", this.Query.GetRecordTypeDisplay(id.RecordType).ToLower());

                    foreach (AutoNamingTemplatePersist.Variable var in this.Template._variables)
                    {
                        collectionIn.Set(var.Name, var.Value);
                    }

                    AutoNamingTemplate.Object o = this.GetObject(id);
                    RecordData data = this.GetDocument(id);

                    // For a pending query, or data already flagged as an error, only the standard
                    // and template variables are returned.
                    if (!this.Query.IsPending && !data.Error)
                    {
                        o.Apply(this, data.Document, collectionIn);
                    }
                }

                return collectionIn;
            }

            internal VariableCollection GetExternalData(RecordTypeId id)
            {
                // The output expressions are expanded against the same record's internal
                // variables.
                VariableCollection collectionIn = this.GetInternalData(id);
                VariableCollection collectionOut = new VariableCollection();
                AutoNamingTemplate.Object o = this.GetObject(id);

                bool pending = this.Query.IsPending;

                // Text precedence, lowest to highest: the built-in constant, then the template
                // default, then the record object's autos, each level applying only where its
                // attribute is present. The pending flag selects a separate set of attributes at
                // every level.
                string defName = pending ? PendingName : Name;
                string defDesc = pending ? PendingDescription : Description;
                string defWindowTitle = pending ? PendingWindowTitle : WindowTitle;

                if (pending)
                {
                    if (this.Template._default != null)
                    {
                        defName = this.Template._default.PendingName ?? defName;
                        defDesc = this.Template._default.PendingDescription ?? defDesc;
                        defWindowTitle = this.Template._default.PendingWindowsTitle ?? defWindowTitle;
                    }

                    if (o.Autos != null)
                    {
                        defName = o.Autos.PendingName ?? defName;
                        defDesc = o.Autos.PendingDescription ?? defDesc;
                        defWindowTitle = o.Autos.PendingWindowsTitle ?? defWindowTitle;
                    }
                }
                else
                {
                    if (this.Template._default != null)
                    {
                        defName = this.Template._default.Name ?? defName;
                        defDesc = this.Template._default.Description ?? defDesc;
                        defWindowTitle = this.Template._default.WindowsTitle ?? defWindowTitle;
                    }

                    if (o.Autos != null)
                    {
                        defName = o.Autos.Name ?? defName;
                        defDesc = o.Autos.Description ?? defDesc;
                        defWindowTitle = o.Autos.WindowsTitle ?? defWindowTitle;
                    }
                }

                // Example: with ScanPrefix unset, a display name of "Order" and Name "42", the
                // built-in Name expression gives " order 42", leading space included.
                collectionOut.Set("Name", AutoNamingTemplate.TransformExpr(defName, collectionIn));
                collectionOut.Set("Description", AutoNamingTemplate.TransformExpr(defDesc, collectionIn));
                collectionOut.Set("WindowTitle", AutoNamingTemplate.TransformExpr(defWindowTitle, collectionIn));

                return collectionOut;
            }

            internal AutoNameResult GetResult()
            {
                RecordTypeId id = new RecordTypeId();
                id.RecordType = this.Query.Mapping.RecordType;
                id.RecordId = this.Query.Mapping.RecordId;

                // GetExternalData has already computed and cached the internal variables, so the
                // second argument is that same collection.
                return new AutoNameResult(this.GetExternalData(id), this.GetInternalData(id));
            }
        }
    }
}
