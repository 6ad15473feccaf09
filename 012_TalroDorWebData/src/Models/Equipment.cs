/*
 * Stores one piece of equipment with its firmware version strings, radio and network addresses,
 * device type, RFID settings and its log entries. Several of these values are compared against an
 * incoming NewProductRequest by EquipmentToNewProductRequestDifferenceChecker, which matches the
 * string fields ignoring case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Web.Data.Models
{
    public class Equipment
    {
        public Equipment()
        {
            // The key is generated here, so each new instance already has a unique Id before it is
            // saved.
            Id = Guid.NewGuid();
        }

        #region Public Properties

        /// <summary>
        /// Version fields are plain strings; the difference checker converts the incoming parsed
        /// Version to a string before comparing it with these.
        /// </summary>
        public string ApplicationVersion { get; set; }

        public string AudioVersion { get; set; }

        public string BootloaderVersion { get; set; }

        public DateTime? BuildDate { get; set; }

        public string CommunicationProcessorVersion { get; set; }

        public DeviceType DeviceType { get; set; }

        public virtual ICollection<EquipmentLog> EquipmentLogs { get; set; }

        public string GraphicsVersion { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public string InfraredAddress { get; set; }

        public DateTime LastUpdated { get; set; }

        public string MacAddress { get; set; }

        public string Name { get; set; }

        public string PredatorModelNumber { get; set; }

        public string RfidAddress { get; set; }

        public string Rs485Address { get; set; }

        /// <summary>
        /// Compared by the difference checker against the request's JallelinWorkOrder value.
        /// </summary>
        public string TippmannNumber { get; set; }

        public string VisibleSerialNumber { get; set; }

        public string WorkOrder { get; set; }

        public string ZigbeeAddress { get; set; }

        public string ZigbeeChannel { get; set; }

        public long? Mileage { get; set; }

        /// <summary>
        /// Compared as a nullable number, so a change to or from null is also recorded as a
        /// difference.
        /// </summary>
        public double? RfidAntennaPower { get; set; }

        public RfidMode RfidMode { get; set; }

        #endregion
    }
}
