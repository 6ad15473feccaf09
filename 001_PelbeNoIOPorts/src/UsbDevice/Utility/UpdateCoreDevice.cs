/*
 * Updates the firmware and stored data of core devices connected over a serial port. The steps for
 * each file are chosen by its extension and the device type. Erase, write, verify and similar
 * steps run on thread-pool threads as blocking request/response exchanges: a command is sent, then
 * the thread waits on one shared AutoResetEvent. Event-hub handlers filter messages by COM port,
 * store the reply in a field and signal that event. Some files are instead handed to a
 * BinaryFileTransfer with progress and completion callbacks. The starting version captured in
 * ExecuteUpdates decides which kind of update file GetNextUpdateFile returns first.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Updater for core devices. Every multi-step update path reports progress through
    /// FireUpdateProgressChanged. The threaded paths call CurrentUpdateComplete in a finally block;
    /// binary transfers receive it as a callback.
    /// </summary>
    public class UpdateCoreDevice : UpdateUsbDevice
    {
        /// <summary>
        /// Timeout in milliseconds for every WaitOne on a device reply in this class, so each
        /// unanswered command costs at most 3.5 seconds before it is treated as failed.
        /// </summary>
        private const int DefaultWaitTime = 3500;
        /// <summary>
        /// The single signal shared by all exchanges. The signal does not say which message
        /// arrived, so every wait is paired with a check of the specific response field that step
        /// expects.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        private readonly CustomDeviceInformation _customDeviceInformation;
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
        private readonly IrSmgMessageFactory _irSmgMessageFactory;
        private readonly INotificationService _notificationService = Container.GetObject<INotificationService>();
        /// <summary>
        /// Each response field below holds the latest reply of its type from this device's port. It
        /// is null until one arrives, and the Init methods set it back to null before an update.
        /// </summary>
        private ClientEraseSpifiSectorResponse _clientEraseSpifiSectorResponse;
        private ClientHeroBlastApplicationEraseSectorResponse _clientHeroBlastApplicationEraseSectorResponse;
        private ClientHeroBlastApplicationVerifyResponse _clientHeroBlastApplicationVerifyResponse;
        private ClientHeroBlastApplicationWriteResponse _clientHeroBlastApplicationWriteResponse;
        private ClientHeroBlastBootloaderStartResponse _clientHeroBlastBootloaderStartResponse;
        private ClientAcknowledgeDeviceTypeSet _clientAcknowledgeDeviceTypeSet;
        private ClientCoreDeviceTypeMessage _clientCoreDeviceTypeMessage;
        private ClientHeroBlastChangeMemoryModeResponse _clientHeroBlastChangeMemoryModeResponse;
        private ClientHeroBlastWriteSpifiResponse _clientHeroBlastWriteSpifiResponse;
        private ClientIrSmgApplicationStartResponse _clientIrSmgApplicationStartResponse;
        private ClientCoreGraphicsConsoleResponse _clientCoreGraphicsConsoleResponse;
        private ClientCoreGraphicsBootloaderStartResponse _clientCoreGraphicsBootloaderStartResponse;

        /// <summary>
        /// Gate for the start-response handler. It is true only while StartApplication is waiting,
        /// so start acknowledgements that arrive at other times are dropped.
        /// </summary>
        private bool _updatingApplication;
        /// <summary>
        /// Set in ExecuteUpdates from the device's software version string and compared against
        /// fixed versions in GetNextUpdateFile.
        /// </summary>
        private Version _startingSoftwareVersion;

        /// <summary>
        /// Wraps the device information in a CustomDeviceInformation so version fields can be
        /// written as updates proceed. It builds the message factory for the communicator's port
        /// and subscribes all response handlers at once, so replies can be captured from then on.
        /// </summary>
        public UpdateCoreDevice(IUpdateUsbDeviceFactoryContext updateUsbDeviceFactoryContext) :
            base(updateUsbDeviceFactoryContext.DeviceSoftwareInformation, updateUsbDeviceFactoryContext.SerialPortCommunicator)
        {
            _customDeviceInformation = new CustomDeviceInformation(DeviceInformation);
            _irSmgMessageFactory = new IrSmgMessageFactory(updateUsbDeviceFactoryContext.SerialPortCommunicator.ComPort);
            UpdateDeviceInformation(_customDeviceInformation);
            ChangeEventHubSubscription(true);
        }

        /// <summary>
        /// Same setup as the other constructor. Here the port is read through the base class's
        /// SerialPortCommunicator property, and the retrieve-update-file service is passed on to
        /// the base.
        /// </summary>
        public UpdateCoreDevice(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator, IRetrieveUpdateFileService retrieveUpdateFileService) :
            base(deviceInformation, serialPortCommunicator, retrieveUpdateFileService)
        {
            _customDeviceInformation = new CustomDeviceInformation(DeviceInformation);
            _irSmgMessageFactory = new IrSmgMessageFactory(SerialPortCommunicator.ComPort);
            UpdateDeviceInformation(_customDeviceInformation);
            ChangeEventHubSubscription(true);
        }

        /// <summary>
        /// Each success property below returns false while its response field is null. A reply that
        /// has not arrived, or was cleared by an Init method, therefore counts as failure.
        /// </summary>
        private bool IsMemoryEnabled
        {
            get { return _clientHeroBlastChangeMemoryModeResponse?.IsMemoryEnabled ?? false; }
        }

        private bool IsEraseSectorSuccessful
        {
            get { return _clientHeroBlastApplicationEraseSectorResponse?.WasSuccess ?? false; }
        }

        private bool IsEraseSpifiSectorSuccessful
        {
            get { return _clientEraseSpifiSectorResponse?.IsSuccess ?? false; }
        }

        private bool IsSpifiWriteMemorySuccessful
        {
            get { return _clientHeroBlastWriteSpifiResponse?.WasSucess ?? false; }
        }

        private bool IsStartBootloaderSuccessful
        {
            get { return _clientHeroBlastBootloaderStartResponse?.IsValidAcknowledgement ?? false; }
        }

        /// <summary>
        /// Read by StartApplication and by the polling loop in UpdateApplicationThread; its field
        /// is only filled while _updatingApplication is true.
        /// </summary>
        private bool IsStartSuccessful
        {
            get { return _clientIrSmgApplicationStartResponse?.IsValidAcknowledgement ?? false; }
        }

        private bool IsVerifySuccessful
        {
            get { return _clientHeroBlastApplicationVerifyResponse?.WasSuccess ?? false; }
        }

        private bool IsWriteSuccessful
        {
            get { return _clientHeroBlastApplicationWriteResponse?.WasSuccess ?? false; }
        }

        private bool IsGraphicsConsoleSuccessful
        {
            get { return _clientCoreGraphicsConsoleResponse?.WasSuccess ?? false; }
        }

        private bool IsStartGraphicsBootloaderSuccessful
        {
            get { return _clientCoreGraphicsBootloaderStartResponse?.IsValidAcknowledgement ?? false; }
        }

        /// <summary>
        /// Left empty: replies for this updater arrive through the event-hub subscriptions instead.
        /// </summary>
        protected override void MessageReceived(ISerialMessage serialMessage)
        {
        }

        /// <summary>
        /// Captures the version before the base run starts, so GetNextUpdateFile compares against
        /// the version the device had at the start even after SoftwareVersion is overwritten by an
        /// update.
        /// </summary>
        protected override void ExecuteUpdates()
        {
            _startingSoftwareVersion = _customDeviceInformation.SoftwareVersion.ToVersionWithModifier();
            base.ExecuteUpdates();
        }
        
        /// <summary>
        /// Application files come first for IrSmgCoreDevice below 0.54.0 and NXTDev_IR2UsbStick
        /// below 1.97.0; all other cases take bootloader files first. For example, an
        /// IrSmgCoreDevice at 0.53.9 with both lists filled gets the first application file, and at
        /// 0.54.0 it gets the first bootloader file. The result is null when both lists are empty.
        /// </summary>
        protected override string GetNextUpdateFile()
        {
            // Hacky, but fixes an update bug by pushing an application update only if appropriate. 
            return DeviceType == DeviceType.IrSmgCoreDevice && _startingSoftwareVersion < new Version(0, 54, 0) ?
                ApplicationUpdates.FirstOrDefault() ?? BootloaderUpdates.FirstOrDefault() :
                DeviceType == DeviceType.NXTDev_IR2UsbStick && _startingSoftwareVersion < new Version(1, 97, 0) ?
                    ApplicationUpdates.FirstOrDefault() ?? BootloaderUpdates.FirstOrDefault() :
                    BootloaderUpdates.FirstOrDefault() ?? ApplicationUpdates.FirstOrDefault(); // default behavior for all other products.
            
        }

        /// <summary>
        /// Installs the IrSmg message factory created for this port on the communicator.
        /// </summary>
        protected override void SetMessageFactory()
        {
            SerialPortCommunicator.ChangeMessageFactory(_irSmgMessageFactory);
        }

        protected override void StartNextUpdate()
        {
            // Path.GetExtension keeps the leading dot, and the comparisons below are
            // case-sensitive, so ".GCMA" matches no branch.
            var extension = Path.GetExtension(NextUpdateFilePath);
            // Takes the text after the last backslash, or the whole path when there is none. For
            // example, "C:\fw\Core Graphics Application.i32hex" gives "Core Graphics
            // Application.i32hex". Forward slashes are not treated as separators.
            var fileNameOnly = NextUpdateFilePath.Substring(NextUpdateFilePath.LastIndexOf(@"\", StringComparison.Ordinal) > 0
                ? NextUpdateFilePath.LastIndexOf(@"\", StringComparison.Ordinal) + 1
                : 0);

            // Case-sensitive substring tests on the file name. They only affect the .i32hex
            // branches used for devices other than IrSmgCoreDevice.
            var isGraphicsApplication = fileNameOnly.Contains("Graphics");
            var isApplication = fileNameOnly.Contains("Application");

            // IrSmgCoreDevice files are dispatched by extension alone. The .gcma and .gcga files
            // start threaded updates and return early; the other listed extensions pick a
            // binary-transfer target.
            if (DeviceType == DeviceType.IrSmgCoreDevice)
            {
                FileTransferWriteTarget target = FileTransferWriteTarget.Invalid;
                switch (extension)
                {
                case ".gcma":
                    UpdateApplication();
                        // The version is written as soon as the thread is queued, before flashing
                        // finishes. UpdateApplicationThread writes it again after a successful
                        // start.
                        _customDeviceInformation.SoftwareVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();
                    return;
                case ".gcga":
                    UpdateGraphicsApplication();
                        _customDeviceInformation.GraphicsApplicationVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();
                    return;
                case ".gcmb":
                     target = FileTransferWriteTarget.Core_Bootloader;
                    break;
                case ".gcmi":
                     target = FileTransferWriteTarget.Core_External_Flash;
                    break;
                case ".gcgb":
                     target = FileTransferWriteTarget.Graphics_Bootloader;
                    break;
                case ".gcgi":
                     target = FileTransferWriteTarget.Graphics_External_Flash;
                    break;
                case ".gcca":
                     target = FileTransferWriteTarget.CAN_Modem;
                    break;
                }

                // Any extension not listed in the switch, such as .gca or .i32hex, leaves the
                // target Invalid and ends in the exception below.
                if (target != FileTransferWriteTarget.Invalid)
               {
                    // The transfer reports progress and completion through the passed callbacks.
                    // The matching version field is updated right after the transfer is queued,
                    // not when it ends.
                    var updater = new BinaryFileTransfer(NextUpdateFilePath, SerialPortCommunicator, _eventHub, target, FireUpdateProgressChanged, CurrentUpdateComplete);
                    StartBinaryFileTransfer(updater);
                    UpdateFileVersion(target, NextUpdateFilePath);
                }
                else
                {
                    throw new IoPortsException($@"INVALID UPDATE FILE: {NextUpdateFilePath}");
                }
            }
            else if (".gcmb".Equals(extension) || ".scmb".Equals(extension))
            {
                var updater = new BinaryFileTransfer(NextUpdateFilePath, SerialPortCommunicator, _eventHub, FileTransferWriteTarget.Core_Bootloader, FireUpdateProgressChanged, CurrentUpdateComplete);
                StartBinaryFileTransfer(updater);

                    _customDeviceInformation.BootloaderVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();
            }
            else if (".i32hex".Equals(extension) && !isGraphicsApplication || ".gcma".Equals(extension) || ".scma".Equals(extension))
            {
                UpdateApplication();
            }
            else if (".i32hex".Equals(extension) && isGraphicsApplication && isApplication)
            {
                UpdateGraphicsApplication();
            }
            else if (".gca".Equals(extension))
            {
                UpdateAudio();
            }
            else if (".gcmi".Equals(extension))
            {
                // Core external flash images record their version as AudioVersion, matching the
                // Core_External_Flash case in UpdateFileVersion.
                var updater = new BinaryFileTransfer(NextUpdateFilePath, SerialPortCommunicator, _eventHub, FileTransferWriteTarget.Core_External_Flash, FireUpdateProgressChanged, CurrentUpdateComplete);
                StartBinaryFileTransfer(updater);
                    _customDeviceInformation.AudioVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();
            }
            else if (".gcgi".Equals(extension))
            {
                // For these devices, .gcgi files are written page by page through the graphics
                // console instead of by binary transfer.
                UpdateGraphicsSpifi();
            }
            else
            {
                throw new IoPortsException($"EXTENSION NOT SUPPORTED: {extension}");
            }
        }

        /// <summary>
        /// Runs the transfer on a thread-pool thread and returns at once. Any exception from Start
        /// is caught there and shown as an error notification, so it never reaches the caller. The
        /// success notice is shown only after Start returns normally.
        /// </summary>
        private void StartBinaryFileTransfer(BinaryFileTransfer updater)
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    updater.Start();
                    _notificationService?.Success($"Update success: {updater.WriteTarget}!");
                }
                catch (Exception ex)
                {
                    _notificationService?.Error(ex.Message);
                }
            });
        }

        /// <summary>
        /// Maps a binary-transfer target to the version field it updates, using the version parsed
        /// from the file path. Invalid, Core_Application and Graphics_Application change nothing.
        /// </summary>
        private void UpdateFileVersion(FileTransferWriteTarget target, string updateFilePath)
        {
            var version = VersionValidationUtility.ParseFileVersion(updateFilePath).ToStringWithModifier();

            switch (target)
            { 
                case FileTransferWriteTarget.Invalid:
                    break;
                case FileTransferWriteTarget.Core_Bootloader:
                        _customDeviceInformation.BootloaderVersion = version;
                    break;
                case FileTransferWriteTarget.Core_Application:
                    break;
                case FileTransferWriteTarget.Core_External_Flash:
                        _customDeviceInformation.AudioVersion = version;
                    break;
                case FileTransferWriteTarget.Graphics_Bootloader:
                        _customDeviceInformation.GraphicsBootloaderVersion = version;
                    break;
                case FileTransferWriteTarget.Graphics_Application:
                    break;
                case FileTransferWriteTarget.Graphics_External_Flash:
                        _customDeviceInformation.GraphicsImageVersion = version;
                    break;
                case FileTransferWriteTarget.CAN_Modem:
                        _customDeviceInformation.CANModemVersion = version;
                    break;
            }
        }

        /// <summary>
        /// Adds or removes all twelve reply handlers with the same flag, so every reply type is
        /// either captured or ignored together.
        /// </summary>
        private void ChangeEventHubSubscription(bool subscribe)
        {
            _eventHub.ChangeSubscription<ClientHeroBlastApplicationEraseSectorResponse>(OnClientHeroBlastApplicationEraseSectorResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastApplicationWriteResponse>(OnClientHeroBlastApplicationWriteResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastApplicationVerifyResponse>(OnClientHeroBlastApplicationVerifyResponse, subscribe);
            _eventHub.ChangeSubscription<ClientIrSmgApplicationStartResponse>(OnClientIrSmgApplicationStartResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastBootloaderStartResponse>(OnClientHeroBlastBootloaderStartResponse, subscribe);
            _eventHub.ChangeSubscription<ClientAcknowledgeDeviceTypeSet>(OnClientAcknowledgeDeviceTypeSet, subscribe);
            _eventHub.ChangeSubscription<ClientCoreDeviceTypeMessage>(OnClientCoreDeviceTypeMessage, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastChangeMemoryModeResponse>(OnClientHeroBlastChangeMemoryModeResponse, subscribe);
            _eventHub.ChangeSubscription<ClientEraseSpifiSectorResponse>(OnClientEraseSpifiSectorResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastWriteSpifiResponse>(OnClientHeroBlastWriteSpifiResponse, subscribe);
            _eventHub.ChangeSubscription<ClientCoreGraphicsConsoleResponse>(OnClientCoreGraphicsConsoleResponse, subscribe);
            _eventHub.ChangeSubscription<ClientCoreGraphicsBootloaderStartResponse>(OnClientCoreGraphicsBootloaderStartResponse, subscribe);
        }

        /// <summary>
        /// Uses one AudioBuffer for both passes, so every sector is erased before the first page is
        /// written. An IOException from either pass stops the sequence.
        /// </summary>
        private void ClearAndWriteSpifiMemory(string path)
        {
            var audioBuffer = new AudioBuffer(path);
            EraseSpifiMemorySectors(audioBuffer);
            WriteSpifiMemory(audioBuffer);
        }

        /// <summary>
        /// Skipped for HMI devices. The device type is set only when the device reports itself as
        /// CoreBootloaderDevice or CoreDevice. A timeout, a missing reply or any other reported
        /// type leaves the device untouched. If the retry also fails, the method returns without
        /// throwing and the update continues.
        /// </summary>
        private void SetDeviceType()
        {
            if (DeviceType == DeviceType.IrSmgHmiDevice)
            {
                return;
            }

            new ServerRequestCoreDeviceType(SerialPortCommunicator).Send();

            // We expect to receive a 2000 Core Bootloader or 2001 Core Device type. Else nothing is done.
            if (_autoResetEvent.WaitOne(DefaultWaitTime) && _clientCoreDeviceTypeMessage != null)
            {
                if (_clientCoreDeviceTypeMessage.DeviceType != DeviceType.CoreBootloaderDevice &&
                    _clientCoreDeviceTypeMessage.DeviceType != DeviceType.CoreDevice)
                {
                    return;
                }

                // Sends the type held in the custom device information, not the type the device
                // just reported.
                new ServerSetDeviceType(SerialPortCommunicator, _customDeviceInformation.DeviceType).Send();

                // Cloud Device Type controls what the device should be set to. Send the DeviceType here after requesting a set.
                var wasSuccessful = _autoResetEvent.WaitOne(DefaultWaitTime) &&
                                    _clientAcknowledgeDeviceTypeSet != null &&
                                    _clientAcknowledgeDeviceTypeSet.WasSuccess;

                if (!wasSuccessful)
                {
                    // One retry only; its result is assigned but nothing after it depends on it.
                    new ServerSetDeviceType(SerialPortCommunicator, _customDeviceInformation.DeviceType).Send();

                     wasSuccessful = _autoResetEvent.WaitOne(DefaultWaitTime) &&
                                         _clientAcknowledgeDeviceTypeSet != null &&
                                         _clientAcknowledgeDeviceTypeSet.WasSuccess;

                }
            }
        }

        /// <summary>
        /// Bank A is erased fully before bank B. The same enumerator instance is later passed to
        /// WriteApplication for the page writes.
        /// </summary>
        private void EraseApplication(IrSmgApplicationUpdateProgressEnumerator irSmgApplicationUpdateProgressEnumerator)
        {
            EraseApplicationABanks(irSmgApplicationUpdateProgressEnumerator);
            EraseApplicationBBanks(irSmgApplicationUpdateProgressEnumerator);
        }

        private void EraseApplicationABanks(IrSmgApplicationUpdateProgressEnumerator irSmgApplicationUpdateProgressEnumerator)
        {
            // Each iteration erases one sector and then reports the enumerator's progress. A
            // failed erase throws and ends the loop with the remaining sectors untouched.
            while (irSmgApplicationUpdateProgressEnumerator.MoveNextBankA())
            {
                EraseSector("A", irSmgApplicationUpdateProgressEnumerator.BankAIndex);
                FireUpdateProgressChanged(irSmgApplicationUpdateProgressEnumerator.Progress);
            }
        }

        private void EraseApplicationBBanks(IrSmgApplicationUpdateProgressEnumerator irSmgApplicationUpdateProgressEnumerator)
        {
            while (irSmgApplicationUpdateProgressEnumerator.MoveNextBankB())
            {
                EraseSector("B", irSmgApplicationUpdateProgressEnumerator.BankBIndex);
                FireUpdateProgressChanged(irSmgApplicationUpdateProgressEnumerator.Progress);
            }
        }

        /// <summary>
        /// Makes a single attempt, unlike page writes and verification, which retry. A timeout or a
        /// reply with WasSuccess false throws an IOException, which the calling thread method
        /// catches.
        /// </summary>
        private void EraseSector(string bank, int sector)
        {
            new ServerHeroBlastApplicationEraseSector(SerialPortCommunicator, bank, sector).Send();

            if (!_autoResetEvent.WaitOne(DefaultWaitTime) || !IsEraseSectorSuccessful)
            {
                throw new IOException($"FAILED TO ERASE BANK {bank} SECTOR {sector}");
            }
        }
     
        /// <summary>
        /// Same single-attempt pattern as EraseSector, checked against the SPIFI erase reply.
        /// </summary>
        private void EraseSpifiMemorySector(int sector)
        {
            new ServerEraseSpifiSectorDeviceCommand(SerialPortCommunicator, sector).Send();

            if (!_autoResetEvent.WaitOne(DefaultWaitTime) || !IsEraseSpifiSectorSuccessful)
            {
                throw new IOException($"FAILED TO ERASE SPIFI SECTOR: {sector}");
            }
        }      

        /// <summary>
        /// Steps through the buffer's sectors in order and reports progress after each one.
        /// </summary>
        private void EraseSpifiMemorySectors(AudioBuffer audioBuffer)
        {
            while (audioBuffer.MoveNextSector())
            {
                EraseSpifiMemorySector(audioBuffer.SectorIndex);
                FireUpdateProgressChanged(audioBuffer.Progress);
            }
        }

        /// <summary>
        /// Clears all twelve response fields so an old reply cannot pass a new check. It sends a
        /// clear-line command and resets the event so a signal left from earlier cannot release the
        /// first wait. Progress starts at 0.01 rather than 0.
        /// </summary>
        private void InitUpdateApplication()
        {
            _clientEraseSpifiSectorResponse = null;
            _clientIrSmgApplicationStartResponse = null;
            _clientHeroBlastApplicationEraseSectorResponse = null;
            _clientHeroBlastApplicationVerifyResponse = null;
            _clientHeroBlastApplicationWriteResponse = null;
            _clientHeroBlastBootloaderStartResponse = null;
            _clientHeroBlastChangeMemoryModeResponse = null;
            _clientHeroBlastWriteSpifiResponse = null;
            _clientCoreGraphicsConsoleResponse = null;
            _clientCoreGraphicsBootloaderStartResponse = null;
            _clientAcknowledgeDeviceTypeSet = null;
            _clientCoreDeviceTypeMessage = null;
            new RequestSettingCommand(UsbDeviceCommandType.ServerClearLine, SerialPortCommunicator).Send();
            _autoResetEvent.Reset();
            FireUpdateProgressChanged(0.01);
        }

        /// <summary>
        /// Clears ten response fields. Unlike InitUpdateApplication, it leaves the two device-type
        /// fields as they are, sends no clear-line command and does not reset the event.
        /// </summary>
        private void InitUpdateAudio()
        {
            _clientEraseSpifiSectorResponse = null;
            _clientIrSmgApplicationStartResponse = null;
            _clientHeroBlastApplicationEraseSectorResponse = null;
            _clientHeroBlastApplicationVerifyResponse = null;
            _clientHeroBlastApplicationWriteResponse = null;
            _clientHeroBlastBootloaderStartResponse = null;
            _clientHeroBlastChangeMemoryModeResponse = null;
            _clientHeroBlastWriteSpifiResponse = null;
            _clientCoreGraphicsConsoleResponse = null;
            _clientCoreGraphicsBootloaderStartResponse = null;
            FireUpdateProgressChanged(0.01);
        }

        /// <summary>
        /// Same ten-field reset and starting progress as InitUpdateAudio.
        /// </summary>
        private void InitUpdateGraphicsApplication()
        {
            _clientEraseSpifiSectorResponse = null;
            _clientIrSmgApplicationStartResponse = null;
            _clientHeroBlastApplicationEraseSectorResponse = null;
            _clientHeroBlastApplicationVerifyResponse = null;
            _clientHeroBlastApplicationWriteResponse = null;
            _clientHeroBlastBootloaderStartResponse = null;
            _clientHeroBlastChangeMemoryModeResponse = null;
            _clientHeroBlastWriteSpifiResponse = null;
            _clientCoreGraphicsConsoleResponse = null;
            _clientCoreGraphicsBootloaderStartResponse = null;
            FireUpdateProgressChanged(0.01);
        }

        /// <summary>
        /// Same ten-field reset and starting progress as InitUpdateAudio.
        /// </summary>
        private void InitUpdateGraphicsSpifi()
        {
            _clientEraseSpifiSectorResponse = null;
            _clientIrSmgApplicationStartResponse = null;
            _clientHeroBlastApplicationEraseSectorResponse = null;
            _clientHeroBlastApplicationVerifyResponse = null;
            _clientHeroBlastApplicationWriteResponse = null;
            _clientHeroBlastBootloaderStartResponse = null;
            _clientHeroBlastChangeMemoryModeResponse = null;
            _clientHeroBlastWriteSpifiResponse = null;
            _clientCoreGraphicsConsoleResponse = null;
            _clientCoreGraphicsBootloaderStartResponse = null;
            FireUpdateProgressChanged(0.01);
        }

        /// <summary>
        /// Queues the work and returns immediately, passing the current file path as the thread
        /// state so the worker has its own copy of the path.
        /// </summary>
        private void UpdateApplication()
        {
            ThreadPool.QueueUserWorkItem(UpdateApplicationThread, NextUpdateFilePath);
        }

        /// <summary>
        /// The steps run in a fixed order. The device is reset to its bootloader and its type is
        /// set before anything is erased. Both banks are erased before any page is written, and
        /// memory is verified before the start command. Any failing step throws an IOException and
        /// skips the rest.
        /// </summary>
        private void UpdateApplicationThread(object state)
        {
            try
            {
                InitUpdateApplication();
                var irSmgApplicationUpdateProgressEnumerator = new IrSmgApplicationUpdateProgressEnumerator(DeviceType, state.ToString());
                ResetToBootLoader();
                SetDeviceType();
                EraseApplication(irSmgApplicationUpdateProgressEnumerator);
                WriteApplication(irSmgApplicationUpdateProgressEnumerator);
                VerifyApplication();
                StartApplication();


                // The counter adds the milliseconds slept, so the loop stops after at most 40
                // passes of 250 ms, which reaches the 10000 limit.
                int counter = 0;

                while(!IsStartSuccessful && counter < 10000)
                {
                    counter += 250;
                    // Waits for Start Response.
                    Thread.Sleep(250);
                }

                _customDeviceInformation.SoftwareVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();
            }
            catch (IOException ex)
            {
                // Step failures arrive as IOException and are shown as an error notification.
                _notificationService?.Error(ex.Message);
            }
            finally
            {
                // Runs on success and on failure alike, so progress always ends at 1.0 and
                // completion is always reported for this file.
                FireUpdateProgressChanged(1.0);
                CurrentUpdateComplete();
            }
        }

        private void UpdateAudio()
        {
            ThreadPool.QueueUserWorkItem(UpdateAudioThread, NextUpdateFilePath);
        }

        /// <summary>
        /// Memory mode is disabled before the SPIFI erase and write and enabled again afterwards.
        /// The audio version is recorded and the console is restarted only if every step succeeded;
        /// a failure skips the re-enable as well.
        /// </summary>
        private void UpdateAudioThread(object state)
        {
            try
            {
                InitUpdateAudio();
                ToggleMemoryMode(MemorySpifiMode.Disabled);
                ClearAndWriteSpifiMemory(state.ToString());
                ToggleMemoryMode(MemorySpifiMode.Enabled);
                _customDeviceInformation.AudioVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();
                new ServerRestartConsoleDevice(SerialPortCommunicator).Send();
            }
            catch (IOException ex)
            {
                _notificationService.Error(ex.Message);
            }
            finally
            {
                FireUpdateProgressChanged(1.0);
                CurrentUpdateComplete();
            }
        }

        private void UpdateGraphicsApplication()
        {
            ThreadPool.QueueUserWorkItem(UpdateGraphicsApplicationThread, NextUpdateFilePath);
        }

        /// <summary>
        /// The graphics application uses the same erase, write and verify steps as the core
        /// application, but through the graphics bootloader. It then sends the communication-return
        /// command between one-second pauses, records the version and restarts the console.
        /// </summary>
        private void UpdateGraphicsApplicationThread(object state)
        {
            try
            {
                InitUpdateGraphicsApplication();
                var irSmgApplicationUpdateProgressEnumerator = new IrSmgApplicationUpdateProgressEnumerator(DeviceType, state.ToString());
                ResetToGraphicsBootLoader();
                EraseApplication(irSmgApplicationUpdateProgressEnumerator);
                WriteApplication(irSmgApplicationUpdateProgressEnumerator);
                VerifyApplication();
                Thread.Sleep(1000);
                new ServerCoreGraphicsCommunicationReturn(SerialPortCommunicator).Send();
                Thread.Sleep(1000);
                _customDeviceInformation.GraphicsApplicationVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();
                new ServerRestartConsoleDevice(SerialPortCommunicator).Send();
                // Holds the thread for 10 seconds after the restart command, which delays
                // CurrentUpdateComplete by that much.
                Thread.Sleep(10000);
            }
            catch (IOException ex)
            {
                // The communication-return command is also sent when a step fails, before the
                // error is shown.
                new ServerCoreGraphicsCommunicationReturn(SerialPortCommunicator).Send();
                _notificationService?.Error(ex.Message);
            }
            finally
            {
                FireUpdateProgressChanged(1.0);
                CurrentUpdateComplete();
            }
        }

        private void UpdateGraphicsSpifi()
        {
            ThreadPool.QueueUserWorkItem(UpdateGraphicsSpifiThread, NextUpdateFilePath);
        }

        /// <summary>
        /// Enters the graphics console first, then runs the same disable, erase/write and enable
        /// sequence as the audio update, with the same return and restart commands as the graphics
        /// application update.
        /// </summary>
        private void UpdateGraphicsSpifiThread(object state)
        {
            try
            {
                InitUpdateGraphicsSpifi();
                EnterGraphicsConsole();
                ToggleMemoryMode(MemorySpifiMode.Disabled);
                ClearAndWriteSpifiMemory(state.ToString());
                ToggleMemoryMode(MemorySpifiMode.Enabled);
                Thread.Sleep(1000);
                new ServerCoreGraphicsCommunicationReturn(SerialPortCommunicator).Send();
                Thread.Sleep(1000);
                new ServerRestartConsoleDevice(SerialPortCommunicator).Send();
            }
            catch (IOException ex)
            {
                new ServerCoreGraphicsCommunicationReturn(SerialPortCommunicator).Send();
                _notificationService.Error(ex.Message);
            }
            finally
            {
                FireUpdateProgressChanged(1.0);
                CurrentUpdateComplete();
            }
        }

        /// <summary>
        /// Throws when no console reply arrives within the timeout or the reply reports failure.
        /// This stops the graphics SPIFI update before memory mode is changed.
        /// </summary>
        private void EnterGraphicsConsole()
        {
            new ServerCoreGraphicsConsole(SerialPortCommunicator).Send();

            if (!_autoResetEvent.WaitOne(DefaultWaitTime) || !IsGraphicsConsoleSuccessful)
            {
                throw new IOException("FAILED TO ENTER GRAPHICS CONSOLE");
            }
        }

        /// <summary>
        /// Tries up to three times: ++tryCount gives 1, 2, 3, and 4 ends the loop. Each try waits
        /// up to 3500 ms, so about 10.5 seconds pass before the exception.
        /// </summary>
        private void VerifyApplication()
        {
            var tryCount = 0;
            var wasValidated = false;

            while (!wasValidated && ++tryCount <= 3)
            {
                new RequestSettingCommand(UsbDeviceCommandType.ServerHeroBlastApplicationVerify, SerialPortCommunicator).Send();
                wasValidated = _autoResetEvent.WaitOne(DefaultWaitTime) && IsVerifySuccessful;
            }
            if (!wasValidated)
            {
                throw new IOException("FAILED TO VERIFY APPLICATION MEMORY");
            }
        }
        
        /// <summary>
        /// Writes pages in enumerator order and reports progress after each one. The first page
        /// that fails all its retries throws and stops the write.
        /// </summary>
        private void WriteApplication(IrSmgApplicationUpdateProgressEnumerator irSmgApplicationUpdateProgressEnumerator)
        {
            while (irSmgApplicationUpdateProgressEnumerator.MoveNextPage())
            {
                WriteApplicationPage(irSmgApplicationUpdateProgressEnumerator.GetPage());
                FireUpdateProgressChanged(irSmgApplicationUpdateProgressEnumerator.Progress);
            }
        }

        /// <summary>
        /// Resends the same address and bytes up to three times. A page fails only when all three
        /// attempts time out or are rejected.
        /// </summary>
        private void WriteApplicationPage(HeroBlastApplicationPage heroBlastApplicationPage)
        {
            var tryCount = 0;
            var isWriteSuccessful = false;

            while (!isWriteSuccessful && ++tryCount <= 3)
            {
                new ServerHeroBlastApplicationWrite(SerialPortCommunicator, heroBlastApplicationPage.StartingAddress, heroBlastApplicationPage.PageBytes).Send();
                isWriteSuccessful = _autoResetEvent.WaitOne(DefaultWaitTime) && IsWriteSuccessful;
            }
            
            if (!isWriteSuccessful)
            {
                throw new IOException("FAILED TO WRITE APPLICATION PAGE");
            }
        }
        
        /// <summary>
        /// Writes each buffer page once, without retries, reporting progress after every page.
        /// </summary>
        private void WriteSpifiMemory(AudioBuffer audioBuffer)
        {
            while (audioBuffer.MoveNextPage())
            {
                WriteSpifiMemoryPage(audioBuffer);
                FireUpdateProgressChanged(audioBuffer.Progress);
            }
        }

        private void WriteSpifiMemoryPage(AudioBuffer audioBuffer)
        {
            // Sends the buffer's current page index and bytes; the buffer's position moves forward
            // only in WriteSpifiMemory.
            new ServerHeroBlastWriteSpifi(SerialPortCommunicator, audioBuffer.PageIndex, audioBuffer.CurrentPage).Send();

            if (!_autoResetEvent.WaitOne(DefaultWaitTime) || !IsSpifiWriteMemorySuccessful)
            {
                throw new IOException($"FAILED TO WRITE PAGE: {audioBuffer.PageIndex}");
            }
        }

        /// <summary>
        /// Several updaters can share the event hub. Comparing COM ports keeps each one from
        /// storing or signalling on another device's replies.
        /// </summary>
        private bool IsFromThisDevice(DeviceMessage message)
        {
            return message.ComPort == SerialPortCommunicator.ComPort;
        }

        /// <summary>
        /// Every handler follows the same pattern: filter by port, store the reply, then Set.
        /// Storing first matters because the released waiting thread reads the field immediately.
        /// </summary>
        private void OnClientEraseSpifiSectorResponse(ClientEraseSpifiSectorResponse obj)
        {
            if (!IsFromThisDevice(obj))
            {
                return;
            }
            _clientEraseSpifiSectorResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientHeroBlastApplicationEraseSectorResponse(ClientHeroBlastApplicationEraseSectorResponse obj)
        {
            if (!IsFromThisDevice(obj))
            {
                return;
            }
            _clientHeroBlastApplicationEraseSectorResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientHeroBlastApplicationVerifyResponse(ClientHeroBlastApplicationVerifyResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }
            _clientHeroBlastApplicationVerifyResponse = message;
            _autoResetEvent.Set();
        }

        private void OnClientHeroBlastApplicationWriteResponse(ClientHeroBlastApplicationWriteResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }
            _clientHeroBlastApplicationWriteResponse = message;
            _autoResetEvent.Set();
        }

        private void OnClientHeroBlastBootloaderStartResponse(ClientHeroBlastBootloaderStartResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }
            _clientHeroBlastBootloaderStartResponse = message;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeDeviceTypeSet(ClientAcknowledgeDeviceTypeSet message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }
            _clientAcknowledgeDeviceTypeSet = message;
            _autoResetEvent.Set();
        }

        private void OnClientCoreDeviceTypeMessage(ClientCoreDeviceTypeMessage message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }
            _clientCoreDeviceTypeMessage = message;
            _autoResetEvent.Set();
        }

        private void OnClientHeroBlastChangeMemoryModeResponse(ClientHeroBlastChangeMemoryModeResponse obj)
        {
            if (!IsFromThisDevice(obj))
            {
                return;
            }
            _clientHeroBlastChangeMemoryModeResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientHeroBlastWriteSpifiResponse(ClientHeroBlastWriteSpifiResponse obj)
        {
            if (!IsFromThisDevice(obj))
            {
                return;
            }
            _clientHeroBlastWriteSpifiResponse = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Also requires _updatingApplication, so a start acknowledgement arriving outside
        /// StartApplication's wait neither fills the field nor releases a wait.
        /// </summary>
        private void OnClientIrSmgApplicationStartResponse(ClientIrSmgApplicationStartResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }
            if (!_updatingApplication)
            {
                return;
            }
            _clientIrSmgApplicationStartResponse = message;
            _autoResetEvent.Set();
        }

        private void OnClientCoreGraphicsConsoleResponse(ClientCoreGraphicsConsoleResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }
            _clientCoreGraphicsConsoleResponse = message;
            _autoResetEvent.Set();
        }

        private void OnClientCoreGraphicsBootloaderStartResponse(ClientCoreGraphicsBootloaderStartResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }
            _clientCoreGraphicsBootloaderStartResponse = message;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Does nothing when the device information already says the device is in its bootloader.
        /// Otherwise it sends a reset into the bootloader and requires a valid bootloader-start
        /// acknowledgement within the timeout.
        /// </summary>
        private void ResetToBootLoader()
        {
            if (DeviceInformation.IsInBootloader)
            {
                return;
            }
            new ServerReset(SerialPortCommunicator, SoftwareState.Bootloader).Send();
            if (!_autoResetEvent.WaitOne(DefaultWaitTime) || !IsStartBootloaderSuccessful)
            {
                throw new IOException("DID NOT RESET TO BOOTLOADER");
            }
        }

        /// <summary>
        /// The flag is raised before sending so the reply is not dropped by its handler. It is
        /// cleared after the wait whether or not the reply came.
        /// </summary>
        private void StartApplication()
        {
            _updatingApplication = true;
            new RequestSettingCommand(UsbDeviceCommandType.ServerHeroBlastApplicationStart, SerialPortCommunicator).Send();
            var applicationStarted = _autoResetEvent.WaitOne(DefaultWaitTime) && IsStartSuccessful;
            _updatingApplication = false;
            if (!applicationStarted)
            {
                throw new IOException("FAILED TO START APPLICATION");
            }
        }

        private void ToggleMemoryMode(MemorySpifiMode memorySpifiMode)
        {
            // Enabling expects IsMemoryEnabled to be true and disabling expects false. For
            // example, a timeout while disabling throws "FAILED TO DISABLE SPIFI MEMORY".
            var expected = memorySpifiMode == MemorySpifiMode.Enabled;
            new ServerHeroBlastChangeMemoryMode(SerialPortCommunicator, memorySpifiMode).Send();

            if (_autoResetEvent.WaitOne(DefaultWaitTime) && IsMemoryEnabled == expected)
            {
                return;
            }
            var action = expected ? "ENABLE" : "DISABLE";
            throw new IOException($"FAILED TO {action} SPIFI MEMORY");
        }

        /// <summary>
        /// The wait begins only after the 2-second sleep and the hold command. An AutoResetEvent
        /// stays signalled until a wait consumes it, so an acknowledgement that arrives during the
        /// sleep is still seen.
        /// </summary>
        private void ResetToGraphicsBootLoader()
        {
            new ServerGraphicsRawMode(SerialPortCommunicator, 2).Send();
            Thread.Sleep(2000);
            HoldCommunicationChannelOpen();

            if (!_autoResetEvent.WaitOne(DefaultWaitTime) || !IsStartGraphicsBootloaderSuccessful)
            {
                throw new IOException("DID NOT RESET TO GRAPHICS BOOTLOADER");
            }
        }

        /// <summary>
        /// Sends the hold command without waiting for any reply.
        /// </summary>
        private void HoldCommunicationChannelOpen()
        {
            new ServerHeroBlastCommunicationHold(SerialPortCommunicator).Send();
        }
    }
}
