/*
 * Stores a computer registered at a facility, with its hardware and OS details, printer and EMV
 * reader, Zigbee address, and the payment source and currency it uses. UpdateFromFacility copies
 * those last two from the owning facility.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class FacilityComputer : IFacilityComputer
    {
        public FacilityComputer()
        {
            Id = Guid.NewGuid();
            // LastUpdatedDateTime is set in UTC only at construction; nothing in this class
            // refreshes it later.
            LastUpdatedDateTime = DateTime.UtcNow;
        }

        #region Public Properties

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey(nameof(Facility))]
        public Guid FacilityId { get; set; }
        public virtual Facility Facility { get; set; }

        public string Name { get; set; }

        public string MacAddress { get; set; }

        /// <summary>
        /// Held as a 16-bit number here, while Equipment keeps its Zigbee address as a string.
        /// </summary>
        public Int16 ZigbeeAddress { get; set; }

        public string ConnectedPrinterName { get; set; }

        public GatewayPaymentSource GatewayPaymentSource { get; set; }

        public CurrencyType CurrencyType { get; set; }

        public string ConnectedEmvReaderAddress { get; set; }

        public string WindowsVersion { get; set; }

        public string Processor { get; set; }

        public string InstalledRAM { get; set; }

        public string GraphicsCards { get; set; }

        public string Storage { get; set; }

        public DateTime LastUpdatedDateTime { get; set; }

        #endregion

        /// <summary>
        /// Copies only the payment source and currency from the facility and leaves
        /// LastUpdatedDateTime unchanged. A null facility throws NullReferenceException.
        /// </summary>
        public void UpdateFromFacility(Facility facility)
        {
            GatewayPaymentSource = facility.GatewayPaymentSource;
            CurrencyType = facility.CurrencyType;
        }
    }
}
