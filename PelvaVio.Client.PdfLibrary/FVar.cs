/*
 * Keeps a pinned variant record whose fixed address is passed to native calls as an IntPtr, so
 * native code can write into it, and then reads back the record's pointer-sized value slot as an
 * int.
 */
using System;
using System.Runtime.InteropServices;

namespace PelvaVio.Client.PdfLibrary
{
    /// <summary>
    /// Wrapper struct FSCRT_VAR for exchange variant values
    /// </summary>
    internal class FVar : IDisposable
    {
        /// <summary>
        /// Stays pinned from construction until Dispose, so the address returned by Value does not
        /// move while native code writes through it.
        /// </summary>
        private GCHandle _hmem;

        /// <summary>Initializes a new instance of the <see cref="FVar"/> class.</summary>
        public FVar()
        {
            _hmem = GCHandle.Alloc(new FSCRT_VAR(), GCHandleType.Pinned);
        }

        ~FVar()
        {
            try
            {
                // Dispose suppresses finalization itself, and exceptions are swallowed here
                // because one thrown on the finalizer thread would end the process.
                Dispose();
            }
            catch
            { //ignore dispose exception
            }
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            // The IsAllocated check makes repeated Dispose calls no-ops.
            if (_hmem.IsAllocated)
                _hmem.Free();
        }

        /// <summary>Gets the memory block handle.</summary>
        internal IntPtr Value
        {
            get
            {
                if (!_hmem.IsAllocated)
                    throw new ObjectDisposedException(GetType().Name);
                return _hmem.AddrOfPinnedObject();
            }
        }

        public int AsInt
        {
            // Unboxes a copy of the pinned record, so it shows whatever native code last wrote
            // into it.
            get { return ((FSCRT_VAR)_hmem.Target).ToInt32(); }
        }

        public static implicit operator IntPtr(FVar value)
        {
            return value.Value;
        }

        internal struct FSCRT_VAR
        {
            private int Type;
            private int Reserved;
            private IntPtr Value;

            public int ToInt32()
            {
                // On 64-bit the slot is read as a long and cast to int, which keeps the low 32
                // bits; for example 0x100000005 yields 5.
                return IntPtr.Size == 4 ? ((IntPtr)Value).ToInt32() : (int)((IntPtr)Value).ToInt64();
            }
        }
    }
}
