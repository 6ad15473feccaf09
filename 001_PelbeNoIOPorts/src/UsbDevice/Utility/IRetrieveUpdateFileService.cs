using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Service for getting software file paths to update a device.
    /// </summary>
    public interface IRetrieveUpdateFileService
    {
        /// <summary>
        /// Gets paths to all software files.
        /// </summary>
        /// <param name="deviceInformation">The current devices information.</param>
        /// <returns></returns>
        IEnumerable<string> GetLatestSoftwareFilePaths(IDeviceSoftwareInformation deviceInformation);

        /// <summary>
        /// Gets paths to all software files.  This overload is useful if no device is attached.
        /// </summary>
        /// <param name="deviceType">The device type.</param>
        /// <param name="applicationVersion">The application version.</param>
        /// <param name="graphicsAppVersion">The graphics application version.</param>
        /// <param name="graphicsBootVersion">The graphics boot version.</param>
        /// <param name="graphicsImageVersion">The graphics image version.</param>
        /// <param name="audioVersion">The audio version.</param>
        /// <param name="communicationBootloaderVersion">The communication bootloader version.</param>
        /// <param name="communicationVersion">The communication version.</param>
        /// <param name="canModemVersion"></param>
        /// <returns></returns>
        IEnumerable<string> GetLatestSoftwareFilePaths(
            DeviceType deviceType,
            string applicationVersion,
            string graphicsAppVersion,
            string graphicsBootVersion,
            string graphicsImageVersion,
            string audioVersion,
            string communicationBootloaderVersion,
            string communicationVersion,
            string canModemVersion);

        /// <summary>
        /// Gets paths of files needed to update bootloader firmware.
        /// </summary>
        /// <param name="deviceInformation">The device information.</param>
        /// <returns></returns>
        IEnumerable<string> GetLatestBootloaderFilePaths(IDeviceSoftwareInformation deviceInformation);

        /// <summary>
        /// Gets paths of files needed to update bootloader firmware. This overload is useful if no device is attached.
        /// </summary>
        /// <param name="deviceType">The device information.</param>
        /// <param name="applicationBootloaderVersion">The application bootloader version.</param>
        /// <param name="communicationBootloaderVersion">The communication bootloader version.</param>
        /// <returns></returns>
        IEnumerable<string> GetLatestBootloaderFilePaths(DeviceType deviceType, string applicationBootloaderVersion, string communicationBootloaderVersion);

        /// <summary>
        /// Gets the latest available Application bootloader version vor device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>The latest available bootloader version.</returns>
        Version GetLatestAvailableApplicationBootloaderVersion(DeviceType deviceType);

        /// <summary>
        /// Gets the latest available application version for the specified device.
        /// </summary>
        /// <param name="versionRequest">The version request.</param>
        /// <returns></returns>
        Version GetLatestAvailableApplicationVersion(VersionRequest versionRequest);

        /// <summary>
        /// Gets the latest available graphics bootloader version vor device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>The latest available bootloader version.</returns>
        Version GetLatestAvailableGraphicsBootloaderVersion(DeviceType deviceType);

        /// <summary>
        /// Gets the latest available graphics application version vor device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>The latest available bootloader version.</returns>
        Version GetLatestAvailableGraphicsApplicationVersion(DeviceType deviceType);

        /// <summary>
        /// Gets the latest available graphics image version vor device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>The latest available bootloader version.</returns>
        Version GetLatestAvailableGraphicsImageVersion(DeviceType deviceType);

        /// <summary>
        /// Gets the latest available audio version vor device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>The latest available bootloader version.</returns>
        Version GetLatestAvailableAudioVersion(DeviceType deviceType);
        
        /// <summary>
        /// Gets the latest com processor version.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns>The latest com processor version.</returns>
        Version GetLatestAvailableComProcessorVersion(DeviceType deviceType);

        /// <summary>
        /// Gets the latest available com processor bootloader version vor device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        Version GetLatestAvailableComProcessorBootloaderVersion(DeviceType deviceType);
        /// <summary>
        /// Gets the latest available com application bootloader version vor device type.
        /// </summary>
        /// <returns></returns>
        Version GetLatestAvailableCANModemApplicationVersion(DeviceType deviceType);

        /// <summary>
        /// Gets the change log path.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        string GetChangeLogPath(DeviceType deviceType);
    }
}
