/*
 * Event payload published on the event hub after a CCM has sent a command; it carries that
 * command.
 */
namespace PelbeNo.IO.Ports
{
    public class CcmCommandSent
    {
        public CcmCommandSent(ISerialCommand command)
        {
            Command = command;
        }
        public ISerialCommand Command { get; set; }
    }
}
