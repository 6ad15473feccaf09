/*
 * Bit flags for changed group properties; for example, Name | TeamColor is 5.
 */
using System;

namespace TalroDor.Web.Data.Enums
{
    [Flags]
    public enum ArmoryDeviceGroupPropertyChangedFlag
    {
        Name = 1,
        Type = 2,
        TeamColor = 4,
    }
}
