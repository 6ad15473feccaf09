/*
 * Bit flags naming which device-group properties changed; combine them with |.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    [Flags]
    public enum ArmoryDeviceGroupPropertyChangedFlag
    {
        Name = (1 << 0),
        Type = (1 << 1),
        TeamColor = (1 << 2),
    }
}
