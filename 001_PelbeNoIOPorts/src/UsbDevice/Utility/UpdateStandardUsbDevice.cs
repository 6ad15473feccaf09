/*
 * Flashes a device over its serial bootloader through ISerialPortService. StartNextUpdate moves
 * the work onto the thread pool, and SendUpdateFile runs the steps in a fixed order: bootloader
 * entry, unlock, every page, then an application start. Each step is checked through the bool that
 * the service returns. Any IOException ends the whole update at once. Pages come lazily from
 * GetPages, which picks the parser from the file extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Services;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Flashes a device through its serial bootloader: the device is forced into the bootloader
    /// (unless it is there already), unlocked, sent one page at a time with its checksum (.a43 files
    /// by A43Enumerator, text hex files by TextHexidecimalFirmwareEnumerator), then restarted.
    /// </summary>
    public class UpdateStandardUsbDevice : UpdateUsbDevice
    {
        private readonly ISerialPortService _serialPortService;

        /// <summary>
        /// Builds its own SerialPortService over the same communicator, with a fresh
        /// UpdateDeviceMessageFactory on the same port.
        /// </summary>
        public UpdateStandardUsbDevice(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator)
            : this(deviceInformation, serialPortCommunicator, CreateSerialPortService(deviceInformation, serialPortCommunicator))
        {
        }

        public UpdateStandardUsbDevice(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator, ISerialPortService serialPortService)
            : base(deviceInformation, serialPortCommunicator)
        {
            _serialPortService = serialPortService;
        }

        /// <summary>
        /// Also takes the file-lookup service instead of the one from Container.
        /// </summary>
        public UpdateStandardUsbDevice(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator,
            IRetrieveUpdateFileService retrieveUpdateFileService, ISerialPortService serialPortService)
            : base(deviceInformation, serialPortCommunicator, retrieveUpdateFileService)
        {
            _serialPortService = serialPortService;
        }

        /// <summary>
        /// Decides both the way the bootloader is forced and, inverted, the last argument to
        /// A43Enumerator.
        /// </summary>
        private bool IsConsoleVersion => DeviceType.HasAttribute(typeof(ConsoleSupportAttribute));

        protected override void SetMessageFactory()
        {
            SerialPortCommunicator.ChangeMessageFactory(new UpdateDeviceMessageFactory(SerialPortCommunicator.ComPort));
        }

        protected override void StartNextUpdate()
        {
            // The flash runs off the caller's thread, so StartNextUpdate and ExecuteUpdates return
            // at once; progress and completion events are raised from the pool thread.
            ThreadPool.QueueUserWorkItem(s =>
            {
                try
                {
                    SendUpdateFile();
                }
                catch (IOException)
                {
                    // A failed step ends the update; the device information keeps its old versions.
                    IsUpdating = false;
                    FireUpdateComplete();
                }
            });
        }

        /// <summary>
        /// Nothing to handle here: every step's result comes from the bool that the
        /// ISerialPortService call returns.
        /// </summary>
        protected override void MessageReceived(ISerialMessage serialMessage)
        {
        }

        private void SendUpdateFile()
        {
            // The force is skipped when the device already reports being in its bootloader;
            // otherwise a false result stops the update before any unlock.
            if (!DeviceInformation.IsInBootloader && !_serialPortService.SendServerForceDeviceBootloader(IsConsoleVersion))
            {
                throw new IOException("DID NOT ENTER BOOTLOADER");
            }

            if (!_serialPortService.SendServerUnlockBootloader())
            {
                throw new IOException("FAILED TO UNLOCK BOOTLOADER");
            }

            // Pages are read lazily, and leaving the loop through an exception still disposes the
            // enumerator that the iterator holds.
            foreach (var page in GetPages())
            {
                if (!_serialPortService.SendServerUpdateDevice(page.Item1, page.Item2, page.Item3))
                {
                    throw new IOException($"FAILED TO WRITE PAGE: {page.Item1}");
                }

                // The progress value comes from the enumerator for each page rather than from a
                // page count.
                FireUpdateProgressChanged(page.Item4);
            }

            _serialPortService.SendServerStartDeviceApplication();
            // This may start the next file on this same pool thread, which queues another work
            // item.
            CurrentUpdateComplete();
        }

        /// <summary>
        /// Page number, page bytes, checksum and progress of each page of the current file.
        /// </summary>
        private IEnumerable<Tuple<byte, byte[], byte, double>> GetPages()
        {
            // The extension match ignores case, so ".A43" takes this branch; any other extension
            // is read as a text hex file.
            if (".a43".Equals(Path.GetExtension(NextUpdateFilePath), StringComparison.OrdinalIgnoreCase))
            {
                using (var a43 = new A43Enumerator(NextUpdateFilePath, DeviceType, !IsConsoleVersion))
                {
                    while (a43.MoveNext())
                    {
                        yield return Tuple.Create(a43.Current, a43.CurrentPage, a43.CalculatedChecksum, a43.UpdatePercentage);
                    }
                }

                // Ends the sequence so the hex parser is not run on an .a43 file.
                yield break;
            }

            using (var hex = new TextHexidecimalFirmwareEnumerator(NextUpdateFilePath, DeviceType))
            {
                while (hex.MoveNext())
                {
                    yield return Tuple.Create(hex.Current, hex.CurrentPage, hex.CalculatedCheckSum, hex.UpdatePercentage);
                }
            }
        }

        private static ISerialPortService CreateSerialPortService(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator)
        {
            return new SerialPortService(serialPortCommunicator, deviceInformation.DeviceType, new UpdateDeviceMessageFactory(serialPortCommunicator.ComPort));
        }
    }
}
