/*
 * Declares the product-information COM interface as an embedded interop type; its indexer, named
 * ProductByType, returns a product list for a type code.
 */
namespace ProdInformation
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("DF202CA6-A6DD-425D-81CA-64FA1E6E003E")]
    public interface IProductInformation
    {
        [IndexerName("ProductByType")]
        ProductList this[[MarshalAs(UnmanagedType.BStr), In] string ProdType] { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
