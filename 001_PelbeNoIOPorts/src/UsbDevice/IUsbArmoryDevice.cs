using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice
{
    /// <summary>
    /// Describes a device as the armory sees it. It combines radio identity, firmware versions and
    /// the locally assigned identifier.
    /// </summary>
    public interface IUsbArmoryDevice
    {
        #region Properties
        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <value>The type of the device.</value>
        DeviceType DeviceType { get; }

        /// <summary>
        /// Gets the zigbee identifier.
        /// </summary>
        /// <value>The zigbee identifier.</value>
        string ZigbeeId { get; }

        /// <summary>
        /// Gets the zigbee channel.
        /// </summary>
        /// <value>The zigbee channel.</value>
        string ZigbeeChannel { get; }

        /// <summary>
        /// Gets the short range radio frequency identifier.
        /// </summary>
        /// <value>The short range radio frequency identifier.</value>
        string ShortRangeRadioFrequencyId { get; }

        /// <summary>
        /// Gets the application version.
        /// </summary>
        /// <value>The application version.</value>
        string ApplicationVersion { get; }

        /// <summary>
        /// Gets the loader version.
        /// </summary>
        /// <value>The loader version.</value>
        string LoaderVersion { get; }

        /// <summary>
        /// Gets the comm version.
        /// </summary>
        /// <value>The comm version.</value>
        string CommVersion { get; }

        /// <summary>
        /// Gets the file version.
        /// </summary>
        /// <value>The file version.</value>
        string FileVersion { get; }

        /// <summary>
        /// Gets the audio version.
        /// </summary>
        /// <value>The audio version.</value>
        string AudioVersion { get; }

        /// <summary>
        /// Gets the mac address.
        /// </summary>
        /// <value>The mac address.</value>
        string MacAddress { get; }

        /// <summary>
        /// Gets the mileage.
        /// </summary>
        /// <value>The mileage.</value>
        long? Mileage { get; }

        /// <summary>
        /// Gets the local identifier.
        /// </summary>
        short LocalId { get; }
        #endregion

        #region Methods
        /// <summary>
        /// LocalId is read-only, so this is the only way to change it through this interface. It
        /// uses the same short type as SendServerWriteLocalId.
        /// </summary>
        void UpdateLocalId(short localId);
        #endregion
    }
}
