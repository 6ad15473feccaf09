/*
 * Sends a Zigbee command once or repeatedly, depending on the delay and amount it was built with.
 */
using PelbeNo.IO.Ports.Zigbee;

namespace TalroDor.Windows.ViewModels.Helpers {
    public class ZigbeeCommandSender {
        public const int DefaultDelay = 20;
        public const int DefaultAmount = 10;

        private readonly int _amount;
        private readonly int _delay;

        /// <summary>
        /// C# picks this over the all-optional constructor for new ZigbeeCommandSender(), so a
        /// no-argument sender sends once.
        /// </summary>
        public ZigbeeCommandSender() : this(0, 0) {}

        public ZigbeeCommandSender(int delay = DefaultDelay, int amount = DefaultAmount) {
            _delay = delay;
            _amount = amount;
        }

        public void Send(ZigbeeCommand zigbeeCommand) {
            if (_delay.Equals(0) && _amount.Equals(0)) {
                zigbeeCommand.Send();
                return;
            }

            // A zero field is left out of the call; with delay 0 and amount 10, SendRepeated() is
            // called with no arguments.
            if (_delay.Equals(0))
                zigbeeCommand.SendRepeated();
            else if (_amount.Equals(0))
                zigbeeCommand.SendRepeated(_delay);
            else
                zigbeeCommand.SendRepeated(_delay, _amount);
        }
    }
}
