using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write IR LED output command.
    /// </summary>
    public class ServerWriteIrLedOutput : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new ServerWriteIrLedOutput command with provided communication method
        /// and IR LED output selection.
        /// </summary>
        /// <param name="communicator">The communication method for writing IR LED output</param>
        /// <param name="irLedOuput">The one or both external IR LED's or internal IR LED's</param>
        public ServerWriteIrLedOutput(IFentetroCommunicator communicator, IrLedOuput irLedOuput)
            : base(UsbDeviceCommandType.ServerWriteIrLedOutput, communicator)
        {
            // The double cast makes the enum go through byte before being written as an integer,
            // so only its low eight bits reach the device, for example "Ir_Led_Level 1\r".
            IrLedOuput = irLedOuput;
        }

        /// <summary>
        /// The IR LED output selection.
        /// </summary>
        public IrLedOuput IrLedOuput { get; }

        /// <summary>
        /// The command text for the write IR LED output command.
        /// </summary>
        protected override string Command => $"Ir_Led_Level {(int)(byte)IrLedOuput}\r";
    }
}
