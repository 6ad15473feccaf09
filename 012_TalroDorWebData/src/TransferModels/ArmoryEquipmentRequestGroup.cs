/*
 * A group entry in an equipment request that also holds the devices belonging to it.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryEquipmentRequestGroup : BaseArmoryEquipmentRequestEntity
    {
        public ArmoryEquipmentRequestGroup(Guid barracksId, DateTime lastUpdated, IEnumerable<ArmoryEquipmentRequestDevice> armoryEquipmentRequestDevices) : base(barracksId, lastUpdated)
        {
            ArmoryEquipmentRequestDevices = armoryEquipmentRequestDevices;
        }

        /// <summary>
        /// The list is stored as given, with no copy or null check.
        /// </summary>
        public IEnumerable<ArmoryEquipmentRequestDevice> ArmoryEquipmentRequestDevices { get; private set; }
    }
}
