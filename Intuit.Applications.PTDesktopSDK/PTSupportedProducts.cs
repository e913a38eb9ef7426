using Intuit.Applications.PTDesktopSDK.Interface;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Intuit.Applications.PTDesktopSDK
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("26051A71-A903-4421-8498-E3406804CE4E")]
    public class PTSupportedProducts : IPTSupportedProducts
    {
        private List<PTProductType> _SupportedProducts = new List<PTProductType>();

        public PTSupportedProducts()
        {

        }

        public int Count
        {
            get { return _SupportedProducts.Count; }
        }

        public PTProductType GetSupportedProduct(int index)
        {
            // The check runs before indexing, so COM callers get ArgumentOutOfRangeException with
            // the bad index in the message.
            if (index < 0 || index >= this.Count)
            {
                throw new ArgumentOutOfRangeException("Invalid index: " + index);
            }
            return _SupportedProducts[index];
        }

        /// <summary>
        /// Retrieve installed product versions SupportedProducts collection.
        /// </summary>
        /// <returns></returns>
        public static PTSupportedProducts GetInstalledProducts(IPTDesktopAPI ptDesktopApi)
        {
            PTSupportedProducts products = new PTSupportedProducts();
            // Enum.GetValues returns values in ascending numeric order, so the collection keeps
            // that order. Undefined is never added, so an empty collection means no installed product.
            foreach (PTProductType productType in Enum.GetValues(typeof(PTProductType)))
            {
                if ((productType != PTProductType.Undefined) &&
                    ptDesktopApi.IsProgramInstalled(productType))
                {
                    products._SupportedProducts.Add(productType);
                }
            }
            return products;
        }

        /// <summary>
        /// Lists every enum value except Undefined, whether installed or not, in ascending numeric
        /// order.
        /// </summary>
        public static PTSupportedProducts GetSupportedProducts()
        {
            PTSupportedProducts products = new PTSupportedProducts();
            foreach (PTProductType productType in Enum.GetValues(typeof(PTProductType)))
            {
                if (productType != PTProductType.Undefined) 
                {
                    products._SupportedProducts.Add(productType);
                }
            }
            return products;
        }
    }
}
