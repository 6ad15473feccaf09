using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.Services
{
    /// <summary>
    /// Keeps track of the communicators that are currently connected, each stored with its device
    /// type and zigbee address.
    /// </summary>
    public interface IFentetroCommunicatorCollectionService
    {
        #region Methods

        /// <summary>
        /// Adds the specified communicator.
        /// </summary>
        /// <param name="communicatorDeviceType">Type of the communicator device type.</param>
        /// <param name="communicator">The communicator.</param>
        /// <param name="zigbeeAddress">The zigbee address.</param>
        void Add(DeviceType communicatorDeviceType, IFentetroCommunicator communicator, string zigbeeAddress);

        /// <summary>
        /// Removes the specified communicator.
        /// </summary>
        /// <param name="communicator">The communicator.</param>
        void Remove(IFentetroCommunicator communicator);

        /// <summary>
        /// Gets the communicators.
        /// </summary>
        /// <returns></returns>
        IEnumerable<IFentetroCommunicatorDetails> GetCommunicators();

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether [any connected devices].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [any connected devices]; otherwise, <c>false</c>.
        /// </value>
        bool AnyConnectedDevices { get; }

        /// <summary>
        /// Gets the connected devices count.
        /// </summary>
        /// <value>The connected devices count.</value>
        int ConnectedDevicesCount { get; }

        /// <summary>
        /// Raised when the set of communicators changes, so listeners can re-read GetCommunicators
        /// instead of holding on to an older result.
        /// </summary>
        event EventHandler<FentetroCommunicatorsUpdatedEventArgs> CommunicatorsUpdated;

        #endregion
    }
}
