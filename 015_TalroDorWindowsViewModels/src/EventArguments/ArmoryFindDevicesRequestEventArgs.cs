/*
 * Carries only the sender of a request to search for devices.
 */
namespace TalroDor.Windows.ViewModels.EventArguments {
    using System;
    public class ArmoryFindDevicesRequestEventArgs : EventArgs {
        public ArmoryFindDevicesRequestEventArgs(object sender) {
            this.Sender = sender;
        }

        public object Sender { get; private set; }
    }
}
