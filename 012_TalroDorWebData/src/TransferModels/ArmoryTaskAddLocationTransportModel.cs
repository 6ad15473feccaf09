/*
 * Describes a request to add a device to an equipment group. It carries the device's firmware
 * component versions, device type, the addresses on each bus and the occurrence time. Optional
 * mileage and RFID antenna power come with the RFID mode. The class also implements
 * IEquipmentQueryAdapter. The constructor copies every argument into a property, except
 * BarracksId, which must be assigned separately.
 */
using TalroDor.Web.Data.Interfaces;
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskAddLocationTransportModel : IEquipmentQueryAdapter
    {
        public ArmoryTaskAddLocationTransportModel() { }

        /// <summary>
        /// Parameter names do not always match property names. occuredDateTime sets
        /// OccurredDateTime, and antennaPower sets RfidAntennaPower. Mileage and antenna power may
        /// be null to mean no value was supplied.
        /// </summary>
        public ArmoryTaskAddLocationTransportModel(Guid equipmentGroupId, string name, string applicationVersion, string bootloaderVersion, string graphicsVersion, string audioVersion, string communicationProcessorVersion, DeviceType deviceType, string infraredAddress, string zigbeeAddress, string zigbeeChannel, string rfidAddress, string macAddress, string rs485Address, DateTime occuredDateTime, long? mileage, double? antennaPower, RfidMode rfidMode)
        {
            Name = name;
            EquipmentGroupId = equipmentGroupId;
            ApplicationVersion = applicationVersion;
            BootloaderVersion = bootloaderVersion;
            GraphicsVersion = graphicsVersion;
            AudioVersion = audioVersion;
            CommunicationProcessorVersion = communicationProcessorVersion;
            DeviceType = deviceType;
            InfraredAddress = infraredAddress;
            ZigbeeAddress = zigbeeAddress;
            ZigbeeChannel = zigbeeChannel;
            RfidAddress = rfidAddress;
            MacAddress = macAddress;
            Rs485Address = rs485Address;
            OccurredDateTime = occuredDateTime;
            Mileage = mileage;
            RfidAntennaPower = antennaPower;
            RfidMode = rfidMode;
        }

        public string ApplicationVersion { get; set; }
        public string AudioVersion { get; set; }
        /// <summary>
        /// No constructor sets this. It stays Guid.Empty until assigned through the setter.
        /// </summary>
        public Guid BarracksId { get; set; }
        public string BootloaderVersion { get; set; }
        public string CommunicationProcessorVersion { get; set; }
        public DeviceType DeviceType { get; set; }
        public Guid EquipmentGroupId { get; set; }
        public string GraphicsVersion { get; set; }
        public string InfraredAddress { get; set; }
        public string MacAddress { get; set; }
        public string Name { get; set; }
        public DateTime OccurredDateTime { get; set; }
        public string RfidAddress { get; set; }
        public string Rs485Address { get; set; }
        public string ZigbeeAddress { get; set; }
        public string ZigbeeChannel { get; set; }
        public long? Mileage { get; set; }
        public double? RfidAntennaPower { get; set; }
        public RfidMode RfidMode { get; set; }
    }
}
