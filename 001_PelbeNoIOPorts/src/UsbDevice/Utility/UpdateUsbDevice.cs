using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Base of the device updaters. Update looks up the newest bootloader and application files
    /// for the device, then applies them one at a time: GetNextUpdateFile picks the file,
    /// StartNextUpdate flashes it, and the subclass calls CurrentUpdateComplete when it is done,
    /// which moves on to the next file or, after the last one, raises UpdateComplete.
    /// </summary>
    public abstract class UpdateUsbDevice : IDisposable
    {
        private int _currentUpdateCount;
        private int _totalUpdateCount;
        private bool _disposed;

        protected UpdateUsbDevice(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator)
            : this(deviceInformation, serialPortCommunicator, Container.GetObject<IRetrieveUpdateFileService>())
        {
        }

        protected UpdateUsbDevice(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator, IRetrieveUpdateFileService retrieveUpdateFileService)
        {
            DeviceInformation = deviceInformation;
            SerialPortCommunicator = serialPortCommunicator;
            RetrieveUpdateFileService = retrieveUpdateFileService;
            SerialPortCommunicator.MessageReceived += MessageReceived;
        }

        public event EventHandler<UpdateCompleteEventArgs> UpdateComplete;
        public event EventHandler<UpdateProgressChangedEventArgs> UpdateProgressChanged;

        public IDeviceSoftwareInformation DeviceInformation { get; private set; }

        public DeviceType DeviceType => DeviceInformation.DeviceType;

        public bool IsUpdating { get; protected set; }

        protected ISerialPortCommunicator SerialPortCommunicator { get; }

        protected IRetrieveUpdateFileService RetrieveUpdateFileService { get; }

        protected List<string> BootloaderUpdates { get; private set; } = new List<string>();

        protected List<string> ApplicationUpdates { get; private set; } = new List<string>();

        protected string NextUpdateFilePath { get; private set; }

        protected double LastProgressReported { get; private set; }

        /// <summary>
        /// The updater for the device of the context, or null when its type cannot be updated.
        /// </summary>
        public static UpdateUsbDevice Factory(IUpdateUsbDeviceFactoryContext context)
        {
            if (!context.UpdatableDeviceType)
            {
                return null;
            }

            var deviceType = context.DeviceSoftwareInformation.DeviceType;
            if (deviceType == DeviceType.CCM)
            {
                return new UpdateCcmDevice(context);
            }

            if (deviceType.HasAttribute(typeof(GunCore)))
            {
                return new UpdateCoreDevice(context);
            }

            if (deviceType.HasAttribute(typeof(IntelHex)))
            {
                return new UpdateHeroBlastDevice(context);
            }

            return new UpdateStandardUsbDevice(context.DeviceSoftwareInformation, context.SerialPortCommunicator);
        }

        /// <summary>
        /// Applies every newer file; with none, UpdateComplete is raised at once.
        /// </summary>
        public void Update()
        {
            BootloaderUpdates = (RetrieveUpdateFileService.GetLatestBootloaderFilePaths(DeviceInformation) ?? Enumerable.Empty<string>()).ToList();
            ApplicationUpdates = (RetrieveUpdateFileService.GetLatestSoftwareFilePaths(DeviceInformation) ?? Enumerable.Empty<string>()).ToList();
            _totalUpdateCount = BootloaderUpdates.Count + ApplicationUpdates.Count;
            _currentUpdateCount = 0;
            ExecuteUpdates();
        }

        /// <summary>
        /// Sets the device to another type. On an acknowledged change the device information
        /// takes the new type; UpdateComplete is raised either way.
        /// </summary>
        public virtual void Convert(DeviceType deviceType)
        {
            IsUpdating = true;
            FireUpdateProgressChanged(0);
            var result = SerialPortCommunicator.SendCommand(new ServerSetDeviceType(SerialPortCommunicator, deviceType));
            if (result != null && result.Success)
            {
                UpdateDeviceInformation(new CustomDeviceInformation(DeviceInformation) { DeviceType = deviceType });
            }

            IsUpdating = false;
            FireUpdateComplete();
        }

        protected virtual void ExecuteUpdates()
        {
            NextUpdateFilePath = GetNextUpdateFile();
            if (NextUpdateFilePath == null)
            {
                IsUpdating = false;
                FireUpdateComplete();
                return;
            }

            IsUpdating = true;
            _currentUpdateCount++;
            SetMessageFactory();
            FireUpdateProgressChanged(0);
            StartNextUpdate();
        }

        /// <summary>
        /// Bootloaders go before applications.
        /// </summary>
        protected virtual string GetNextUpdateFile()
        {
            return BootloaderUpdates.FirstOrDefault() ?? ApplicationUpdates.FirstOrDefault();
        }

        protected abstract void SetMessageFactory();

        protected abstract void StartNextUpdate();

        protected abstract void MessageReceived(ISerialMessage serialMessage);

        /// <summary>
        /// Called by the subclass when the current file is applied.
        /// </summary>
        protected void CurrentUpdateComplete()
        {
            BootloaderUpdates.Remove(NextUpdateFilePath);
            ApplicationUpdates.Remove(NextUpdateFilePath);
            FireUpdateProgressChanged(1);
            ExecuteUpdates();
        }

        protected void UpdateDeviceInformation(IDeviceSoftwareInformation deviceInformation)
        {
            DeviceInformation = deviceInformation;
        }

        protected void FireUpdateProgressChanged(double updateProgressPercent)
        {
            LastProgressReported = updateProgressPercent;
            UpdateProgressChanged?.Invoke(this, new UpdateProgressChangedEventArgs(updateProgressPercent, _currentUpdateCount, _totalUpdateCount, IsUpdating));
        }

        protected virtual void FireUpdateComplete()
        {
            UpdateComplete?.Invoke(this, new UpdateCompleteEventArgs(DeviceInformation, IsUpdating));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;
            _disposed = true;
            if (disposing)
            {
                SerialPortCommunicator.MessageReceived -= MessageReceived;
            }
        }
    }
}
