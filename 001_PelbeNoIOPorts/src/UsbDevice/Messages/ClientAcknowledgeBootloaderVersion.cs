using System.Collections.Generic;
using System.Linq;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Bootloader version reply. The old three-line format and the console line-by-line format are
    /// both handled here.
    /// </summary>
    public class ClientAcknowledgeBootloaderVersion : BaseClientAcknowledgeVersion, IDeviceSoftwareInformation
    {
        #region Public constructors

        public ClientAcknowledgeBootloaderVersion(string comPort, IEnumerable<byte> data) : base(UsbDeviceMessageType.ClientAcknowledgeBootloaderVersion, comPort, data)
        {
            SoftwareVersion = string.Empty;
            BootloaderVersion = string.Empty;

            var globalMessage = GetMessage();
            // Only '\r' is a separator, so a line may keep a leading '\n'. This works because the
            // console parsing uses Contains.
            var messages = GetMessage().Split(new[] { '\r' }).ToList();

            if (IsOldDeviceVersion)
            {
                AssignOldDeviceType(globalMessage);
            }

            foreach (var message in messages)
            {
                // Old devices will only produce 3 lines of text when processing
                //  the version request.  The format is
                //      <device type>_<core module firmware version>
                //      <device type>_<core module bootloader firmware version>
                //      <device type>_<ir module firmware version>
                //
                //  e.g
                //      Vest_1.0.9E60B
                //      Vest_Boot1.0.2B8
                //      Vest_IR1.0.0BB1
                if (IsOldDeviceVersion)
                {
                    // In the old format only the Boot line is used; the other lines are skipped.
                    if (!message.Contains("Boot"))
                    {
                        continue;
                    }

                    //  we know the third message is actually valid because if it weren't the device would not have gone into the bootloader.
                    IsInBootloader = true;
                    // The loop stops at the first Boot line, so any later lines are ignored.
                    BootloaderVersion = Utility.VersionValidationUtility.ParseVersion(message, " V");
                    break;
                }

                AssignConsoleVersionInfo(message);
            }
        }
        #endregion

        #region IDeviceSoftwareInformation

        /// <summary>
        /// This acknowledgement is valid only when the device reported it is in the bootloader.
        /// </summary>
        public override bool IsValidAcknowledgement => IsInBootloader;     //  We MUST be in the bootloader to update the program

        public string Address => throw new System.InvalidOperationException();

        public string Channel => throw new System.InvalidOperationException();

        /// <summary>
        /// Replies holding "Boot" but not "Core_" are treated as the old three-line format.
        /// </summary>
        public bool IsOldDeviceVersion => (GetMessage().Contains("Boot")) && (!GetMessage().Contains("Core_"));

        public bool IsOldSoftware => GetMessage().Contains("M");

        public bool RequiresEepromUpdate => false;  

        #endregion
    }
}
