namespace PelbeNo.IO.Ports.UsbDevice.Commands
{
    /// <summary>
    /// Represents a request from the server to write alarm ammo command that is sent to the device
    /// </summary>
    public class ServerWriteAlarmAmmo : DeviceCommand
    {
        /// <summary>
        /// Instantiates a new server alarm ammo request command with specified communication method and alarm amount
        /// </summary>
        /// <param name="communicator">The communication method for writing alarm ammo</param>
        /// <param name="ammoAlarm">The new low magazine ammo alarm to write</param>
        public ServerWriteAlarmAmmo(IFentetroCommunicator communicator, byte ammoAlarm)
            : base(Enums.UsbDeviceCommandType.ServerWriteAlarmAmmo, communicator)
        {
            // As a byte, the alarm is always in the range 0 to 255, so "ammo_alarm 20\r" is a
            // typical result and no negative value can be sent.
            AmmoAlarm = ammoAlarm;
        }

        /// <summary>
        /// Represents the magazine alarm specified to be written.
        /// </summary>
        public byte AmmoAlarm { get; private set; }

        /// <summary>
        /// Represents the write alarm ammo command by providing the ammunition alarm.
        /// </summary>
        protected override string Command => string.Format("ammo_alarm {0}\r", AmmoAlarm);
    }
}
