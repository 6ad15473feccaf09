/*
 * Pairs a player id with the slot the player is assigned to.
 */
namespace TalroDor.Web.Data.TransferModels
{
    public class AssignedPlayerTransportModel
    {
        public int PlayerId { get; set; }
        public int SlotId { get; set; }
    }
}
