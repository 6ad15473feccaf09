/*
 * Bundles the order, membership history entry and transaction result produced by a membership
 * renewal, so all three can be passed around as one value set through the constructor.
 */
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class MembershipRenewalTransportModel
    {
        public MembershipRenewalTransportModel(Order membershipOrder, PlayerMembershipHistory history, TransactionResult transactionResult)
        {
            MembershipOrder = membershipOrder;
            PlayerMembershipHistory = history;
            TransactionResult = transactionResult;
        }

        public Order MembershipOrder { get; set; }
        public PlayerMembershipHistory PlayerMembershipHistory { get; set; }
        public TransactionResult TransactionResult { get; set; }
    }
}
