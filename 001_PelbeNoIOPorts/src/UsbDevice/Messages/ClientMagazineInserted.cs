using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a magazine inserted.
    /// </summary>
    /// <see cref="UsbDevice.Messages.DeviceMessage" />
    public class ClientMagazineInserted : DeviceMessage
    {
        public ClientMagazineInserted(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientMagazineInserted, comPort, data)
        {
            // Splitting on spaces too leaves tokens like "Rev2(rev)" or "30(ammo)". Each one is
            // identified by its tag.
            var messageParts = GetMessage().Split(new[] { "\r", "\n", "Magazine Inserted:", " " }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (var parsedPart in messageParts)
            {
                if (parsedPart.Contains("(rev)"))
                {
                    Revision = parsedPart.Replace("(rev)", string.Empty);
                }

                if (parsedPart.Contains("(ammo)"))
                {
                    // int.Parse throws FormatException on a malformed ammo or capacity token, so a
                    // bad reply fails construction instead of parsing to 0.
                    Ammunition = int.Parse(parsedPart.Replace("(ammo)", string.Empty));
                }

                if (parsedPart.Contains("(capacity)"))
                {
                    CO2Capacity = int.Parse(parsedPart.Replace("(capacity)", string.Empty));
                }
            }
        }

        /// <summary>
        /// Gets the ammunition.
        /// </summary>
        /// <value>
        /// The ammunition.
        /// </value>
        public int Ammunition { get; private set; }

        public int CO2Capacity { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the acknowledgment is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if a valid acknowledgment message was received; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValidAcknowledgement
        {
            get { return true; }
        }

        public string Revision { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance can adjust magazine capacity.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can adjust magazine capacity; otherwise, <c>false</c>.
        /// </value>
        public bool CanAdjustMagazineCapacity
        {
            get
            {
                // Exact, case-sensitive comparison; a null Revision (no "(rev)" token) returns
                // false.
                return Revision == "Rev2" || Revision == "Rev1";
            }
        }
    }
}
