/*
 * Carries the sender and the id of the armory to delete; both are fixed in the constructor.
 */
namespace TalroDor.Windows.ViewModels.EventArguments {
    using System;
    public class ArmoryDeleteRequestEventArgs {
        public ArmoryDeleteRequestEventArgs(object sender, Guid armoryId) {
            this.Sender = sender;
            this.ArmoryId = armoryId;
        }

        public object Sender { get; private set; }

        public Guid ArmoryId { get; private set; }
    }
}
