/*
 * AT command "WR", sent to the port given in the constructor with no value bytes, so its frame
 * length field is 4.
 */
using System.Text;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Commands
{
    public class ServerCcmCommitSettings : ZigbeeAtCommand
    {
        #region Constuctors

        public ServerCcmCommitSettings(string comPort) : base(comPort)
        {
        }

        #endregion

        #region Methods

        protected override byte[] GetCommand()
        {
            return Encoding.ASCII.GetBytes("WR");
        }

        protected override byte[] GetValue()
        {
            return new byte[0];
        }

        #endregion

        #region Receiver Properties

        public string HexChannel { get; set; }

        #endregion
    }
}
