/*
 * Carries the property changes a client reports for one device. Each change holds an old value, a
 * new value and a flag naming the property. The device's BarracksId, the occurrence time and a
 * discrepancy flag come with them.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskClientUpdateTransportModel
    {
        public ArmoryTaskClientUpdateTransportModel() { }

        /// <summary>
        /// The list is stored by reference, so later changes to the caller's list show up here.
        /// </summary>
        public ArmoryTaskClientUpdateTransportModel(List<ArmoryTaskPropertyUpdateTransportModel> propertyUpdates, bool isDiscrepency, DateTime occuredDateTime, Guid barracksId)
        {
            PropertyUpdates = propertyUpdates;
            IsDiscrepency = isDiscrepency;
            OccuredDateTime = occuredDateTime;
            BarracksId = barracksId;
        }
        public List<ArmoryTaskPropertyUpdateTransportModel> PropertyUpdates { get; set; }
        /// <summary>
        /// Set only from the caller. Nothing in this class derives it from the property updates.
        /// </summary>
        public bool IsDiscrepency { get; set; }
        public DateTime OccuredDateTime { get; set; }
        public Guid BarracksId { get; set; }
    }
}
