/*
 * Bit flags that mark which device properties changed, one power of two per property from 1 up to
 * 1048576, so any combination fits in an int; for example, Name | MacAddress is 1 + 64 = 65.
 */
using System;

namespace TalroDor.Web.Data.Enums
{
    [Flags]
    public enum ArmoryDevicePropertyChangedFlag
    {
        Name = 1,
        ZigbeeAddress = 2,
        ZigbeeChannel = 4,
        InfraredAddress = 8,
        Rs485 = 16,
        DeviceType = 32,
        MacAddress = 64,
        GroupId = 128,
        ApplicationVersion = 256,
        BootloaderVersion = 512,
        ComProcessorVersion = 1024,
        GraphicsVersion = 2048,
        AudioVersion = 4096,
        RfidAddress = 8192,
        Mileage = 16384,
        TippmannWorkOrder = 32768,
        VisibleSerialNumber = 65536,
        WorkOrder = 131072,
        RfidAntennaPower = 262144,
        RfidMode = 524288,
        BarracksLocalId = 1048576,
    }
}
