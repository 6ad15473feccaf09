/*
 * Holds the command that a serial abort refers to.
 */
namespace PelbeNo.IO.Ports
{
    public class SerialCommandAborted
    {
        public SerialCommandAborted(ISerialCommand command)
        {
            Command = command;
        }

        public ISerialCommand Command { get; private set; }
    }
}
