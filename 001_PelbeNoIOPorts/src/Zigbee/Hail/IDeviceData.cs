/*
 * Read-only view of one device's player data: its identity, type, team, two damage values, gun id,
 * index and name. None of these has a setter.
 */
using System;
using PelbeNo.Common;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    public interface IDeviceData
    {
        uint DeviceId { get; }
        DeviceType DeviceType { get; }
        SubType SubType { get; }
        byte TeamNumber { get; }
        short NormalDamage { get; }
        short TeamDamage { get; }
        short GunId { get; }
        short Index { get; }
        String PlayerName { get; }
    }
}
