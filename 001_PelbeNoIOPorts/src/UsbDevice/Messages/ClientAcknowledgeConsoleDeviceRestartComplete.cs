/*
 * Recognises the reply a console device sends when a restart finishes. The reply is accepted when
 * it contains either the version text or the bootloader text, and IsInBootloader reports whether
 * it was the bootloader one.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    public class ClientAcknowledgeConsoleDeviceRestartComplete : DeviceMessage
    {
        /// <summary>
        /// The leading space is part of the match, so "Version" counts only when a space comes
        /// before it.
        /// </summary>
        private const string ResetVersionMessage = " Version";

        private const string BootloaderMessage = "Remaining in bootloader";

        public ClientAcknowledgeConsoleDeviceRestartComplete(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientAcknowledgeConsoleDeviceApplicationRestartComplete, comPort, data)
        {
        }

        public bool IsInBootloader
        {
            get { return GetMessage().Contains(BootloaderMessage); }
        }

        public override bool IsValidAcknowledgement
        {
            get { return GetMessage().Contains(ResetVersionMessage) || GetMessage().Contains(BootloaderMessage); }
        }
    }
}
