/*
 * Declares a COM interface, reached through IUnknown, by which a drop source and target agree on
 * an asynchronous transfer, with StartOperation and EndOperation around the work.
 */
using System.Runtime.InteropServices;

namespace System.Runtime.InteropServices.ComTypes
{
    [ComImport,
     InterfaceType( ComInterfaceType.InterfaceIsIUnknown ),
     Guid( "3D8B0590-F691-11d2-8EA9-006097DF5BD4" )]
    internal interface IAsyncOperation
    {
        /// <summary>
        /// The int arguments carry COM BOOL values: zero is false, nonzero is true.
        /// </summary>
        void SetAsyncMode( [In] int fDoOpAsync );
        void GetAsyncMode( out int pfIsOpAsync );
        void StartOperation( [In] IBindCtx pbcReserved );
        void InOperation( out int pfInAsyncOp );
        void EndOperation( [In] int hResult, [In] IBindCtx pbcReserved, [In] uint dwEffects );
    }
}
