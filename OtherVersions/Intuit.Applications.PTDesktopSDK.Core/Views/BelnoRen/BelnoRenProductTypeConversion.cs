/*
 * Extension method that turns each named 2013 product into a fixed string, which the signup form
 * sends as its appsource query value.
 */
using System;

namespace Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen
{
    public static class BelnoRenProductTypeConversion
    {
        public static string BelnoRenProductType(this ProductType productType)
        {
            switch (productType)
            {
                case ProductType.Lacerte2013:
                    return "lacerte2013.ptg.intuit.com";
                case ProductType.ProSeries2013:
                    return "proseries2013.ptg.intuit.com";
                case ProductType.ProSeriesBasic2013:
                    return "proseriesbasic2013.ptg.intuit.com";
                // Undefined, and any integer cast to ProductType beyond the three named members,
                // lands here and throws.
                default:
                    throw new ArgumentOutOfRangeException("Invalid product type: " + productType);
            }
        }
    }
}
