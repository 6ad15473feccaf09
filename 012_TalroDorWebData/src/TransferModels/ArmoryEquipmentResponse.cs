/*
 * Describes changes for a client to apply to its equipment. Groups and devices each come in add,
 * update and delete lists, with deletions given as ids. A success flag and message come with them.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryEquipmentResponse
    {
        public IEnumerable<SerializableEquipmentGroup> EquipmentGroupsToAdd { get; set; }
        public IEnumerable<Guid> EquipmentGroupsToDelete { get; set; }
        public IEnumerable<SerializableEquipmentGroup> EquipmentGroupsToUpdate { get; set; }
        public IEnumerable<SerializableEquipment> EquipmentToAdd { get; set; }
        public IEnumerable<Guid> EquipmentToDelete { get; set; }
        public IEnumerable<SerializableEquipment> EquipmentToUpdate { get; set; }
        public string Message { get; set; }
        public bool Success { get; set; }

        /// <summary>
        /// Builds a failed response whose Message is the exception's full ToString text. All six
        /// lists stay null, so readers must check for null.
        /// </summary>
        public static ArmoryEquipmentResponse ToException(Exception exception)
        {
            return new ArmoryEquipmentResponse { Message = exception.ToString(), Success = false };
        }
    }
}
