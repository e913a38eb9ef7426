/*
 * Maps each supported product type to the fixed string that the signup form sends as its
 * "appsource" query value.
 */
using System;
using Intuit.Applications.PTDesktopSDK.Core;

namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen
{
    public static class BelnoRenProductTypeConversion {
        /// <summary>
        /// This is an extension method, so callers write productType.BelnoRenProductType(). Each
        /// product type has its own case, and none is derived from another.
        /// </summary>
        public static string BelnoRenProductType(this ProductType productType) {
            switch (productType) {
                case ProductType.Lacerte2013: return "lacerte2013.products.example";
                case ProductType.ProSeries2013: return "proseries2013.products.example";
                case ProductType.ProSeriesBasic2013: return "proseriesbasic2013.products.example";
                case ProductType.ProSeries2014: return "proseries2014.products.example";
                case ProductType.Lacerte2014: return "lacerte2014.products.example";
                case ProductType.ProSeries2015: return "proseries2015.products.example";
                case ProductType.Lacerte2015: return "lacerte2015.products.example";
                case ProductType.Lacerte2016: return "lacerte2016.products.example";
                case ProductType.ProSeries2016: return "proseries2016.products.example";
                case ProductType.Lacerte2017: return "lacerte2017.products.example";
                case ProductType.ProSeries2017: return "proseries2017.products.example";
                // Any enum value without a case throws instead of returning a fallback. Adding a
                // product type therefore needs a case here, or assigning it to the signup form's
                // ProductType fails.
                default: throw new ArgumentOutOfRangeException("Invalid product type: " + productType);
            }
        }
    }
}
