/*
 * Runs device updates over a serial port, one file at a time: GetNextUpdateFile picks the next
 * file from the bootloader and application lists, and StartNextUpdate starts an application,
 * communication, graphics or audio update based on the file extension. Each update is a chain of
 * commands in which the next step is sent by an event-hub handler when the device's reply arrives,
 * filtered to this port and, for most handlers, to a flag naming the update in progress. Page
 * writes advance a shared page index under a lock, and a 1.5-second frozen timer resends a page or
 * a memory-mode command when replies stop coming. Progress is reported as a fraction from 0 to 1
 * with fixed milestones, and each finished update writes the file's parsed version into a
 * device-information object before calling CurrentUpdateComplete. Communication updates open a
 * bridge through the device and hand the file to a nested standard updater.
 */
namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Timers;
    using Common;
    using Common.Enums;
    using Common.Extensions;
    using Common.Utility;
    using Enums;
    using EventArguments;
    using Messages;

    /// <summary>
    /// UpdateUsbDevice subclass for device types marked with the IntelHex attribute; its
    /// command-and-response state machine keeps all its progress in the fields below.
    /// </summary>
    public class UpdateHeroBlastDevice : UpdateUsbDevice
    {
        /// <summary>
        /// Replaced in the constructor by an instance built from the supplied device information;
        /// the Complete* methods write the new version strings into it, and it is the object passed
        /// to UpdateDeviceInformation.
        /// </summary>
        private readonly CustomDeviceInformation _customDeviceInformation = new CustomDeviceInformation();
        private readonly IEventHub _eventHub;
        /// <summary>
        /// Signalled by OnClientHeroBlastBootloaderStartResponse and awaited by ResetToBootloader;
        /// being auto-reset, each successful wait consumes one signal.
        /// </summary>
        private readonly AutoResetEvent _bootloaderStartResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// One counter shared by UpdateScreen, the sector-erase loops, the audio erase retries and
        /// the audio page retries; ClearRetries sets it to zero and ShouldRetry increments it.
        /// </summary>
        private int _retryCount; 

        #region Application
        private HeroBlastApplicationFileParser _heroBlastApplicationFile;
        /// <summary>
        /// Index of the next application page to write; SendApplicationPage increments it after
        /// each write.
        /// </summary>
        private int _applicationPageNumberIndex;
        private bool _updatingApplication;
        #endregion

        #region Graphics
        private HeroBlastGraphicsFileParser _heroBlastGraphicsFile;
        private int _graphicPageNumberIndex;
        /// <summary>
        /// Time of the last graphics page send, compared by FrozenTimerOnElapsed against a 2-second
        /// limit.
        /// </summary>
        private DateTime _lastGraphicsPageSend = DateTime.MinValue;
        /// <summary>
        /// Fires every 100 ms while the graphics memory erase runs, so progress creeps forward
        /// while there is no reply.
        /// </summary>
        private readonly System.Timers.Timer _graphicsEraseUpdateProgressTimer;
        private bool _updatingGraphics;
        /// <summary>
        /// True from sending memory mode Enabled until its reply; while set, each frozen-timer tick
        /// resends that command instead of checking pages.
        /// </summary>
        private bool _waitingOnMemoryModeEnabled;
        #endregion

        #region Audio
        private HeroBlastAudioFileParser _heroBlastAudioFile;
        private int _audioPageNumberIndex;
        /// <summary>
        /// Total audio pages, including blank ones; the page loop runs up to this count.
        /// </summary>
        private int _audioPageCount;
        /// <summary>
        /// Pages that are not entirely 0xFF; used only as the divisor in UpdateAudioPageProgress.
        /// </summary>
        private int _audioPageCountExcludingBlanks;
        private DateTime _lastAudioPageSend = DateTime.MinValue;
        private readonly System.Timers.Timer _audioEraseUpdateProgressTimer;
        private bool _updatingAudio;
        /// <summary>
        /// Progress milestones: 0.09 when erasing ends, 0.1 when page sending starts, 0.99 when the
        /// last audio page is sent and 1 when done. The application, graphics and communication
        /// paths also use the 0.09 and 0.1 values.
        /// </summary>
        private const double AudioStep1Progress = 0.09;
        private const double AudioStep2AProgress = 0.1;
        private const double AudioStep2BProgress = 0.99;
        private const double AudioStep2CProgress = 1;
        #endregion

        #region Communicaton
        private bool _updatingComm;
        private bool _updatingCommBootloader;
        /// <summary>
        /// Set by HoldCommunicationChannel; while true, OnClientHeroBlastCommunicationOpenResponse
        /// ignores further open replies, so a second nested update is not started.
        /// </summary>
        private bool _communicationHoldSent;
        /// <summary>
        /// Set when the open command is sent and cleared when the channel is returned;
        /// UpdateCommunication reads it to choose between opening the channel and reusing it.
        /// </summary>
        private bool _isCommBridgeOpen;
        #endregion

        /// <summary>
        /// Filled by AddLog in the order steps happen and returned as is by GetLog.
        /// </summary>
        private readonly List<LogLine> _log = new List<LogLine>();
        private readonly string _updateName;
        /// <summary>
        /// 1.5-second watchdog used only during graphics and audio page sending and while waiting
        /// for memory mode Enabled.
        /// </summary>
        private readonly System.Timers.Timer _frozenTimer;

        /// <summary>
        /// Each lock serialises its Send*Page method, which can be called both from a response
        /// handler and from the frozen-timer thread.
        /// </summary>
        private readonly object _audioLock = new object();
        private readonly object _graphicLock = new object();
        private readonly object _applicationLock = new object();

        /// <summary>
        /// Factory-context constructor: uses the update name "ICE-UPDATE" and resolves the file
        /// service and event hub from Container.
        /// </summary>
        public UpdateHeroBlastDevice(IUpdateUsbDeviceFactoryContext updateUsbDeviceFactoryContext)
            : this(
                updateUsbDeviceFactoryContext.DeviceSoftwareInformation,
                updateUsbDeviceFactoryContext.SerialPortCommunicator,
                "ICE-UPDATE",
                Container.GetObject<IRetrieveUpdateFileService>(),
                Container.GetObject<IEventHub>())
        {
        }

        /// <summary>
        /// Same as the full constructor, with the file service and event hub taken from Container.
        /// </summary>
        public UpdateHeroBlastDevice(IDeviceSoftwareInformation deviceInformation, ISerialPortCommunicator serialPortCommunicator, string updateName)
            : this(deviceInformation, serialPortCommunicator, updateName, Container.GetObject<IRetrieveUpdateFileService>(), Container.GetObject<IEventHub>())
        {
        }

        public UpdateHeroBlastDevice(
            IDeviceSoftwareInformation deviceInformation,
            ISerialPortCommunicator serialPortCommunicator,
            string updateName,
            IRetrieveUpdateFileService retrieveUpdateFileService,
            IEventHub eventHub)
            : base(deviceInformation, serialPortCommunicator, retrieveUpdateFileService)
        {
            // Only device types carrying the IntelHex attribute are accepted; any other type
            // throws before any timer is created or any subscription is made.
            if (!DeviceType.HasAttribute(typeof(Common.Attributes.IntelHex)))
            {
                throw new InvalidOperationException();
            }

            _eventHub = eventHub;
            _updateName = updateName;
            // System.Timers.Timer raises Elapsed on a thread-pool thread and, with the default
            // AutoReset, keeps firing until stopped, so these handlers run alongside the response
            // handlers.
            _graphicsEraseUpdateProgressTimer = new System.Timers.Timer(100);
            _graphicsEraseUpdateProgressTimer.Elapsed += GraphicsEraseUpdateProgressTimerOnElapsed;

            _audioEraseUpdateProgressTimer = new System.Timers.Timer(100);
            _audioEraseUpdateProgressTimer.Elapsed += AudioEraseUpdateProgressTimerOnElapsed;

            //  Create a new FrozenTimer and move forward if the Frozen Timer fires
            _frozenTimer = new System.Timers.Timer(1500);
            _frozenTimer.Elapsed += FrozenTimerOnElapsed;

            // Built from the incoming information so later version changes are reported through
            // UpdateDeviceInformation.
            _customDeviceInformation = new CustomDeviceInformation(deviceInformation);
            UpdateDeviceInformation(_customDeviceInformation);

            // Subscribes every response handler for the lifetime of this object; Dispose removes
            // them.
            ChangeEventHubSubscription(true);
        }

        /// <summary>
        /// Fixed priority: non-.a43 bootloader files, then .i32hex application files, then .a43
        /// bootloader files, then .a43, .hbg and .hba application files. Example: with app.i32hex
        /// and art.hbg in the application list and no bootloader files, app.i32hex is returned
        /// first. Extensions are matched with string.Equals, which is ordinal and case-sensitive,
        /// so ".HBG" matches nothing. Returns null when nothing matches;
        /// DoesNextUpdateFileRequireCommunicationBridge also calls it to look at the upcoming file.
        /// </summary>
        protected override string GetNextUpdateFile()
        {
            FileInfo[] bootLoaderFileInfos = BootloaderUpdates.Select(x => new FileInfo(x)).ToArray();
            FileInfo[] applicationFileInfos = ApplicationUpdates.Select(x => new FileInfo(x)).ToArray();

            FileInfo fileInfo = bootLoaderFileInfos.FirstOrDefault(x => !".a43".Equals(x.Extension));
            if (fileInfo != null)
            {
                return fileInfo.FullName;
            }

            fileInfo = applicationFileInfos.FirstOrDefault(x => ".i32hex".Equals(x.Extension));
            if (fileInfo != null)
            {
                return fileInfo.FullName;
            }

            fileInfo = bootLoaderFileInfos.FirstOrDefault(x => ".a43".Equals(x.Extension));
            if (fileInfo != null)
            {
                return fileInfo.FullName;
            }

            fileInfo = applicationFileInfos.FirstOrDefault(x => ".a43".Equals(x.Extension));
            if (fileInfo != null)
            {
                return fileInfo.FullName;
            }

            fileInfo = applicationFileInfos.FirstOrDefault(x => ".hbg".Equals(x.Extension));
            if (fileInfo != null)
            {
                return fileInfo.FullName;
            }

            fileInfo = applicationFileInfos.FirstOrDefault(x => ".hba".Equals(x.Extension));
            if (fileInfo != null)
            {
                return fileInfo.FullName;
            }

            return null;
        }

        protected override void SetMessageFactory()
        {
            // Binds the HeroBlast message factory to this port. It is applied again before a reset
            // to bootloader and after a communication update, which ran a nested updater with its
            // own message factory.
            SerialPortCommunicator.ChangeMessageFactory(new HeroBlastMessageFactory(SerialPortCommunicator.ComPort));
        }

        protected override void StartNextUpdate()
        {
            // The extension decides the path. Both the communication bootloader and the
            // communication application are .a43 files, and UpdateCommunication separates them by
            // name. Any other extension throws.
            var nextFile = new FileInfo(NextUpdateFilePath);
            if (nextFile.Extension.Equals(".i32hex"))
            {
                UpdateApplication();
            }
            else if (nextFile.Extension.Equals(".a43"))
            {
                UpdateCommunication();
            }
            else if (nextFile.Extension.Equals(".hbg"))
            {
                UpdateGraphics();
            }
            else if (nextFile.Extension.Equals(".hba"))
            {
                UpdateAudio();
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        protected override void MessageReceived(ISerialMessage serialMessage)
        {
            //  Do nothing for now...
        }

        /// <summary>
        /// Prints "Done" on the device screen before the base class raises completion.
        /// </summary>
        protected override void FireUpdateComplete()
        {
            UpdateScreen("Done");
            base.FireUpdateComplete();
        }
        
        /// <summary>
        /// One method both adds and removes handlers, so subscribing and unsubscribing cover the
        /// same list. Enter and exit binary mode replies each have a graphics handler and an audio
        /// handler; the _updatingGraphics and _updatingAudio flags decide which one acts.
        /// </summary>
        private void ChangeEventHubSubscription(bool subscribe)
        {
            // Application
            _eventHub.ChangeSubscription<ClientHeroBlastApplicationWriteResponse>(OnClientHeroBlastApplicationWriteResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastApplicationVerifyResponse>(OnClientHeroBlastApplicationVerifyResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastApplicationStartResponse>(OnClientHeroBlastApplicationStartResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastBootloaderStartResponse>(OnClientHeroBlastBootloaderStartResponse, subscribe);

            // Graphics
            _eventHub.ChangeSubscription<ClientHeroBlastChangeMemoryModeResponse>(OnClientHeroBlastChangeMemoryModeResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastEraseSpifiResponse>(OnClientHeroBlastEraseSpifiResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastBinaryWriteGraphicDataResponse>(OnClientHeroBlastBinaryWriteGraphicDataResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastVerifySpifiResponse>(OnClientHeroBlastVerifySpifiResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastEnterBinaryModeResponse>(OnClientHeroBlastEnterBinaryModeGraphicsResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastExitBinaryModeResponse>(OnClientHeroBlastExitBinaryModeGraphicsResponse, subscribe);

            // Audio
            _eventHub.ChangeSubscription<ClientHeroBlastEraseNuvotonResponse>(OnClientHeroBlastEraseNuvotonResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastBinaryWriteAudioDataResponse>(OnClientHeroBlastBinaryWriteAudioDataResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastEnterBinaryModeResponse>(OnClientHeroBlastEnterBinaryModeAudioResponse, subscribe);
            _eventHub.ChangeSubscription<ClientHeroBlastExitBinaryModeResponse>(OnClientHeroBlastExitBinaryModeAudioResponse, subscribe);

            // Communication
            _eventHub.ChangeSubscription<ClientHeroBlastCommunicationOpenResponse>(OnClientHeroBlastCommunicationOpenResponse, subscribe);
        }
        
        /// <summary>
        /// Shared by graphics and audio; the reply is routed by the flag checks in the two
        /// EnterBinaryMode handlers.
        /// </summary>
        private void EnterBinaryMode()
        {
            AddLog("PROGRESS: ENTERING BINARY MODE...");
            new Commands.ServerHeroBlastEnterBinaryMode(SerialPortCommunicator).Send();
        }

        /// <summary>
        /// Shared by graphics and audio; the two ExitBinaryMode handlers lead on to memory mode
        /// Enabled or to audio completion.
        /// </summary>
        private void ExitBinaryMode()
        {
            AddLog("PROGRESS: EXITING BINARY MODE...");
            new Commands.ServerHeroBlastExitBinaryMode(SerialPortCommunicator).Send();
        }

        private void ClearRetries()
        {
            _retryCount = 0;
        }

        /// <summary>
        /// Pre-increment makes three calls in a row true: after ClearRetries the calls return true,
        /// true, true, false.
        /// </summary>
        private bool ShouldRetry()
        {
            return ++_retryCount <= 3;
        }

        #region Screen Updates
        /// <summary>
        /// The event hub delivers replies from every port, so each handler starts with this check
        /// to drop other devices' messages.
        /// </summary>
        private bool IsFromThisDevice(DeviceMessage message)
        {
            return message.ComPort == SerialPortCommunicator.ComPort;
        }

        private void AddLog(string message)
        {
            _log.Add(new LogLine(message));
        }

        public IEnumerable<LogLine> GetLog()
        {
            return _log;
        }

        /// <summary>
        /// Prefixes the update name when it is set, so "Graphics" becomes "ICE-UPDATE-Graphics".
        /// Tries the print command up to three times and returns whether any attempt succeeded. It
        /// also resets the shared retry counter, leaving it at the number of attempts it used.
        /// </summary>
        public bool UpdateScreen(string message)
        {
            ClearRetries();
            var messageSent = false;
            message = String.IsNullOrWhiteSpace(_updateName) ? message : "{0}-{1}".FormatWith(_updateName, message);
            while (ShouldRetry() && !messageSent)
            {
                messageSent = new Commands.ServerHeroBlastPrintToScreen(SerialPortCommunicator, message).Send().Success;
            }

            return messageSent;
        }
        #endregion
        
        /// <summary>
        /// The Enabled checks make start and stop idempotent, so callers need not track the timer
        /// state.
        /// </summary>
        private void StartFrozenTimer()
        {
            if (_frozenTimer.Enabled)
            {
                return;
            }

            _frozenTimer.Start();
        }

        private void StopFrozenTimer()
        {
            if (!_frozenTimer.Enabled)
            {
                return;
            }

            _frozenTimer.Stop();
        }
        
        /// <summary>
        /// Runs every 1.5 s on a pool thread. For graphics it either resends memory mode Enabled or
        /// resends the last page once more than 2 s have passed since the last send. Because the
        /// ticks follow the timer and not the send, a stalled page is resent between 2 and 3.5 s
        /// after it went out: a page sent 0.2 s after a tick shows 1.3 s at the next tick and 2.8 s
        /// at the one after.
        /// </summary>
        private void FrozenTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            if (_updatingGraphics)
            {
                if (_waitingOnMemoryModeEnabled)
                {
                    AddLog("ERROR: Resending Memory MODE");
                    ChangeGraphicsMemoryMode(MemorySpifiMode.Enabled);
                    return;
                }

                var diff = DateTime.Now - _lastGraphicsPageSend;
                if (diff.TotalSeconds > 2)
                {
                    ResendGraphicsPage();
                }
            }
            else if (_updatingAudio)
            {
                var diff = DateTime.Now - _lastAudioPageSend;
                if (diff.TotalSeconds > 2)
                {
                    ResendAudioPage();
                }
            }
        }

        /// <summary>
        /// Parses the file into 512-byte pages. On a parse failure it only logs, and no completion
        /// is raised. Otherwise it resets to the bootloader if needed, then starts the erase.
        /// </summary>
        private void UpdateApplication()
        {
            AddLog("START: Application Update");
            new Commands.ServerClearLine(SerialPortCommunicator).Send();

            // This parsed version is passed to the parser factory, and CompleteApplicationUpdate
            // parses the same path again for the version it stores.
            Version newVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath);

            _heroBlastApplicationFile = HeroBlastApplicationFileParser.Factory(NextUpdateFilePath, 512, DeviceInformation.DeviceType, newVersion, UpdateType.MainApplication);
            if (_heroBlastApplicationFile == null)
            {
                AddLog("ERROR: COULD NOT PARSE APPLICATION FILE");
                return;
            }

            // ResetToBootloader blocks this thread for up to 3.5 s and throws if the device does
            // not reply.
            if (!DeviceInformation.IsInBootloader)
            {
                ResetToBootloader();
            }

            _updatingApplication = true;
            FireUpdateProgressChanged(0.01);
            ClearApplicationMemory();
        }

        /// <summary>
        /// The message factory is set before the reset command so that it handles both the command
        /// and the bootloader-start reply. The wait is released by
        /// OnClientHeroBlastBootloaderStartResponse; without that reply the exception leaves
        /// UpdateApplication.
        /// </summary>
        private void ResetToBootloader()
        {
            AddLog("PROGRESS: Reset To Bootloader");
            SetMessageFactory();
            new Commands.ServerHeroBlastReset(SerialPortCommunicator, SoftwareState.Bootloader).Send();
            if (!_bootloaderStartResetEvent.WaitOne(3500))
            {
                throw new Exception("Did not reset to bootloader");
            }
        }

        /// <summary>
        /// Runs on a pool thread, so UpdateApplication returns at once. Erases sectors from AStart
        /// up to but not including AEnd in bank A, then BStart to BEnd in bank B, with up to three
        /// attempts per sector. A bank A failure logs and returns, so no pages are sent; a bank B
        /// failure logs and the loop continues. Finally it sends the first page; every later page
        /// is triggered by write replies.
        /// </summary>
        private void ClearApplicationMemory()
        {
            ThreadPool.QueueUserWorkItem(
                s =>
                    {
                        double progress = 0.01;
                        var applicationBankIndex = Commands.ApplicationBankIndex.Factory(DeviceType, NextUpdateFilePath, UpdateType.MainApplication);
                        // Example: a TotalLength of 30 sectors gives 0.09 / 30 = 0.003 per sector,
                        // so progress climbs from 0.01 to about 0.10 over both banks.
                        var progressStep = AudioStep1Progress / applicationBankIndex.TotalLength;
                        AddLog("PROGRESS: ERASING SECTOR A...");
                        for (var sectorIndex = applicationBankIndex.AStart; sectorIndex < applicationBankIndex.AEnd; ++sectorIndex)
                        {
                            var sent = false;
                            // Each sector starts with a fresh count of three attempts.
                            ClearRetries();
                            while (!sent && ShouldRetry())
                            {
                                sent = new Commands.ServerHeroBlastApplicationEraseSector(SerialPortCommunicator, "A", sectorIndex).Send().Success;
                            }

                            if (!sent)
                            {
                                AddLog($"ERROR: Failed to Erase Sector {sectorIndex} in Bank 'A'");
                                return;
                            }

                            FireUpdateProgressChanged(progress);
                            progress += progressStep;
                        }

                        AddLog("PROGRESS: DONE ERASING SECTOR A.");
                        AddLog("PROGRESS: ERASING SECTOR B...");
                        for (var sectorIndex = applicationBankIndex.BStart; sectorIndex < applicationBankIndex.BEnd; ++sectorIndex)
                        {
                            var sent = false;
                            ClearRetries();
                            while (!sent && ShouldRetry())
                            {
                                sent = new Commands.ServerHeroBlastApplicationEraseSector(SerialPortCommunicator, "B", sectorIndex).Send().Success;
                            }

                            if (!sent)
                            {
                                AddLog($"ERROR: Failed to Erase Sector {sectorIndex} in Bank 'B'");
                            }

                            FireUpdateProgressChanged(progress);
                            progress += progressStep;
                        }

                        AddLog("PROGRESS: DONE ERASING SECTOR B.");

                        FireUpdateProgressChanged(AudioStep2AProgress);
                        AddLog("PROGRESS: SENDING APPLICATION PAGES...");
                        // Its return value is not needed here: the write reply handler checks for
                        // the end of the pages.
                        SendApplicationPage();
                    });
        }

        /// <summary>
        /// Returns true without sending when the index has passed the last page; otherwise it
        /// writes the page at the index, increments the index and returns false. Progress is index
        /// / count * 0.8 + 0.1; with 200 pages and index 50 that is 0.25 * 0.8 + 0.1 = 0.3. With
        /// zero pages the first call returns true and sends nothing.
        /// </summary>
        private bool SendApplicationPage()
        {
            lock (_applicationLock) 
            {
                var pageCount = _heroBlastApplicationFile.GetPageCount();
                if (_applicationPageNumberIndex >= pageCount)
                {
                    FireUpdateProgressChanged(0.90);
                    return true;
                }

                double progress = (_applicationPageNumberIndex/(double) pageCount)*0.8 + AudioStep2AProgress;
                FireUpdateProgressChanged(progress);

                HeroBlastApplicationPage firstPage = _heroBlastApplicationFile.GetPage(_applicationPageNumberIndex);
                new Commands.ServerHeroBlastApplicationWrite(SerialPortCommunicator, firstPage.StartingAddress,
                    firstPage.PageBytes).Send();
            
                _applicationPageNumberIndex++;
                return false;
            }
        }
        
        private void VerifyApplicationMemory()
        {
            AddLog("PROGRESS: VERIFYING APPLICATION MEMORY...");
            new Commands.ServerHeroBlastApplicationVerify(SerialPortCommunicator).Send();
        }

        private void StartApplication()
        {
            AddLog("PROGRESS: STARTING APPLICATION BOOT...");
            new Commands.ServerHeroBlastApplicationStart(SerialPortCommunicator).Send();
        }

        /// <summary>
        /// Each write reply sends the next page. When SendApplicationPage reports that all pages
        /// have been written, verification starts.
        /// </summary>
        private void OnClientHeroBlastApplicationWriteResponse(ClientHeroBlastApplicationWriteResponse message)
        {
            if(!IsFromThisDevice(message))
            {
                return;
            }

            if (SendApplicationPage())
            {
                AddLog("PROGRESS: DONE SENDING APPLICATION PAGES.");
                FireUpdateProgressChanged(0.90);
                VerifyApplicationMemory();
            }
        }
        
        /// <summary>
        /// Only a successful verification moves on to starting the application.
        /// </summary>
        private void OnClientHeroBlastApplicationVerifyResponse(ClientHeroBlastApplicationVerifyResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }

            if (!message.WasSuccess)
            {
                return;
            }
            
            AddLog("PROGRESS: DONE VERIFYING APPLICATION MEMORY.");
            FireUpdateProgressChanged(.95);
            StartApplication();
        }

        /// <summary>
        /// The application-start command is also sent by the communication path, so its replies are
        /// ignored unless an application update is running.
        /// </summary>
        private void OnClientHeroBlastApplicationStartResponse(ClientHeroBlastApplicationStartResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }

            if (!_updatingApplication)
            {
                return;
            }
            
            AddLog("PROGRESS: DONE STARTING APPLICATION BOOT.");
            CompleteApplicationUpdate();
        }

        /// <summary>
        /// Reads the version from the file path again, and clears the flag before reporting
        /// completion so later start replies are ignored.
        /// </summary>
        private void CompleteApplicationUpdate()
        {
            AddLog("FINISH: Application Update");
            _customDeviceInformation.SoftwareVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();
            _updatingApplication = false;
            FireUpdateProgressChanged(1);
            CurrentUpdateComplete();
        }

        /// <summary>
        /// Releases ResetToBootloader's wait; with no waiter, the signal stays set until the next
        /// wait.
        /// </summary>
        private void OnClientHeroBlastBootloaderStartResponse(ClientHeroBlastBootloaderStartResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }

            _bootloaderStartResetEvent.Set();
        }

        /// <summary>
        /// Order of steps: memory mode Disabled, erase SPIFI memory, enter binary mode, write
        /// 256-byte pages one reply at a time, exit binary mode, memory mode Enabled, verify,
        /// complete. Each step is sent by the handler of the previous step's reply. The page index
        /// is reset here, so a second graphics file starts again at page 0.
        /// </summary>
        private void UpdateGraphics()
        {
            AddLog("START: Graphics Update");
            _updatingGraphics = true;
            _graphicPageNumberIndex = 0;
            _heroBlastGraphicsFile = HeroBlastGraphicsFileParser.Factory(NextUpdateFilePath, 256);
            if (_heroBlastGraphicsFile == null)
            {
                AddLog("ERROR: COULD NOT PARSE GRAPHICS FILE");
                return;
            }

            UpdateScreen("Graphics");
            FireUpdateProgressChanged(0.01);
            ChangeGraphicsMemoryMode(MemorySpifiMode.Disabled);
        }

        /// <summary>
        /// The reply's IsMemoryEnabled value, not the requested mode, decides the branch.
        /// </summary>
        private void OnClientHeroBlastChangeMemoryModeResponse(ClientHeroBlastChangeMemoryModeResponse message)
        {
            if (!IsFromThisDevice(message) || !_updatingGraphics)
            {
                return;
            }

            AddLog("PROGRESS: DONE CHANGING MEMORY MODE ({0}).".FormatWith(message.IsMemoryEnabled ? MemorySpifiMode.Enabled : MemorySpifiMode.Disabled));

            //  Enabling returns instantly, Disabling takes time
            if (message.IsMemoryEnabled)
            {
                // The Enabled reply ends the frozen-timer watch started by
                // ChangeGraphicsMemoryMode before verifying.
                StopFrozenTimer();
                _waitingOnMemoryModeEnabled = false;
                VerifyGraphicsMemory();
            }
            else
            {
                FireUpdateProgressChanged(.02);
                EraseGraphicsMemory();
            }
        }

        /// <summary>
        /// Any erase reply from this port moves on to binary mode while a graphics update runs.
        /// </summary>
        private void OnClientHeroBlastEraseSpifiResponse(ClientHeroBlastEraseSpifiResponse message)
        {
            if (!IsFromThisDevice(message) || !_updatingGraphics)
            {
                return;
            }

            AddLog("PROGRESS: DONE ERASING GRAPHICS MEMORY.");

            EnterBinaryMode();
        }

        private void OnClientHeroBlastEnterBinaryModeGraphicsResponse(ClientHeroBlastEnterBinaryModeResponse message)
        {
            if (!IsFromThisDevice(message) || !_updatingGraphics)
            {
                return;
            }

            // Blocks the handler thread for 100 ms before the first page is written.
            Thread.Sleep(100);
            AddLog("PROGRESS: DONE ENTERING BINARY MODE.");
            StartSendingGraphicsPages();
        }

        /// <summary>
        /// On success the next page is sent; once none remain, the watchdog stops and binary mode
        /// is exited. On failure the same page is resent.
        /// </summary>
        private void OnClientHeroBlastBinaryWriteGraphicDataResponse(ClientHeroBlastBinaryWriteGraphicDataResponse message)
        {
            if (!IsFromThisDevice(message) || !_updatingGraphics)
            {
                return;
            }

            if (message.WasSuccess)
            {
                if (SendGraphicsPage())
                {
                    StopSendingGraphicsPages();
                    ExitBinaryMode();
                }
            }
            else
            {
                ResendGraphicsPage();
            }
        }

        /// <summary>
        /// Re-enabling memory mode is the step before verification, and it is the one step the
        /// frozen timer retries.
        /// </summary>
        private void OnClientHeroBlastExitBinaryModeGraphicsResponse(ClientHeroBlastExitBinaryModeResponse message)
        {
            if (!IsFromThisDevice(message) || !_updatingGraphics)
            {
                return;
            }

            AddLog("PROGRESS: DONE EXITING BINARY MODE.");
            ChangeGraphicsMemoryMode(MemorySpifiMode.Enabled);
        }

        /// <summary>
        /// A failed verification throws on the thread that delivered the reply; a success records
        /// the version and completes.
        /// </summary>
        private void OnClientHeroBlastVerifySpifiResponse(ClientHeroBlastVerifySpifiResponse message)
        {
            if (!IsFromThisDevice(message) || !_updatingGraphics)
            {
                return;
            }

            if (!message.WasSucess)
            {
                throw new Exception("NOT SURE WHAT TO DO");
            }

            AddLog("PROGRESS: DONE VERIFYING GRAPHICS MEMORY.");

            CompleteGraphicsUpdate();
        }

        /// <summary>
        /// Only Enabled sets the waiting flag and starts the watchdog. Disabled has no timeout; its
        /// reply starts the erase.
        /// </summary>
        private void ChangeGraphicsMemoryMode(MemorySpifiMode spifiMode)
        {
            AddLog("PROGRESS: CHANGING MEMORY MODE TO '{0}'...".FormatWith(spifiMode));
            new Commands.ServerHeroBlastChangeMemoryMode(SerialPortCommunicator, spifiMode).Send();

            if (spifiMode == MemorySpifiMode.Enabled)
            {
                _waitingOnMemoryModeEnabled = true;
                StartFrozenTimer();
            }
        }

        /// <summary>
        /// The progress timer starts before the command so progress moves during the erase.
        /// </summary>
        private void EraseGraphicsMemory()
        {
            AddLog("PROGRESS: ERASING GRAPHICS MEMORY...");
            StartGraphicsEraseProgressTimer();
            new Commands.ServerHeroBlastEraseSpifi(SerialPortCommunicator).Send();
        }

        private void StartGraphicsEraseProgressTimer()
        {
            _graphicsEraseUpdateProgressTimer.Start();
        }

        private void StopGraphicsEraseProgressTimer()
        {
            if (_graphicsEraseUpdateProgressTimer.Enabled)
            {
                _graphicsEraseUpdateProgressTimer.Stop();
            }
        }

        /// <summary>
        /// Adds 0.0002 every 100 ms, capped at 0.1, and stops itself at the cap. Starting from
        /// 0.02, it takes 400 ticks, about 40 s, to reach 0.1. LastProgressReported comes from the
        /// base class, so every other report also moves the starting point.
        /// </summary>
        private void GraphicsEraseUpdateProgressTimerOnElapsed(object sender, ElapsedEventArgs args)
        {
            const double graphicsProgressMax = AudioStep2AProgress;
            const double graphicsProgressIncrease = 0.0002;
            var progress = Math.Min(graphicsProgressMax, LastProgressReported + graphicsProgressIncrease);
            if (progress >= graphicsProgressMax)
            {
                StopGraphicsEraseProgressTimer();
            }
            FireUpdateProgressChanged(progress);
        }

        private void VerifyGraphicsMemory()
        {
            AddLog("PROGRESS: VERIFYING GRAPHICS MEMORY...");
            new Commands.ServerHeroBlastVerifySpifi(SerialPortCommunicator).Send();
        }

        /// <summary>
        /// Starts the watchdog before the first page so a lost first reply is also resent.
        /// </summary>
        private void StartSendingGraphicsPages()
        {
            AddLog("PROGRESS: SENDING GRAPHICS PAGES...");
            StartFrozenTimer();
            SendGraphicsPage();
        }

        private void StopSendingGraphicsPages()
        {
            AddLog("PROGRESS: DONE SENDING GRAPHICS PAGES.");
            StopFrozenTimer();
        }

        /// <summary>
        /// SendGraphicsPage leaves the index one past the page it sent, so stepping back resends
        /// that page. Example: after page 7 is sent the index is 8; this sets it to 7, and the send
        /// writes page 7 and returns the index to 8.
        /// </summary>
        private void ResendGraphicsPage()
        {
            _graphicPageNumberIndex--;
            AddLog("ERROR: GRAPHICS PAGE TIMEOUT. RESENDING GRAPHICS PAGE {0}".FormatWith(_graphicPageNumberIndex));
            SendGraphicsPage();
        }

        /// <summary>
        /// The timestamp is updated even on the final call, so the frozen timer measures from the
        /// last attempt. Progress follows the application formula: index / count * 0.8 + 0.1.
        /// </summary>
        private bool SendGraphicsPage()
        {
            lock (_graphicLock) 
            {
                _lastGraphicsPageSend = DateTime.Now;
                var pageCount = _heroBlastGraphicsFile.GetPageCount();
                if (_graphicPageNumberIndex >= pageCount)
                {
                    FireUpdateProgressChanged(0.90);
                    return true;
                }

                double progress = (_graphicPageNumberIndex/(double) pageCount)*0.8 + AudioStep2AProgress;
                FireUpdateProgressChanged(progress);

                IEnumerable<byte> pageBytes = _heroBlastGraphicsFile.GetPage(_graphicPageNumberIndex);
                new Commands.ServerHeroBlastWriteBinaryPage(SerialPortCommunicator, HeroBlastPageType.Graphics, _graphicPageNumberIndex, pageBytes).Send();
                _graphicPageNumberIndex++;
                return false;
            }
        }

        private void CompleteGraphicsUpdate()
        {
            AddLog("FINISH: Graphics Update");
            _customDeviceInformation.GraphicsImageVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();
            _updatingGraphics = false;
            FireUpdateProgressChanged(1);
            CurrentUpdateComplete();
        }

        /// <summary>
        /// Order of steps: erase the audio memory, enter binary mode, write the non-blank 256-byte
        /// pages, exit binary mode, complete. Unlike graphics, there is no memory-mode change and
        /// no verification. The page counts are read once here for the page loop and the progress
        /// formula.
        /// </summary>
        private void UpdateAudio()
        {
            AddLog("START: Audio Update");
            _updatingAudio = true;
            _heroBlastAudioFile = HeroBlastAudioFileParser.Factory(NextUpdateFilePath, 256);
            if (_heroBlastAudioFile == null)
            {
                AddLog("ERROR: COULD NOT PARSE AUDIO FILE");
                return;
            }

            _audioPageCount = _heroBlastAudioFile.GetPageCount();
            _audioPageCountExcludingBlanks = _heroBlastAudioFile.GetPageCountExcludingBlanks();
            _audioPageNumberIndex = 0;

            UpdateScreen("Audio");
            FireUpdateProgressChanged(0.01);
            EraseAudioMemory();
        }

        /// <summary>
        /// There is no _updatingAudio check here. On success the retries are cleared and the
        /// erase-progress timer stops, setting progress to 0.09, before binary mode is entered. On
        /// failure the erase is repeated while ShouldRetry allows it. The counter is not cleared
        /// when the audio update starts, so it carries on from UpdateScreen: after one successful
        /// print it is 1, and two more erase attempts follow.
        /// </summary>
        private void OnClientHeroBlastEraseNuvotonResponse(ClientHeroBlastEraseNuvotonResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }
            AddLog("PROGRESS: DONE ERASING AUDIO MEMORY ({0}).".FormatWith(message.WasSucess ? "SUCCESS" : "FAILED"));
            if (message.WasSucess)
            {
                ClearRetries();
                StopAudioEraseProgressTimer();
                EnterBinaryMode();
            }
            else
            {
                if (ShouldRetry())
                {
                    EraseAudioMemory();
                }
            }
        }
        
        private void OnClientHeroBlastEnterBinaryModeAudioResponse(ClientHeroBlastEnterBinaryModeResponse message)
        {
            if (!IsFromThisDevice(message) || !_updatingAudio)
            {
                return;
            }

            AddLog("PROGRESS: DONE ENTERING BINARY MODE.");
            FireUpdateProgressChanged(AudioStep2AProgress);
            StartSendingAudioPages();
        }

        /// <summary>
        /// A success clears the counter so each page gets its own retries. After three failures in
        /// a row nothing is resent here, and the frozen timer resends once 2 s have passed since
        /// the last send.
        /// </summary>
        private void OnClientHeroBlastBinaryWriteAudioDataResponse(ClientHeroBlastBinaryWriteAudioDataResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }

            if (message.WasSuccess)
            {
                ClearRetries();
                if (SendAudioPage())
                {
                    StopSendingAudioPages();
                    ExitBinaryMode();
                }
            }
            else if (ShouldRetry())
            {
                ResendAudioPage();
            }
        }

        /// <summary>
        /// Exiting binary mode is the last audio step; there is no verification.
        /// </summary>
        private void OnClientHeroBlastExitBinaryModeAudioResponse(ClientHeroBlastExitBinaryModeResponse message)
        {
            if (!IsFromThisDevice(message) || !_updatingAudio)
            {
                return;
            }

            AddLog("PROGRESS: DONE EXITING BINARY MODE.");
            CompleteAudioUpdate();
        }

        private void EraseAudioMemory()
        {
            AddLog("PROGRESS: ERASING AUDIO MEMORY...");
            StartAudioEraseProgressTimer();
            new Commands.ServerHeroBlastEraseNuvoton(SerialPortCommunicator).Send();
        }

        private void StartAudioEraseProgressTimer()
        {
            _audioEraseUpdateProgressTimer.Start();
        }

        /// <summary>
        /// Also called on erase success, so progress jumps to 0.09 even if the timer has not
        /// reached it.
        /// </summary>
        private void StopAudioEraseProgressTimer()
        {
            if (_audioEraseUpdateProgressTimer.Enabled)
            {
                _audioEraseUpdateProgressTimer.Stop();
            }
            FireUpdateProgressChanged(AudioStep1Progress);
        }

        /// <summary>
        /// The step is (0.09 + 0.01) / 500 = 0.0002 per 100 ms tick. From 0.01 it takes 400 ticks,
        /// about 40 s, to reach 0.09, and then the timer stops itself.
        /// </summary>
        private void AudioEraseUpdateProgressTimerOnElapsed(object sender, ElapsedEventArgs args)
        {
            const double graphicsProgressMax = AudioStep1Progress;
            const double graphicsProgressIncrease = (AudioStep1Progress + 0.01)/500;
            var progress = Math.Min(graphicsProgressMax, LastProgressReported + graphicsProgressIncrease);
            if (progress >= graphicsProgressMax)
            {
                StopAudioEraseProgressTimer();
            }
            FireUpdateProgressChanged(progress);
        }

        private void StartSendingAudioPages()
        {
            AddLog("PROGRESS: SENDING AUDIO PAGES...");
            StartFrozenTimer();
            SendAudioPage();
        }

        private void StopSendingAudioPages()
        {
            AddLog("PROGRESS: DONE SENDING AUDIO PAGES.");
            StopFrozenTimer();
        }

        /// <summary>
        /// SendAudioPage stops the loop right after incrementing past the page it sent, so the
        /// index minus one is that sent, non-blank page, even when blank pages were skipped before
        /// it.
        /// </summary>
        private void ResendAudioPage()
        {
            _audioPageNumberIndex--;
            AddLog("ERROR: AUDIO PAGE TIMEOUT. RESENDING AUDIO PAGE {0}.".FormatWith(_audioPageNumberIndex));
            SendAudioPage();
        }

        /// <summary>
        /// Walks forward from the index and skips pages whose bytes are all 0xFF until it sends
        /// one. Example: with pages 0 to 4 where pages 2 and 3 are blank, the call after page 1's
        /// reply checks 2 and 3, sends 4 and leaves the index at 5. It returns true only when no
        /// page was sent and the end was reached, which triggers the exit from binary mode.
        /// </summary>
        private bool SendAudioPage()
        {
            lock (_audioLock) 
            {
                _lastAudioPageSend = DateTime.Now;
                var pageSent = false;
                while (!pageSent && _audioPageNumberIndex < _audioPageCount)
                {
                    UpdateAudioPageProgress();
                    var pageBytes = _heroBlastAudioFile.GetPage(_audioPageNumberIndex).ToList();
                    if (pageBytes.Any(x => x != 0xFF))
                    {
                        new Commands.ServerHeroBlastWriteBinaryPage(SerialPortCommunicator, HeroBlastPageType.Audio, _audioPageNumberIndex, pageBytes).Send();
                        pageSent = true;
                    }
                    _audioPageNumberIndex++;
                }

                if (!pageSent && _audioPageNumberIndex >= _audioPageCount)
                {
                    FireUpdateProgressChanged(AudioStep2BProgress);
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The index counts every page but the divisor counts only non-blank pages, so the raw
        /// value can go past 0.99 and is capped. Example: 1000 pages, 500 of them non-blank, at
        /// index 600 gives 600 / 500 * 0.89 + 0.1 = 1.168, which becomes 0.99.
        /// </summary>
        private void UpdateAudioPageProgress()
        {
            double progress = _audioPageNumberIndex/(double) _audioPageCountExcludingBlanks*0.89 + AudioStep2AProgress;
            progress = Math.Min(AudioStep2BProgress, progress);
            FireUpdateProgressChanged(progress);
        }

        private void CompleteAudioUpdate()
        {
            AddLog("FINISH: Audio Update");
            _customDeviceInformation.AudioVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();
            _updatingAudio = false;
            FireUpdateProgressChanged(1);
            CurrentUpdateComplete();
        }

        /// <summary>
        /// Unsubscribing removes every handler that ChangeEventHubSubscription(true) added in the
        /// constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ChangeEventHubSubscription(false);
        }

        #region Communication

        /// <summary>
        /// Used after a communication bootloader file when the next file still needs the bridge; it
        /// sends the same start command as the application path.
        /// </summary>
        private void StartCommBootloader()
        {
            AddLog("PROGRESS: STARTING COMM BOOTLOADER...");
            new Commands.ServerHeroBlastApplicationStart(SerialPortCommunicator).Send();
            
            //  Take time to start up Bootloader
            Thread.Sleep(1500);
        }

        /// <summary>
        /// A path containing "overwrite", in any case, marks a communication bootloader update; any
        /// other .a43 file is a communication application update. A device in the bootloader is
        /// first started into its application, with a 1.5 s wait. A closed bridge is opened, and
        /// its reply leads to the hold. An open bridge is reused: the application is restarted and
        /// the hold happens straight away on this thread.
        /// </summary>
        private void UpdateCommunication()
        {
            _updatingCommBootloader = NextUpdateFilePath.ToLower().Contains("overwrite");
            _updatingComm = !_updatingCommBootloader;
            AddLog("START: Communication " + (_updatingCommBootloader ? "Bootloader" : "Application") + " Update");
            if (DeviceInformation.IsInBootloader)
            {
                new Commands.ServerHeroBlastApplicationStart(SerialPortCommunicator).Send();
                Thread.Sleep(1500);
            }
            UpdateScreen("Comm " + (_updatingCommBootloader ? "Boot" : "App"));
            FireUpdateProgressChanged(0.01);
            if (!_isCommBridgeOpen)
            {
                OpenCommunicationChannel();
            }
            else
            {
                new Commands.ServerHeroBlastApplicationStart(SerialPortCommunicator).Send();
                Thread.Sleep(1500);
                HoldCommunicationChannel();
            }
        }
        
        /// <summary>
        /// The flag is set when the command is sent, not when the reply arrives.
        /// </summary>
        private void OpenCommunicationChannel()
        {
            _isCommBridgeOpen = true;
            AddLog("PROGRESS: OPENING COMMUNICATION CHANNEL...");
            new Commands.ServerHeroBlastCommunicationOpen(SerialPortCommunicator).Send();
        }

        private void HoldCommunicationChannelOpen()
        {
            AddLog("PROGRESS: HOLDING COMMUNICATION CHANNEL OPEN...");
            new Commands.ServerHeroBlastCommunicationHold(SerialPortCommunicator).Send();
        }

        /// <summary>
        /// The one-second pauses surround the return command; they block the calling thread for
        /// about 2 s.
        /// </summary>
        private void ReturnFromCommunicationChannel()
        {
            _isCommBridgeOpen = false;
            AddLog("PROGRESS: CLOSING COMMUNICATION CHANNEL...");
            Thread.Sleep(1000);
            new Commands.ServerHeroBlastCommunicationReturn(SerialPortCommunicator).Send();
            Thread.Sleep(1000); //  Make sure the Return is done before the update continues
            AddLog("PROGRESS: DONE CLOSING COMMUNICATION CHANNEL.");
        }

        /// <summary>
        /// Builds a file service that holds only this file: listed as a bootloader file if the path
        /// contains "bootloader", otherwise as an application file. Then it runs a nested
        /// UpdateStandardUsbDevice on the same communicator, with IsInBootloader forced true and
        /// its own message factory. Progress and completion arrive through the two handlers wired
        /// here.
        /// </summary>
        private void StartCommunicationUpdate()
        {
            AddLog("PROGRESS: SENDING UPDATE...");

            //  Get the update to be sent
            var customRetrieveUpdateFileService = new CustomRetrieveUpdateFileService();
            if (NextUpdateFilePath.ToLower().Contains("bootloader"))
            {
                customRetrieveUpdateFileService.SetBootloaderFiles(DeviceType.HeroBlast, new string[] { NextUpdateFilePath });
            }
            else
            {
                customRetrieveUpdateFileService.SetApplicationFiles(DeviceType.HeroBlast, new string[] { NextUpdateFilePath });
            }
            FireUpdateProgressChanged(AudioStep2AProgress);

            //  Get the update process started
            var customDeviceInformation = new CustomDeviceInformation(DeviceInformation) { IsInBootloader = true };
            var updateDeviceMessageFactory = new UpdateDeviceMessageFactory(SerialPortCommunicator.ComPort);
            var serialPortService = new Services.SerialPortService(SerialPortCommunicator, customDeviceInformation.DeviceType, updateDeviceMessageFactory);
            var standardUpdateDevice = new UpdateStandardUsbDevice(customDeviceInformation, SerialPortCommunicator, customRetrieveUpdateFileService, serialPortService);
            standardUpdateDevice.UpdateProgressChanged += CommunicationStandardUpdateOnUpdateProgressChanged;
            standardUpdateDevice.UpdateComplete += CommunicationStandardUpdateOnUpdateComplete;
            standardUpdateDevice.Update();
        }

        /// <summary>
        /// Re-applies the HeroBlast message factory after the nested updater before reporting
        /// completion. Clearing both flags makes later open replies and nested-updater events be
        /// ignored.
        /// </summary>
        private void CompleteCommunicationUpdate()
        {
            AddLog("FINISH: Communication Update");

            _customDeviceInformation.ComProcessorVersion = VersionValidationUtility.ParseFileVersion(NextUpdateFilePath).ToStringWithModifier();

            _updatingComm = false;
            _updatingCommBootloader = false;

            SetMessageFactory();

            FireUpdateProgressChanged(1);

            CurrentUpdateComplete();
        }

        /// <summary>
        /// Ignored once a hold has been sent, or when no communication update is running, so only
        /// the first open reply starts the transfer.
        /// </summary>
        private void OnClientHeroBlastCommunicationOpenResponse(ClientHeroBlastCommunicationOpenResponse message)
        {
            if (!IsFromThisDevice(message))
            {
                return;
            }

            if (_communicationHoldSent)
            {
                return;
            }

            if (!_updatingComm && !_updatingCommBootloader)
            {
                return;
            }

            AddLog("PROGRESS: DONE OPENING COMMUNICATION CHANNEL.");
            HoldCommunicationChannel();
        }

        /// <summary>
        /// The flag is set before anything is sent so a repeated open reply cannot start a second
        /// transfer. The 500 ms pause and StartCommunicationUpdate run on the calling thread.
        /// </summary>
        private void HoldCommunicationChannel()
        {
            _communicationHoldSent = true;
            FireUpdateProgressChanged(0.02);
            HoldCommunicationChannelOpen();
            Thread.Sleep(500); //  Safety measure
            StartCommunicationUpdate();
        }

        /// <summary>
        /// NaN values are dropped. Otherwise progress maps to 0.1 + percent * 0.8 * (current /
        /// total); for example, file 1 of 2 at 0.5 gives 0.1 + 0.5 * 0.8 * 0.5 = 0.3.
        /// </summary>
        private void CommunicationStandardUpdateOnUpdateProgressChanged(object sender, UpdateProgressChangedEventArgs args)
        {
            if (double.IsNaN(args.UpdateProgressPercent))
            {
                return;
            }

            if (!_updatingComm && !_updatingCommBootloader)
            {
                return;
            }
            
            var standardUpdatePercent = (double)args.CurrentUpdateCount / args.TotalUpdateCount;
            double progress = AudioStep2AProgress + args.UpdateProgressPercent * 0.8 * standardUpdatePercent;
            FireUpdateProgressChanged(progress);
        }

        /// <summary>
        /// If the upcoming file does not need the bridge, the channel is closed. If it does and
        /// this was the bootloader, the communication bootloader is started. Otherwise the bridge
        /// is left open for the next file. The handlers are then removed from the nested updater so
        /// it no longer calls back into this object.
        /// </summary>
        private void CommunicationStandardUpdateOnUpdateComplete(object sender, UpdateCompleteEventArgs args)
        {
            if (!_updatingComm && !_updatingCommBootloader)
            {
                return;
            }

            AddLog("PROGRESS: DONE SENDING UPDATE.");

            //Done. Close the communication that was opened.
            if (!DoesNextUpdateFileRequireCommunicationBridge())
            {
                ReturnFromCommunicationChannel();   
            }
            else if (_updatingCommBootloader)
            {
                StartCommBootloader();
            }


            var standardUpdateDevice = (UpdateUsbDevice) sender;
            standardUpdateDevice.UpdateProgressChanged -= CommunicationStandardUpdateOnUpdateProgressChanged;
            standardUpdateDevice.UpdateComplete -= CommunicationStandardUpdateOnUpdateComplete;

            CompleteCommunicationUpdate();
        }

        /// <summary>
        /// Looks at the file that GetNextUpdateFile returns now and checks whether its lower-cased
        /// path contains "comm"; null means no further file.
        /// </summary>
        private bool DoesNextUpdateFileRequireCommunicationBridge()
        {
            string file = GetNextUpdateFile();
            return file != null && file.ToLower().Contains("comm");
        }

        #endregion

    }
}
