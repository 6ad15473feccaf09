/*
 * Identifies a group to delete and when the deletion happened.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskDeleteGroupTransportModel
    {

        public Guid BarracksId { get; set; }
        public DateTime OccuredDateTime { get; set; }
    }
}
