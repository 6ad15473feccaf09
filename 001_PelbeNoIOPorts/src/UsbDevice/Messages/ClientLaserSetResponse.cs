/*
 * Reads the IR laser module mode from the first reply line that contains both '(' and ')', taking
 * the number inside the parentheses.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    using System.Collections.Generic;
    using System.Linq;
    using Enums;

    public class ClientLaserSetResponse : DeviceMessage
    {
        public const string StandardLaserSetResponse = "IR Laser module to:";
        public const string StandardLaserSetEmptyResponse = "Currently:";
        public IrLaserModuleMode? Mode;

        public ClientLaserSetResponse(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientLaserSetResponse, comPort, data)
        {
            var messages = GetMessage().Split('\r').ToList();
            var modeResponse = messages.FirstOrDefault(x => x.Contains("(") && x.Contains(")"));
            if (modeResponse is not null)
            {
                var split = modeResponse.Split('(', ')');
                // Example: 'IR Laser module to: On (2)' splits into three parts with '2' in the
                // middle, giving mode 2. Fewer parts, or text that is not a number, leave Mode
                // null.
                if (split.Length < 3 || !int.TryParse(split[1], out var returnValue))
                {
                    Mode = null;
                    return;
                }
                // The cast does not check that the number names an IrLaserModuleMode member.
                Mode = (IrLaserModuleMode)returnValue;
            }
            else
            {
                Mode = null;
            }
        }
        public override bool IsValidAcknowledgement { get { return true; } }
    }
}
