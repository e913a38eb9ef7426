/*
 * Declares a COM interop interface whose indexer, keyed by a product-type string, returns the list
 * of products registered for that type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ProdInformation {
	[TypeIdentifier()]
	[Guid("DF202CA6-A6DD-425D-81CA-64FA1E6E003E")]
	[ComImport()]
	public interface IProductInformation {
		[IndexerName("ProductByType")]
		ProductList this[[MarshalAs(UnmanagedType.BStr)][In] string ProdType] {
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(3)]
			get;
		}
	}
}
