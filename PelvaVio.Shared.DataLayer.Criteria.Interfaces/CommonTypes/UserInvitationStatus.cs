/*
 * Invitation states stored in one byte, numbered 0 through 3 from Pending.
 */
using System;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    [Serializable]
    [Flags]
    public enum UserInvitationStatus : byte
    {
        Pending,
        Accepted,
        Rejected,
        Expired,
    }
}
