/*
 * Updates a CCM radio module over a serial port by sending an OEM image block by block.
 * StartNextUpdate queues SendUpdateFile on the thread pool. That method loads the file at
 * NextUpdateFilePath, asks the module to enter command mode and then the bootloader, and sends
 * each block, waiting for a bootloader acknowledgement after each one. MessageReceived runs as
 * replies arrive and sets the AutoResetEvents that the sending thread waits on. A valid version
 * response ends the current update. Progress rises from 0.005 through 0.02 during setup and
 * reaches at most 0.97 during the transfer.
 */
using System;
using System.Threading;
using PelbeNo.Common.Exceptions;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class UpdateCcmDevice : UpdateUsbDevice
    {
        /// <summary>
        /// Wait times are in milliseconds.
        /// </summary>
        private const int CommandWaitTime = 500;
        private const int CcmResponseWait = 1600;
        private const int FirmwareDefaultBaudRate = 9600;
        private const int UpdateBaudRate = 38400;

        /// <summary>
        /// These events are set by the reply handlers and waited on by the sending thread.
        /// ResetAutoResets clears old signals before each file so a late reply from an earlier step
        /// cannot satisfy a new wait.
        /// </summary>
        private readonly AutoResetEvent _softwareAckAutoReset = new AutoResetEvent(false);
        private readonly AutoResetEvent _bootloaderAckAutoReset = new AutoResetEvent(false);
        private readonly AutoResetEvent _versionAutoReset = new AutoResetEvent(false);
        private OemImageParser _oemImageParser;

        public UpdateCcmDevice(IUpdateUsbDeviceFactoryContext updateUsbDeviceFactoryContext)
            : base(updateUsbDeviceFactoryContext.DeviceSoftwareInformation, updateUsbDeviceFactoryContext.SerialPortCommunicator)
        {
            MessageFactory = new CcmMessageFactory(updateUsbDeviceFactoryContext.SerialPortCommunicator);
        }

        public UpdateCcmDevice(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator)
            : base(deviceInformation, serialPortCommunicator)
        {
            MessageFactory = new CcmMessageFactory(serialPortCommunicator);
        }

        public CcmMessageFactory MessageFactory { get; set; }

        protected override void SetMessageFactory()
        {
            SerialPortCommunicator.ChangeMessageFactory(MessageFactory);
        }

        protected override void StartNextUpdate()
        {
            FireUpdateProgressChanged(0.005);
            // The transfer blocks on sleeps and event waits, so it runs on a pool thread and this
            // method returns at once.
            ThreadPool.QueueUserWorkItem(s => SendUpdateFile());
        }

        private void SendUpdateFile()
        {
            LoadImageParser();
            ResetAutoResets();

            FireUpdateProgressChanged(0.01);
            // The bootloader is entered only if command mode was acknowledged. In either case the
            // block transfer below goes ahead after the wait.
            if (EnterCommandMode(0.01, 0.015))
            {
                 EnterBootloader(0.015, 0.02);
            }

            Thread.Sleep(CommandWaitTime);

            // Buffered serial data is dropped before the first block is sent.
            MessageFactory.ClearBuffer();
            bool endOfFile = false;
            bool timeout = false;

            while (!endOfFile && !timeout)
            {
                // Blocks come in pairs: a data block, then a one-byte 0x55 block that the
                // exception text calls the bootloader ack. An empty block marks the end of the
                // image.
                byte[] pageBuffer = _oemImageParser.GetNextBlock();
                if (pageBuffer.Length == 0)
                {
                    endOfFile = true;
                }
                else
                {
                    byte[] verifyPage = _oemImageParser.GetNextBlock();
                    if (verifyPage.Length != 1 || verifyPage[0] != 0x55)
                    {
                        throw new InvalidOperationException("VERIFY BLOCK IS NOT BOOTLOADER ACK. WE ARE NOT PREPARED TO HANDLE THIS.");
                    }

                    MessageFactory.SendCommand(new ServerWriteZigbeeFirmwareBlock(SerialPortCommunicator, pageBuffer));
                    // Each block waits up to 4000 ms for a bootloader ack. On timeout the loop
                    // stops quietly and the remaining blocks are not sent.
                    if (!_bootloaderAckAutoReset.WaitOne(4000))
                    {
                        timeout = true;
                    }
                    else
                    {
                        // The parser position p is scaled to 0.95 and shifted past the 0.02 used
                        // by setup; p = 0.5 gives 0.495.
                        FireUpdateProgressChanged((_oemImageParser.GetCurrentPositionPercentage() * 0.95D) + 0.02D);
                    }
                }
            }

            // DTR is dropped after the loop whether it ended at the end of the image or on a
            // timeout.
            SerialPortCommunicator.SetDTR(false);
        }

        private void ResetAutoResets()
        {
            _softwareAckAutoReset.Reset();
            _bootloaderAckAutoReset.Reset();
            _versionAutoReset.Reset();
        }

        private bool EnterBootloader(double progressFrom, double progressTo)
        {
            // The software ack is waited for up to 500 ms, and its result is not used. Then DTR is
            // raised, RTS is lowered and a break is held for about 400 ms before the verify
            // command. The method returns true only if a bootloader ack arrives within 500 ms.
            MessageFactory.SendCommand(new ServerEnterZigbeeBootloader(SerialPortCommunicator));
            _softwareAckAutoReset.WaitOne(CommandWaitTime);
            SerialPortCommunicator.SetDTR(true);
            SerialPortCommunicator.SetRTS(false);
            SerialPortCommunicator.SetBreak(true);

            SleepAndUpdateProgress(400, progressFrom, progressTo);

            SerialPortCommunicator.SetBreak(false);
            MessageFactory.SendCommand(new ServerVerifyZigbeeBootloader(SerialPortCommunicator));
            return _bootloaderAckAutoReset.WaitOne(CommandWaitTime);
        }

        private bool EnterCommandMode(double progressFrom, double progressTo)
        {
            // The 1600 ms wait passes in 100 ms progress steps before the command is sent. The
            // same interval is then the limit for the acknowledgement.
            SleepAndUpdateProgress(CcmResponseWait, progressFrom, progressTo);

            MessageFactory.SendCommand(new ServerEnterCommandModuleSettings(SerialPortCommunicator));
            return _softwareAckAutoReset.WaitOne(CcmResponseWait);
        }

        private void LoadImageParser()
        {
            _oemImageParser = OemImageParser.Factory(NextUpdateFilePath);
            _oemImageParser.SetStartBlock();
        }

        private void SleepAndUpdateProgress(double sleepTime, double progressFrom, double progresTo)
        {
            // Math.Round rounds halves to even, so 1600 ms gives round(16.5) = 16 steps and 400 ms
            // gives round(4.5) = 4 steps, each sleeping 100 ms.
            int steps = ((int)Math.Round((sleepTime / 100.0D) + 0.5));
            double progressSteps = (progresTo - progressFrom) / steps;
            double currentProgress = progressFrom;

            for (int i = 0; i < steps; i++)
            {
                FireUpdateProgressChanged(currentProgress);
                Thread.Sleep(100);
                currentProgress += progressSteps;
            }

            // The last report snaps to progresTo, so any rounding in the steps does not leave
            // progress short.
            FireUpdateProgressChanged(progresTo);
        }

        protected override void MessageReceived(ISerialMessage message)
        {
            // Each cast yields null unless the message has that handler's type, so only the
            // matching handler acts.
            HandleCcmAck(message as ClientAcknowledgeCommandModuleSettings);
            HandleBootloaderAck(message as ClientZigbeeBootloaderAck);
            HandleCcmVersion(message as ClientZigbeeVersionResponse);
        }

        private void HandleCcmVersion(ClientZigbeeVersionResponse message)
        {
            // A valid version reply marks the end of the update: it clears IsUpdating, stores the
            // reported information, and calls CurrentUpdateComplete.
            if (message == null || !message.IsValidAcknowledgement) return;
            _versionAutoReset.Set();
            IsUpdating = false;
            UpdateDeviceInformation(message);
            CurrentUpdateComplete();
        }

        private void HandleBootloaderAck(ClientZigbeeBootloaderAck message)
        {
            // Any bootloader ack message sets the event; unlike the other two handlers, it does
            // not check IsValidAcknowledgement.
            if (message == null) return;
            _bootloaderAckAutoReset.Set();
        }

        private void HandleCcmAck(ClientAcknowledgeCommandModuleSettings message)
        {
            if (message == null || !message.IsValidAcknowledgement) return;
            _softwareAckAutoReset.Set();
        }
    }
}
