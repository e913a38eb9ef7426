/*
 * Written to XML as the text "0", "1" or "2" and left out of generated schemas; the default value
 * is Partial, not None.
 */
using System.Xml.Serialization;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    [System.Serializable]
    [XmlType(IncludeInSchema = false)]
    public enum CompanyAccess
    {
        [XmlEnum("0")]
        Partial = 0, 
        
        [XmlEnum("1")]
        Full = 1,

        [XmlEnum("2")]
        None = 2 
    }
}
