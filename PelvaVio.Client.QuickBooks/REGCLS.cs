/*
 * COM class registration flags; single use is zero, the value with no bits set.
 */
using System;

namespace PelvaVio.Client.QuickBooks
{
    [Flags]
    internal enum REGCLS : uint
    {
        REGCLS_SINGLEUSE = 0,
        REGCLS_MULTIPLEUSE = 1,
        REGCLS_MULTI_SEPARATE = 2,
        REGCLS_SUSPENDED = 4,
        REGCLS_SURROGATE = 8,
    }
}
