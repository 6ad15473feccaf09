/*
 * Works out the changes needed to bring the equipment and groups described by an
 * ArmoryEquipmentRequest in line with a facility's current equipment and groups held in a
 * FacilityEquipmentTransport. TrySynchronize drives it. For an empty request, every current group
 * and item goes into the add lists; otherwise four Find methods fill add, update and delete lists
 * by comparing ids and LastUpdated values. The result is published as ArmoryEquipmentResponse,
 * which on failure carries Success false and the exception text. The six lists are only appended
 * to and never cleared, so each instance is meant to be synchronized once.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacilityEquipmentSychronizer
    {
        private readonly ArmoryEquipmentRequest _armoryEquipmentRequest;
        private readonly List<EquipmentGroup> _equipmentGroupsToAdd;
        /// <summary>
        /// Delete lists hold bare ids taken from the request side, since no matching transport
        /// object exists for them.
        /// </summary>
        private readonly List<Guid> _equipmentGroupsToDelete;
        private readonly List<EquipmentGroup> _equipmentGroupsToUpdate;
        private readonly List<FacilityEquipment> _equipmentToAdd;
        private readonly List<Guid> _equipmentToDelete;
        private readonly List<FacilityEquipment> _equipmentToUpdate;
        private readonly FacilityEquipmentTransport _facilityEquipmentTransport;

        public FacilityEquipmentSychronizer(ArmoryEquipmentRequest armoryEquipmentRequest, FacilityEquipmentTransport facilityEquipmentTransport)
        {
            _armoryEquipmentRequest = armoryEquipmentRequest;
            _facilityEquipmentTransport = facilityEquipmentTransport;

            _equipmentGroupsToAdd = new List<EquipmentGroup>();
            _equipmentGroupsToDelete = new List<Guid>();
            _equipmentGroupsToUpdate = new List<EquipmentGroup>();
            _equipmentToAdd = new List<FacilityEquipment>();
            _equipmentToDelete = new List<Guid>();
            _equipmentToUpdate = new List<FacilityEquipment>();
        }

        /// <summary>
        /// Null until TrySynchronize runs; it is set on both success and failure.
        /// </summary>
        public ArmoryEquipmentResponse ArmoryEquipmentResponse { get; private set; }

        public IEnumerable<EquipmentGroup> EquipmentGroupsToAdd => _equipmentGroupsToAdd;

        public IEnumerable<Guid> EquipmentGroupsToDelete => _equipmentGroupsToDelete;

        public IEnumerable<EquipmentGroup> EquipmentGroupsToUpdate => _equipmentGroupsToUpdate;

        public IEnumerable<FacilityEquipment> EquipmentToAdd => _equipmentToAdd;

        public IEnumerable<Guid> EquipmentToDelete => _equipmentToDelete;

        public IEnumerable<FacilityEquipment> EquipmentToUpdate => _equipmentToUpdate;

        /// <summary>
        /// Adds each current facility equipment whose EquipmentId the request does not contain.
        /// Items the request already has are left to FindDevicesToUpdateOrDelete.
        /// </summary>
        public void FindDevicesToInsert()
        {
            foreach (var facilityEquipment in _facilityEquipmentTransport.AllFacilityEquipments)
            {
                if (!_armoryEquipmentRequest.ContainsEquipment(facilityEquipment.EquipmentId))
                {
                    _equipmentToAdd.Add(facilityEquipment);
                }
            }
        }

        /// <summary>
        /// For each device in the request, finds the transport equipment whose EquipmentId equals
        /// the device's BarracksId. No match puts that id in the delete list. A match whose
        /// Equipment.LastUpdated differs goes in the update list. Equal timestamps mean no change.
        /// </summary>
        public void FindDevicesToUpdateOrDelete()
        {
            foreach (var armoryEquipment in _armoryEquipmentRequest.AllArmoryEquipmentRequestDevices)
            {
                var facilityEquipment = _facilityEquipmentTransport.FindFacilityEquipmentById(armoryEquipment.BarracksId);

                if (facilityEquipment == null)
                {
                    _equipmentToDelete.Add(armoryEquipment.BarracksId);
                }
                else if (armoryEquipment.LastUpdated != facilityEquipment.Equipment.LastUpdated)
                {
                    _equipmentToUpdate.Add(facilityEquipment);
                }
            }
        }

        /// <summary>
        /// Same rule as FindDevicesToInsert, applied to groups and matched on the transport group's
        /// Id.
        /// </summary>
        public void FindGroupsToInsert()
        {
            foreach (var equipmentGroup in _facilityEquipmentTransport.AllEquipmentGroups)
            {
                if (!_armoryEquipmentRequest.ContainsGroup(equipmentGroup.Id))
                {
                    _equipmentGroupsToAdd.Add(equipmentGroup);
                }
            }
        }

        /// <summary>
        /// Mirrors FindDevicesToUpdateOrDelete for groups, matching the request group's BarracksId
        /// to a transport group's Id and comparing their LastUpdated values.
        /// </summary>
        public void FindGroupsToUpdateOrDelete()
        {
            foreach (var armoryGroup in _armoryEquipmentRequest.ArmoryEquipmentRequestGroups)
            {
                var equipmentGroup = _facilityEquipmentTransport.FindGroupById(armoryGroup.BarracksId);

                if (equipmentGroup == null)
                {
                    _equipmentGroupsToDelete.Add(armoryGroup.BarracksId);
                }
                else if (armoryGroup.LastUpdated != equipmentGroup.LastUpdated)
                {
                    _equipmentGroupsToUpdate.Add(equipmentGroup);
                }
            }
        }

        /// <summary>
        /// Catches any exception from Synchronize and records it in ArmoryEquipmentResponse instead
        /// of rethrowing. The lists may still hold entries added before the failure.
        /// </summary>
        public bool TrySynchronize()
        {
            try
            {
                Synchronize();
                return true;
            }
            catch(Exception exception)
            {
                ArmoryEquipmentResponse = new ArmoryEquipmentResponse
                {
                    Success = false,
                    Message = exception.ToString()
                };

                return false;
            }
        }

        /// <summary>
        /// Used when the request is empty, so every current group and item counts as new.
        /// </summary>
        private void LoadGroupsAndEquipment()
        {
            foreach(var addedEquipmentGroup in _facilityEquipmentTransport.AllEquipmentGroups)
            {
                _equipmentGroupsToAdd.Add(addedEquipmentGroup);
            }

            foreach (var addedEquipment in _facilityEquipmentTransport.AllFacilityEquipments)
            {
                _equipmentToAdd.Add(addedEquipment);
            }
        }

        private void Synchronize()
        {
            if (_armoryEquipmentRequest.IsEmpty())
            {
                LoadGroupsAndEquipment();
            }
            else
            {
                // Each Find method appends only to its own lists, so the order of these four calls
                // does not change the result.
                FindGroupsToUpdateOrDelete();
                FindGroupsToInsert();
                FindDevicesToUpdateOrDelete();
                FindDevicesToInsert();
            }

            // Select is deferred, so the Serializable projections run when the response's
            // sequences are enumerated, over the lists as they are then.
            ArmoryEquipmentResponse = new ArmoryEquipmentResponse
            {
                Success = true,
                EquipmentGroupsToAdd = _equipmentGroupsToAdd.Select(SerializableEquipmentGroup.From),
                EquipmentGroupsToDelete = _equipmentGroupsToDelete,
                EquipmentGroupsToUpdate = _equipmentGroupsToUpdate.Select(SerializableEquipmentGroup.From),
                EquipmentToAdd = _equipmentToAdd.Select(SerializableEquipment.From),
                EquipmentToDelete = _equipmentToDelete,
                EquipmentToUpdate = _equipmentToUpdate.Select(SerializableEquipment.From)
            };
        }
    }
}
