/*
 * Bit flags naming which device properties changed, one bit each from 1 << 0 to 1 << 20, so all 21
 * fit in an int and any set of changes can be combined with | and tested with &.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    [Flags]
    public enum ArmoryDevicePropertyChangedFlag
    {
        Name = (1 << 0),
        ZigbeeAddress = (1 << 1),
        ZigbeeChannel = (1 << 2),
        InfraredAddress = (1 << 3),
        Rs485 = (1 << 4),
        DeviceType = (1 << 5),
        MacAddress = (1 << 6),
        GroupId = (1 << 7),
        ApplicationVersion = (1 << 8),
        BootloaderVersion = (1 << 9),
        ComProcessorVersion = (1 << 10),
        GraphicsVersion = (1 << 11),
        AudioVersion = (1 << 12),
        RfidAddress = (1 << 13),
        Mileage = (1 << 14),
        JallelinWorkOrder = (1 << 15),
        VisibleSerialNumber = (1 << 16),
        WorkOrder = (1 << 17),
        RfidAntennaPower = (1 << 18),
        RfidMode = (1 << 19),
        BarracksLocalId = (1 << 20),
    }
}
