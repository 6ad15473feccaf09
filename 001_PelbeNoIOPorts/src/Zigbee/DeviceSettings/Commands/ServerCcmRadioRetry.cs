/*
 * AT command "RN" with one value byte, Rn, so the frame length field is 5. Any value from 0 to 255
 * is passed through unchecked.
 */
using System.Text;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Commands
{
    public class ServerCcmRadioRetry : ZigbeeAtCommand
    {
        #region Constuctors

        public ServerCcmRadioRetry(string comPort, byte rn) : base(comPort)
        {
            Rn = rn;
        }

        #endregion

        #region Receiver Properties

        public byte Rn { get; }

        #endregion

        #region Methods

        protected override byte[] GetCommand()
        {
            return Encoding.ASCII.GetBytes("RN");
        }

        protected override byte[] GetValue()
        {
            return new[] {Rn};
        }

        #endregion
    }
}
