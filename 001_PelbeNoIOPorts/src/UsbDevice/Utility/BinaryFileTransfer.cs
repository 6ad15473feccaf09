using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Sends a file over the serial communicator in binary packets, checks its MD5 against the
    /// device, asks the device to write it to WriteTarget and reports progress from 0 to 1.
    /// </summary>
    public class BinaryFileTransfer
    {
        private readonly string _filePath;
        private readonly byte[] _fileBytes;
        private readonly byte[] _fileHash;
        private readonly ISerialPortCommunicator _communicator;
        private readonly IEventHub _eventHub;
        public readonly FileTransferWriteTarget WriteTarget;
        private readonly Action<double> _updateProgress;
        private readonly Action _updateComplete;

        /// <summary>
        /// Set by device replies on event-hub threads and read by Start while it waits on the reset
        /// events.
        /// </summary>
        private int InfoPacketSize;
        private int CurrentFileAddress;
        private int InfoMemorySize;
        /// <summary>
        /// Payload per packet is the device's max payload minus this header, e.g. 64 - 10 = 54
        /// bytes.
        /// </summary>
        private const int PacketHeaderSize = 10;

        private readonly AutoResetEvent _infoResetEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent _hashResetEvent = new AutoResetEvent(false);
        private readonly AutoResetEvent _subTransferResetEvent = new AutoResetEvent(false);
        private readonly ManualResetEvent _writeRequestResetEvent = new ManualResetEvent(false);

        private double _currentSubTransferPercent;

        public BinaryFileTransfer(string filePath, ISerialPortCommunicator communicator, IEventHub eventHub, FileTransferWriteTarget target,
            Action<double> updateProgress, Action updateComplete)
        {
            _filePath = filePath;
            _fileBytes = File.ReadAllBytes(_filePath);
            _communicator = communicator;
            _eventHub = eventHub;
            WriteTarget = target;
            _updateProgress = updateProgress;
            _updateComplete = updateComplete;

            using (var md5 = MD5.Create())
                _fileHash = md5.ComputeHash(_fileBytes);
        }

        /// <summary>
        /// Blocks for the whole transfer. It returns false even on success; failures are thrown.
        /// The finally block always leaves binary mode, resets some targets and reports completion.
        /// </summary>
        public bool Start()
        {
            try
            {
                var isGraphicsDevice = WriteTarget == FileTransferWriteTarget.Graphics_Bootloader || WriteTarget == FileTransferWriteTarget.Graphics_External_Flash || WriteTarget == FileTransferWriteTarget.Graphics_Application;

                // Divide up the progress percent if graphics device, 40% for the byte transfer and 40% for the subtransfer,
                // If core device, then only 80% for byte transfer.
                var totalFileTransferProgress = isGraphicsDevice ? 0.4 : 0.8;
                var targetFileTransferProgress = 0.4;
                var currentFileTransferProgress = 0.01D;
                _updateProgress(currentFileTransferProgress);

                //Request to enter BinaryFileTransfer mode.
                var serverInterfaceCommand = new ServerInterfaceCommand(_communicator, "iknowwhatiamdoing").Send();
                if (!serverInterfaceCommand.Success)
                    return false;

                //Give some time to switch modes
                SetSubscriptions(true);
                Thread.Sleep(2000);

                //Request the transfer information (buffer size, current file address, etc).
                new ServerRequestBinaryPacket(_communicator, BinaryCommandType.FileTransferInfo).Send();
                if (!_infoResetEvent.WaitOne(15000))
                    throw new TimeoutException(string.Format("{0} UPDATE FAILED: TIMEOUT waiting for filetransferinfo.", WriteTarget));
                // The file must fit in the memory size the device reports.
                if (InfoMemorySize < _fileBytes.Length)
                    throw new Exception(string.Format("{0} UPDATE FAILED: FILE SIZE EXCEEDED - {1}.", WriteTarget, _filePath));

                //Init file transfer
                new ServerFileTransferInitiate(_communicator, CurrentFileAddress, _fileBytes.Length).Send();
                Thread.Sleep(3000);

                //Download each packet and check for missed and update progress
                var packetSize = InfoPacketSize - PacketHeaderSize;
                // A missed-packet reply can move CurrentFileAddress back during the loop, so the
                // loop resends from there.
                while (CurrentFileAddress < _fileBytes.Length)
                {
                    var transferLength = Math.Min(packetSize, _fileBytes.Length - CurrentFileAddress);
                    var transferBytes = new byte[transferLength];
                    Array.Copy(_fileBytes, CurrentFileAddress, transferBytes, 0, transferLength);
                    new ServerFileTransferMessage(_communicator, CurrentFileAddress, transferBytes).Send();

                    //Update the progress percent (every period of packets)
                    if (CurrentFileAddress/transferLength%50 == 0)
                    {
                        currentFileTransferProgress = Math.Min(Math.Max(currentFileTransferProgress, (double) CurrentFileAddress/_fileBytes.Length*totalFileTransferProgress),totalFileTransferProgress);
                        _updateProgress(currentFileTransferProgress);
                    }

                    CurrentFileAddress += transferLength;
                }

                //Request the hash, then determine if the file to be written matched the received file.
                new ServerFileTransferRequestHash(_communicator, 0, _fileBytes.Length).Send();
                // The wait result is ignored; a mismatch throws inside the hash handler, not here.
                _hashResetEvent.WaitOne(10000);

                //Ask for the device to copy from eflash to flash
                new ServerFileTransferWriteRequest(_communicator, 0, 0, _fileBytes.Length, WriteTarget, _fileHash).Send();

                //Wait until subtransfer begins
                if (isGraphicsDevice)
                {
                    _subTransferResetEvent.WaitOne(10000);

                    //Track the progress of the subtransfer, (40% of the progress)
                    while (_currentSubTransferPercent < 1 && _subTransferResetEvent.WaitOne(1000))
                    {
                        currentFileTransferProgress = totalFileTransferProgress + _currentSubTransferPercent*targetFileTransferProgress;
                        _updateProgress(currentFileTransferProgress);
                    }
                }

                //Wait for the write to complete, last 20% of the progress. (~30 seconds)
                currentFileTransferProgress = 0.8;
                // Adds 0.1% every 250 ms up to 95% while waiting, then waits up to two more
                // minutes for the write status.
                while (currentFileTransferProgress < 0.95 && !_writeRequestResetEvent.WaitOne(250))
                {
                    currentFileTransferProgress = Math.Min(0.95, currentFileTransferProgress + 0.001);
                    _updateProgress(currentFileTransferProgress);
                }

                if (!_writeRequestResetEvent.WaitOne(120000))
                    throw new TimeoutException(string.Format("{0} UPDATE FAILED: TIMEOUT waiting for WriteRequest", WriteTarget));

                //Set progress to 95% at which point the reset will occur.
                _updateProgress(0.95);

                //Wait for cleanup, the subtransfer may have completed before the main transfer
                Thread.Sleep(3000);
            }
            finally
            {
                //GO INTO YOUR HOLE
                new ServerFileTransferExitBinaryCommand(_communicator).Send();
                SetSubscriptions(false);

                // Let the server transition back into regular mode
                Thread.Sleep(2000);

                // For any core device, the device must be reset to restart in application mode.  Some device might not need a reset, but all return true for this property
                if (WriteTarget == FileTransferWriteTarget.Core_Bootloader || WriteTarget == FileTransferWriteTarget.Graphics_Bootloader || WriteTarget == FileTransferWriteTarget.CAN_Modem || WriteTarget == FileTransferWriteTarget.Graphics_External_Flash)
                {
                    new ServerReset(_communicator, SoftwareState.Application).Send();
                    // Wait some length of time after reset to allow device driver to reinstall
                    Thread.Sleep(10000);
                }

                _updateProgress(1);
                _updateComplete();
            }

            return false;
        }

        public void Stop()
        {
            new ServerFileTransferExitBinaryCommand(_communicator).Send();
        }

        private void SetSubscriptions(bool subscribing)
        {
            _eventHub.ChangeSubscription<ClientFileTransferInfo>(OnClientFileTransferInfo, subscribing);
            _eventHub.ChangeSubscription<ClientFileTransferMissed>(OnClientFileTransferMissed, subscribing);
            _eventHub.ChangeSubscription<ClientFileTransferHashResponse>(OnClientFileTransferHashResponse, subscribing);
            _eventHub.ChangeSubscription<ClientFileTransferWriteStatus>(OnClientFileTransferWriteStatus, subscribing);
        }

        private void OnClientFileTransferInfo(ClientFileTransferInfo info)
        {
            InfoMemorySize = info.MemorySize;
            InfoPacketSize = info.MaxPayloadLength;

            // A zero size would give a zero or negative payload size and stall the send loop, so
            // it is rejected.
            if (InfoMemorySize == 0 || InfoPacketSize == 0)
                throw new Exception("Error retrieving Memory/Packet size from ClientFileTransferInfo.");
            CurrentFileAddress = info.CurrentFileAddress;
            _infoResetEvent.Set();
        }

        private void OnClientFileTransferMissed(ClientFileTransferMissed miss)
        {
            CurrentFileAddress = miss.Address;
        }

        private void OnClientFileTransferHashResponse(ClientFileTransferHashResponse hashResponse)
        {
            if (!hashResponse.Hash.SequenceEqual(_fileHash))
                throw new Exception("HASH MISMATCH, _fileHash: " + string.Join(".", _fileHash) + ", hashResponse.Hash: " + string.Join(".", hashResponse.Hash));
            _hashResetEvent.Set();
        }

        private void OnClientFileTransferWriteStatus(ClientFileTransferWriteStatus writeStatus)
        {
            // Result code 0 means the write finished; any code other than the sub-transfer one
            // throws.
            if (writeStatus.ResultCode == 0)
            {
                _writeRequestResetEvent.Set();
            }
            else if (writeStatus.ResultCode == ClientFileTransferWriteStatus.StatusResultCode.Transfering_To_Sub)
            {
                // Fraction done, e.g. parameter 1500, flash address 1000 and length 2000 give
                // 0.25.
                _currentSubTransferPercent = ((double)writeStatus.Parameter - writeStatus.FlashAddress)/writeStatus.Length;
                _subTransferResetEvent.Set();
            }
            else
            {
                throw new Exception(string.Format("Error during client write, code: {0}, parameter: {1}.", writeStatus.ResultCode, writeStatus.Parameter));
            }
        }
    }
}
