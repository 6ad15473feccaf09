/*
 * Holds a facility's current equipment and equipment groups and looks items up by id. Each Find
 * method scans its sequence and returns the first match, or null when none matches.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacilityEquipmentTransport
    {
        public FacilityEquipmentTransport(IEnumerable<FacilityEquipment> allFacilityEquipments, IEnumerable<EquipmentGroup> allEquipmentGroups)
        {
            AllFacilityEquipments = allFacilityEquipments;
            AllEquipmentGroups = allEquipmentGroups;
        }

        public IEnumerable<FacilityEquipment> AllFacilityEquipments { get; private set; }

        public IEnumerable<EquipmentGroup> AllEquipmentGroups { get; private set; }

        /// <summary>
        /// Matches on EquipmentId, which the synchronizer compares against a request device's
        /// BarracksId.
        /// </summary>
        public FacilityEquipment FindFacilityEquipmentById(Guid id)
        {
            return AllFacilityEquipments.FirstOrDefault(x => x.EquipmentId == id);
        }

        public EquipmentGroup FindGroupById(Guid id)
        {
            return AllEquipmentGroups.FirstOrDefault(x => x.Id == id);
        }
    }
}
