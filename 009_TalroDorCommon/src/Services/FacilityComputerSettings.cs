/*
 * Holds one facility computer's identity, attached printer and EMV reader, payment gateway and
 * currency, plus hardware description strings, as stored inside CombatLicense.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using System;

namespace TalroDor.Common.Services
{
    public class FacilityComputerSettings
    {
        /// <summary>
        /// Used by XmlSerializer when a CombatLicense is loaded; leaves Guids empty, strings null
        /// and enums at zero.
        /// </summary>
        public FacilityComputerSettings()
        {}

        /// <summary>
        /// Copies eight fields from the IFacilityComputer. WindowsVersion, Processor, InstalledRAM,
        /// GraphicsCards and Storage are set by neither constructor and stay null until assigned.
        /// </summary>
        public FacilityComputerSettings(IFacilityComputer facilityComputer) : this()
        {
            Id = facilityComputer.Id;
            FacilityId = facilityComputer.FacilityId;
            Name = facilityComputer.Name;
            MacAddress = facilityComputer.MacAddress;
            ConnectedPrinterName = facilityComputer.ConnectedPrinterName;
            ConnectedEmvReaderAddress = facilityComputer.ConnectedEmvReaderAddress;
            GatewayPaymentSource = facilityComputer.GatewayPaymentSource;
            CurrencyType = facilityComputer.CurrencyType;
        }

        public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public string Name { get; set; }
        public string MacAddress { get; set; }
        public string ConnectedPrinterName { get; set; }
        public GatewayPaymentSource GatewayPaymentSource { get; set; }
        public CurrencyType CurrencyType { get; set; }
        public string ConnectedEmvReaderAddress { get; set; }

        public string WindowsVersion { get; set; }

        public string Processor { get; set; }

        public string InstalledRAM { get; set; }

        public string GraphicsCards { get; set; }

        public string Storage { get; set; }
    }
}
