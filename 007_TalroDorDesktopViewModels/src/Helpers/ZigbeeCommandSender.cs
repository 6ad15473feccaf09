/*
 * Sends a Zigbee command once or repeatedly, choosing the call by which of delay and amount are
 * zero.
 */
using PelbeNo.IO.Ports.Zigbee;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class ZigbeeCommandSender
    {
        private readonly int _amount;
        private readonly int _delay;
        public const int DefaultDelay = 20;
        public const int DefaultAmount = 10;

        /// <summary>
        /// new ZigbeeCommandSender() binds to this overload, not the one with defaults, so it sends
        /// once; DefaultDelay and DefaultAmount apply only when at least one argument is passed.
        /// </summary>
        public ZigbeeCommandSender() : this(0, 0)
        {
        }

        public ZigbeeCommandSender(int delay = DefaultDelay, int amount = DefaultAmount)
        {
            _delay = delay;
            _amount = amount;
        }

        public void Send(ZigbeeCommand zigbeeCommand)
        {
            if (_delay == 0 && _amount == 0)
            {
                zigbeeCommand.Send();
            }
            else if (_delay == 0)
            {
                // With delay 0 the amount is not passed on.
                zigbeeCommand.SendRepeated();
            }
            else if (_amount == 0)
            {
                zigbeeCommand.SendRepeated(_delay);
            }
            else
            {
                zigbeeCommand.SendRepeated(_delay, _amount);
            }
        }
    }
}
