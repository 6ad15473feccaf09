/*
 * AT command "MY", whose value is the 16-bit MyAddress converted by the GetBytes extension on
 * short. The frame length field grows by the number of bytes that extension returns.
 */
using System.Text;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Commands
{
    public class ServerCcmMyAddress : ZigbeeAtCommand
    {
        #region Constuctors

        public ServerCcmMyAddress(string comPort, short myAddress) : base(comPort)
        {
            MyAddress = myAddress;
        }

        #endregion

        #region Receiver Properties

        public short MyAddress { get; }

        #endregion

        #region Methods

        protected override byte[] GetCommand()
        {
            return Encoding.ASCII.GetBytes("MY");
        }

        protected override byte[] GetValue()
        {
            return MyAddress.GetBytes();
        }

        #endregion
    }
}
