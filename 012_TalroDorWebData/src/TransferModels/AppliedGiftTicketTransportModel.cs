/*
 * Carries a gift ticket redeem code applied for a player in a slot.
 */
namespace TalroDor.Web.Data.TransferModels
{
    public class AppliedGiftTicketTransportModel
    {
        public int PlayerId { get; set; }       
        public string RedeemCode { get; set; }
        public int SlotId { get; set; }
    }
}
