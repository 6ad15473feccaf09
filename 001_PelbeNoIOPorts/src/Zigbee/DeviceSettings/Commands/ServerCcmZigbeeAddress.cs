/*
 * AT command for one half of the radio's address: "SH" when RequestHighByte is true, otherwise
 * "SL", with no value bytes. Both replies are published as ClientCcmZigbeeAddress.
 */
using System.Text;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Commands
{
    public class ServerCcmZigbeeAddress : ZigbeeAtCommand
    {
        #region Constuctors

        public ServerCcmZigbeeAddress(string comPort, bool requestHighByte) : base(comPort)
        {
            RequestHighByte = requestHighByte;
        }

        #endregion

        #region Receiver Properties

        public bool RequestHighByte { get; }

        #endregion

        #region Methods

        protected override byte[] GetCommand()
        {
            return Encoding.ASCII.GetBytes(RequestHighByte ? "SH" : "SL");
        }

        protected override byte[] GetValue()
        {
            return new byte[0];
        }

        #endregion
    }
}
