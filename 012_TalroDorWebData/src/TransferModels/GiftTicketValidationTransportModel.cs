
/*
 * Extends DatabaseOperationResult with whether a gift ticket code was found, along with its issued
 * and remaining ticket counts.
 */
namespace TalroDor.Web.Data.TransferModels
{
    public class GiftTicketValidationTransportModel : DatabaseOperationResult
    {
        public int TicketsRemaining { get; set; }

        public int TicketsIssued { get; set; }

        public bool CodeWasFound { get; set; }
    }
}
