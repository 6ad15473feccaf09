/*
 * Opens a Windows HID device from its device ID, reads its report lengths, and wraps the handle in
 * an overlapped FileStream. With read/write access, a loop of asynchronous reads runs: each report
 * goes to the subclass's CreateMessage, the result is raised through MessageReceived, and the next
 * read starts. An I/O or cancellation error ends the loop, raising LostPortConnection and
 * disposing. Mode changes send a feature report and a reset, then likewise raise
 * LostPortConnection and dispose.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
using PelbeNo.IO.Ports.UsbDevice.Hid.Structures;

namespace PelbeNo.IO.Ports.UsbDevice.Hid
{
    public abstract class HidCommunicator : IUsbHidCommunicator, IDisposable
    {
        private readonly FileStream _deviceStream;
        private readonly string _path;

        private Structures.Capabilities _hidpCaps;
        private IntPtr _deviceHandle = Kernel32Api.InvalidHandleValue;
        /// <summary>
        /// Starts true and is cleared by OpenFile when only the no-access open works; the
        /// constructor starts the read loop only while it stays true.
        /// </summary>
        private bool _isIceMode = true;
        private SecurityAttributes _securityAttributes = Kernel32Api.BuildSecurityAttributes();

        protected bool Disposed;

        protected HidCommunicator(string deviceId)
        {
            // Order matters: OpenFile needs the path, LoadCaps needs the open handle, and LoadCaps
            // must run before the stream is built because InputReportLength sizes the stream
            // buffer.
            _path = GetDevicePath(deviceId);
            OpenFile();
            LoadCaps();

            // The SafeFileHandle owns the raw handle, so disposing the stream also closes it;
            // isAsync true matches the overlapped open.
            var safeFileHandler = new SafeFileHandle(_deviceHandle, true);
            _deviceStream = new FileStream(safeFileHandler,
                FileAccess.ReadWrite,
                InputReportLength,
                true);

            if(_isIceMode )
                BeginAsyncRead();
        }

        private ushort FeatureReportLength
        {
            get { return _hidpCaps.FeatureReportByteLength; }
        }

        private ushort InputReportLength
        {
            get { return _hidpCaps.InputReportByteLength; }
        }

        public event EventHandler<HidDeviceConnectionEventArgs> LostPortConnection;

        public event Action<IUsbHidMessage> MessageReceived;

        public void ChangeToHidMode()
        {
            OpenFile();
            FeatureAccess.BuilChangeToHid(FeatureReportLength)
                .Execute(_deviceHandle);

            // After the mode report the reset report is sent, then listeners learn the port is
            // lost and this instance is disposed, so it cannot be reused.
            SendRestCommand();
            FireLostPortConnection();
            Dispose();
        }

        public void ChangeToKeyboardMode()
        {
            OpenFile();
            FeatureAccess.BuilChangeToKeyboard(FeatureReportLength)
                .Execute(_deviceHandle);

            SendRestCommand();
            FireLostPortConnection();
            Dispose();
        }

        /// <summary>
        /// Both HID_Keyboard and HID give a MagneticStripeReaderCommunicator; any exception while
        /// constructing it, such as failing to open the device, returns null. Other device types
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public static IUsbHidCommunicator Create(DeviceType deviceType, string deviceId)
        {
            switch (deviceType)
            {
                case DeviceType.HID_Keyboard:
                case DeviceType.HID:
                    try
                    {
                        return new MagneticStripeReaderCommunicator(deviceId);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
            }

            throw new ArgumentOutOfRangeException("deviceType");
        }

        private void BeginAsyncRead()
        {
            var buffer = new byte[InputReportLength];
            _deviceStream.BeginRead(buffer, 0, InputReportLength, ReadCompleted, buffer);
        }

        private void FireLostPortConnection()
        {
            var eventArgs = new HidDeviceConnectionEventArgs(this, false);
            var handle = LostPortConnection;
            if (handle != null)
                handle(this, eventArgs);
        }

        private string GetDevicePath(string deviceId)
        {
            // Example: ID HID\VID_1234&PID_5678\7&AB becomes
            // \\?\HID#VID_1234&PID_5678#7&AB#{guid}, with every backslash turned into '#' and
            // HidApi.HidGuid appended in braces.
            deviceId = deviceId.Replace("\\", "#");
            // ReSharper disable once UseStringInterpolation
            return string.Format("\\\\?\\{0}#{{{1}}}", deviceId, HidApi.HidGuid);
        }

        private void LoadCaps()
        {
            using (var capabilityAccess = new CapabilityAccess(_deviceHandle))
            {
                if (!capabilityAccess.HidP_GetCaps(ref _hidpCaps))
                    throw new ArgumentException();
            }
        }

        private void OnMessageReceived(IUsbHidMessage obj)
        {
            var handle = MessageReceived;
            if (handle != null)
                handle(obj);
        }

        private void OpenFile()
        {
            // Up to three rounds, each trying read/write access and then no access, sleeping 250
            // ms after both fail; after three failed rounds (750 ms of waiting) it throws
            // ArgumentException.
            var tries = 0;
            while (tries++ < 3)
            {
                if (_deviceHandle != Kernel32Api.InvalidHandleValue)
                    return;

                _deviceHandle = Kernel32Api.CreateFileA(_path, 
                    EFileAccess.GenericReadOrWrite, 
                    EFileShare.ReadOrWrite, 
                    ref _securityAttributes,
                    EFileMode.OpenExisting, 
                    EFileAttributes.Overlapped, 
                    IntPtr.Zero);

                if (_deviceHandle != Kernel32Api.InvalidHandleValue)
                    return;

                // Once cleared, _isIceMode stays false even if a later round then opens with
                // read/write access, so no read loop is started.
                _isIceMode = false;

                _deviceHandle = Kernel32Api.CreateFileA(_path,
                    EFileAccess.GenericNoAccess,
                    EFileShare.ReadOrWrite,
                    ref _securityAttributes,
                    EFileMode.OpenExisting,
                    EFileAttributes.Overlapped,
                    IntPtr.Zero);

                if (_deviceHandle != Kernel32Api.InvalidHandleValue)
                    return;

                Thread.Sleep(250);
            }

            throw new ArgumentException();
        }

        private void ReadCompleted(IAsyncResult iResult)
        {
            var buffer = (byte[])iResult.AsyncState;
            try
            {
                _deviceStream.EndRead(iResult);

                try
                {
                    var message = CreateMessage(buffer);
                    OnMessageReceived(message);
                }
                finally
                {
                    // Restarting in finally keeps the read loop going even when CreateMessage or a
                    // MessageReceived handler throws.
                    BeginAsyncRead();
                }
            }
            catch (IOException)
            {
                ThreadPool.QueueUserWorkItem(s =>
                {
                    FireLostPortConnection();
                    Dispose();
                });
            }
            catch (OperationCanceledException)
            {
                ThreadPool.QueueUserWorkItem(s =>
                {
                    FireLostPortConnection();
                    Dispose();
                });
            }
        }

        protected abstract IUsbHidMessage CreateMessage(byte[] readBuffer);

        private void SendRestCommand()
        {
            // reset the device
            FeatureAccess.BuildReset(FeatureReportLength).Execute(_deviceHandle);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The lock and the Disposed flag make every Dispose call after the first do nothing,
            // such as when the read-failure path and a mode change both dispose.
            lock (this)
            {
                if (Disposed)
                    return;
                if (disposing && _deviceStream != null)
                    _deviceStream.Dispose();
                Disposed = true;
            }
        }
    }
}
