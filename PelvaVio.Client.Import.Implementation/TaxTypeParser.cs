/*
 * Turns tax-type text into TaxType values through a case-insensitive lookup table, where several
 * spellings, such as "Benefit Plan" and "Benefit", map to one value.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.Import.Interfaces;

namespace PelvaVio.Client.Import.Implementation
{
    static class TaxTypeParser
    {
        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so "s-corporation" yields SCorporate; adding a key
        /// equal to an existing one ignoring case would make the static initializer throw.
        /// </summary>
        private static Dictionary<string, TaxType> TaxTypeMapping = new Dictionary<string, TaxType>(StringComparer.OrdinalIgnoreCase)
        {
            { "Benefit", TaxType.Benefit },
            { "Benefit Plan", TaxType.Benefit },
            { "Corporate", TaxType.Corporate },
            { "Estate", TaxType.Estate },
            { "Exempt", TaxType.Exempt },
            { "Exempt Org.", TaxType.Exempt },
            { "Fiduciary", TaxType.Fiduciary },
            { "Gift", TaxType.Gift },
            { "Individual", TaxType.Individual },
            { "NonResident", TaxType.NonResident },
            { "Organizer", TaxType.Organizer },
            { "Partnership", TaxType.Partnership },
            { "SCorporate", TaxType.SCorporate },
            { "S-Corporation", TaxType.SCorporate },
        };

        public static bool TryParseTaxType(string value, out TaxType taxType)
        {
            // A miss returns false with taxType set to its default; a null value throws
            // ArgumentNullException.
            return TaxTypeMapping.TryGetValue(value, out taxType);
        }
    }
}
