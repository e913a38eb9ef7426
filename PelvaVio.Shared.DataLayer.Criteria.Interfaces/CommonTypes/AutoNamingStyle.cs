/*
 * Flag byte for auto-naming: Both is Title|Description (3), and Name is the same value as Title
 * (1).
 */
using System;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    [Flags]
    public enum AutoNamingStyle : byte
    {
        None = 0x00,
        Title = 0x01,
        Description = 0x02,
        Both = 0x03,
        Name = Title
    }
}
