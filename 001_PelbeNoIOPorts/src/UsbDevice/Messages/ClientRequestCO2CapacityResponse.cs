using System.Collections.Generic;
using PelbeNo.IO.Ports.UsbDevice.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Messages
{
    /// <summary>
    /// Represents the acknowledgment message received for a request c o2 capacity command.
    /// </summary>
    /// <see cref="DeviceMessage" />
    public class ClientRequestCO2CapacityResponse : DeviceMessage
    {
        #region Fields

        private readonly bool _isValidAcknowledgement;
        private readonly int _capacity;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientRequestCO2CapacityResponse"/> class.
        /// </summary>
        /// <param name="comPort">The com port.</param>
        /// <param name="data">The data.</param>
        public ClientRequestCO2CapacityResponse(string comPort, IEnumerable<byte> data)
            : base(UsbDeviceMessageType.ClientCO2CapacityResponse, comPort, data)
        {
            // The first integer part wins, e.g. "Capacity:\r\n12" gives 12. HasMagazine is false
            // when no part parses, and CO2Capacity is then 0.
            var messageParts = GetMessage().Split(new[] { "\r", "\n", "Capacity:" }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var parsedPart in messageParts)
            {
                HasMagazine = int.TryParse(parsedPart, out _capacity);
                if (HasMagazine)
                {
                    break;
                }
            }

            // Always valid, so a missing capacity is reported through HasMagazine rather than
            // through this flag.
            _isValidAcknowledgement = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the C0 2 capacity.
        /// </summary>
        /// <value>
        /// Indicates the CO2 capacity in grams.
        /// </value>
        public int CO2Capacity
        {
            get { return _capacity; }
        }

        /// <summary>
        /// Gets a value indicating whether this device has a magazine inserted 
        /// </summary>
        /// <value>
        ///   <c>true</c> if this device contains a magazine; otherwise, <c>false</c>.
        /// </value>
        public bool HasMagazine { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the acknowledgment is valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if a valid acknowledgment message was received; otherwise, <c>false</c>.
        /// </value>
        public override bool IsValidAcknowledgement
        {
            get { return _isValidAcknowledgement; }
        }

        #endregion
    }
}
