/*
 * Describes one picked-up file and turns it into BelnoRen proto metadata: properties, tags and an
 * association path. The caller fills the public fields, and AddProperty queues extra pairs that
 * appear in Properties only when AppSource is set. Tags and ComputeReturnType each build a new
 * IntuitTaxReturnDecoder from PDFFile and ReturnType on every call. AssociationPath goes from the
 * firm to either the client or the firm's internal documents, then to the engagement.
 */
using System.Collections.Generic;
using BelnoRen;
using BelnoRen.Proto;

namespace PelvaVio.Shared.Lib.ClientAdapter
{
    public class FilePickupInfo
    {
        private List<KeyValuePair<string, string>> _properties;
        public string PDFFile;
        public string MetaFile;
        public Firm Firm;
        public BelnoRen.Proto.Client Client;
        public Engagement Engagement;
        public string AppSource;
        public string ReturnType;
        public string UploadFileName;
        public string UploadDescription;
        public string TaxType;

        public FilePickupInfo()
        {
            _properties = new List<KeyValuePair<string, string>>();
        }

        public void AddProperty(string name, string value)
        {
            // A pair with a null or empty name or value is dropped without notice, while a
            // repeated name is kept because the list is not keyed.
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value)) return;
            _properties.Add(new KeyValuePair<string, string>(name, value));
        }

        public IEnumerable<Property> Properties
        {
            get
            {
                var props = new List<Property>();
                // Without an AppSource the result is empty, and any pairs queued through
                // AddProperty are left out as well.
                if (!string.IsNullOrEmpty(AppSource))
                {
                    props.Add(new Property.Builder
                    {
                        Key = "appsource.properties.core.belnoren.com",
                        Value = AppSource
                    }.Build());
                    props.Add(new Property.Builder
                    {
                        Key = "autotagged.properties.core.belnoren.com",
                        Value = "true"
                    }.Build());
                    foreach (var p in _properties)
                    {
                        props.Add(new Property.Builder
                        {
                            Key = p.Key + "." + AppSource,
                            Value = p.Value
                        }.Build());
                    }
                }
                return props;
            }
        }


        /// <summary>
        /// Gives the decoder's return type, or null when the decoder yields a null or empty one.
        /// </summary>
        public string ComputeReturnType()
        {
            IntuitTaxReturnDecoder decoder = new IntuitTaxReturnDecoder(PDFFile, ReturnType);
            if(!string.IsNullOrEmpty(decoder.ReturnType)) {
                return decoder.ReturnType;
            }
            return null;
        }

        public  IEnumerable<Tag> Tags
        {
            get
            {
                IntuitTaxReturnDecoder decoder = new IntuitTaxReturnDecoder(PDFFile, ReturnType);
                var tags = new List<Tag>();
                if (!string.IsNullOrEmpty(decoder.ReturnType))
                {
                    tags.Add(new Tag.Builder
                    {
                        Value = TagNames.BelnoRen.Accounting.TaxReturn.GetTag(decoder.ReturnType),
                    }.Build());
                }
                // This check does not depend on the return-type check, so one file can carry both
                // a return-type tag and the acceptance-letter tag.
                if (decoder.IsEFileAcceptanceLetter)
                {
                    tags.Add(new Tag.Builder
                    {
                        Value = "acceptanceletter.efile.tags.accounting.belnoren.com",
                    }.Build());
                }
                // Falling back to a single misc tag means the list always holds at least one tag.
                if (tags.Count == 0)
                {
                    tags.Add(new Tag.Builder
                    {
                        Value = "misc.tags.core.belnoren.com",
                    }.Build());
                }
                return tags;    
            }
           
        }


        /// <summary>
        /// Because the getter uses yield, the fields are read when the sequence is enumerated, and
        /// each enumeration reads them again.
        /// </summary>
        public IEnumerable<Association> AssociationPath
        {
            get
            {
                // The firm step is optional, so with no Firm the path starts at the client or
                // internal-documents step.
                if (Firm != null)
                {
                    yield return new Association.Builder
                    {
                        Definition = "BelnoRen.Accounting.Firm",
                    }.AddRangeAliases(Firm.AliasesList).Build();
                }
                // With no client, the file goes under the firm's internal documents through a
                // fixed relationship identity instead of client aliases.
                if (Client == null)
                {
                    yield return new Association.Builder
                    {
                        Definition = "BelnoRen.Accounting.FirmToInternalDocuments",
                    }.AddAliases(new Identity.Builder
                    {
                        Domain = "core.belnoren.com",
                        Type = "relationship",
                        Value = "BelnoRen.Accounting.FirmToInternalDocuments",
                    }).Build();
                }
                else
                {
                    yield return new Association.Builder
                    {
                        Definition = "BelnoRen.Accounting.FirmClient",
                    }.AddRangeAliases(Client.AliasesList).Build();
                    // Engagement is linked only beneath a client, so it is ignored whenever Client
                    // is null.
                    if (Engagement != null)
                    {
                        yield return new Association.Builder
                        {
                            Definition = "BelnoRen.Accounting.ClientTaxEngagement",
                        }.AddRangeAliases(Engagement.AliasesList).Build();
                    }
                }
            }
        }
    }

}
