/*
 * AT command "VR", sent with no value bytes. ZigbeeAtCommandMessageFactory decodes its reply into
 * a ClientCcmVersion.
 */
using System.Text;

namespace PelbeNo.IO.Ports.Zigbee.DeviceSettings.Commands
{
    public class ServerCcmVersion : ZigbeeAtCommand
    {
        #region Constuctors

        public ServerCcmVersion(string comPort) : base(comPort)
        {
        }

        #endregion

        #region Methods

        protected override byte[] GetCommand()
        {
            return Encoding.ASCII.GetBytes("VR");
        }

        protected override byte[] GetValue()
        {
            return new byte[0];
        }

        #endregion
    }
}
