using System;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.Services
{
    /// <summary>
    /// One entry in the communicator collection. It pairs a communicator with its zigbee address,
    /// its device type and the time it connected.
    /// </summary>
    public interface IFentetroCommunicatorDetails
    {
        #region Properties

        /// <summary>
        /// Gets the connected date time.
        /// </summary>
        /// <value>The connected date time.</value>
        DateTime ConnectedDateTime { get; }

        /// <summary>
        /// Gets the communicator.
        /// </summary>
        /// <value>The communicator.</value>
        IFentetroCommunicator Communicator { get; }

        /// <summary>
        /// Gets the zigbee address.
        /// </summary>
        /// <value>The zigbee address.</value>
        string ZigbeeAddress { get; }

        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <value>The type of the device.</value>
        DeviceType DeviceType { get; }

        #endregion
    }
}
