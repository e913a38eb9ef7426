/*
 * Converts between the ReturnType enum and HomeBase return type codes, and tests a code against an
 * enum value. Client.GetClients uses the match test to filter rows and the parse to set each
 * client's ReturnType. An unknown value throws ArgumentOutOfRangeException, which GetClients logs
 * before it skips the row.
 */
using System;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.CodeBase;
using Intuit.Applications.ProSeries.HomeBaseDataAccess.Interface;

namespace Intuit.Applications.ProSeries.HomeBaseDataAccess
{
    public static class ReturnTypeExtension
    {
        /// <summary>
        /// Returns the "HomeBase" return type
        /// </summary>
        /// <param name="returnType">ReturnType enumeration</param>
        /// <returns>Homebase representation of the return type</returns>
        public static string GetReturnType(this ReturnType returnType)
        {
            // Each listed value maps to one code, and GetHomeBaseReturnType maps that code back to
            // the same value.
            switch (returnType)
            {
                case ReturnType.Individual: return "1040";
                case ReturnType.Partnership: return "1065";
                case ReturnType.Corporate: return "1120";
                case ReturnType.SCorporate: return "1120S";
                case ReturnType.Fiduciary: return "1041";
                case ReturnType.Exempt: return "990";
                case ReturnType.Estate: return "706";
                case ReturnType.Gift: return "709";
                case ReturnType.NonResident: return "1040NR";
                case ReturnType.Organizer: return "ORG";
                // Any value with no code, ReturnType.All included, throws here; GetClients tests
                // for All first, so the match test never receives it.
                default: throw new ArgumentOutOfRangeException("Invalid Return Type: " + returnType);
            }
        }

        /// <summary>
        /// Returns whether a given HomeBase return type matches with the one passed in
        /// </summary>
        public static bool IsMatchedReturnType(this ReturnType returnType, string homeBaseReturnType)
        {
            switch (returnType)
            {
                // Uses a prefix match, so "990EZ" and "990ez" both count as Exempt.
                case ReturnType.Exempt:
                    { // handles the 990EZ as well
                        if (homeBaseReturnType.StartsWith(returnType.GetReturnType(), StringComparison.InvariantCultureIgnoreCase))
                            return true;
                        break;
                    }
                default:
                    {
                        // Exact but case-insensitive: "1120s" matches SCorporate, while "1040NR"
                        // does not match Individual.
                        if (homeBaseReturnType.Equals(returnType.GetReturnType(), StringComparison.InvariantCultureIgnoreCase))
                            return true;
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// Returns an enumerated version of the given return type
        /// </summary>
        /// <param name="returnType">HomeBase string representation of the return type</param>
        public static ReturnType GetHomeBaseReturnType(this string returnType)
        {
            // Checked before the switch so that any 990 variant parses to Exempt. "990EZ" becomes
            // Exempt, and GetReturnType then gives "990", so that code does not round-trip. Unlike
            // the match test, this check and the switch are case-sensitive, so "1120s" throws.
            if (returnType.StartsWith("990"))
                return ReturnType.Exempt;

            switch (returnType)
            {
                case "1040": return ReturnType.Individual;
                case "1065": return ReturnType.Partnership;
                case "1120": return ReturnType.Corporate;
                case "1120S": return ReturnType.SCorporate;
                case "1041": return ReturnType.Fiduciary;
                case "706": return ReturnType.Estate;
                case "709": return ReturnType.Gift;
                case "1040NR": return ReturnType.NonResident;
                case "ORG": return ReturnType.Organizer;
                default:
                    throw new ArgumentOutOfRangeException("Invalid Return Type: " + returnType);
            }
        }
    }
}
