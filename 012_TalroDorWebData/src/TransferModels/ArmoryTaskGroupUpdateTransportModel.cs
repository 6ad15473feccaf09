/*
 * Carries the property changes for one equipment group, identified by BarracksId and stamped with
 * the occurrence time.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskGroupUpdateTransportModel
    {
        public ArmoryTaskGroupUpdateTransportModel() { }

        /// <summary>
        /// The list is kept by reference; it is not copied.
        /// </summary>
        public ArmoryTaskGroupUpdateTransportModel(List<ArmoryTaskGroupPropertyUpdateTransportModel> propertyUpdates, DateTime occuredDateTime, Guid barracksId)
        {
            PropertyUpdates = propertyUpdates;
            OccuredDateTime = occuredDateTime;
            BarracksId = barracksId;
        }

        public List<ArmoryTaskGroupPropertyUpdateTransportModel> PropertyUpdates { get; set; }
        public DateTime OccuredDateTime { get; set; }
        public Guid BarracksId { get; set; }
    }
}
