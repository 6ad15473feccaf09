/*
 * AT command "CH". It sends either a channel parsed from a hex string, or no value bytes when
 * HexChannel is null or empty.
 */
using System;
using System.Text;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Commands
{
    public class ServerCcmZigbeeChannel : ZigbeeAtCommand
    {
        #region Constuctors

        public ServerCcmZigbeeChannel(string comPort, string hexChannel = null) : base(comPort)
        {
            HexChannel = hexChannel;
        }

        #endregion

        #region Receiver Properties

        public string HexChannel { get; set; }

        #endregion

        #region Methods

        protected override byte[] GetCommand()
        {
            return Encoding.ASCII.GetBytes("CH");
        }

        protected override byte[] GetValue()
        {
            if (String.IsNullOrEmpty(HexChannel))
            {
                return new byte[0];
            }

            // The string is parsed as base 16 into one byte, so "0C" gives 12. Text that is not
            // hex throws FormatException, and anything above FF throws OverflowException.
            return new[] {Convert.ToByte(HexChannel, 16)};
        }

        #endregion
    }
}
