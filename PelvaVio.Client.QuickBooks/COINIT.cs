/*
 * COM initialization flags; multithreaded is zero, the value when no apartment bit is set.
 */
using System;

namespace PelvaVio.Client.QuickBooks
{
    [Flags]
    internal enum COINIT : uint
    {
        COINIT_MULTITHREADED = 0x0,
        COINIT_APARTMENTTHREADED = 0x2,
        COINIT_DISABLE_OLE1DDE = 0x4,
        COINIT_SPEED_OVER_MEMORY = 0x8
    }
}
