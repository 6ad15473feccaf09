/*
 * Runs the automated-play page. It starts a phone discovery server and a SignalR server, exposes
 * the collection of connected mobile devices, and refreshes that collection's view from a
 * background thread. It keeps the phone connection password in the system-information record,
 * seeding a default when none is stored or generating a random five-digit one on request. Event
 * hub handlers track the loaded match, keep the previous one as the last completed match, and keep
 * the video-playing flag in step with phone requests. After every video request the flag is pushed
 * to phones and alternate windows.
 */
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Mobile.Data;
using TalroDor.Desktop.ViewModels.Mobile.Discovery;
using TalroDor.Desktop.ViewModels.Mobile.Services;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Data.Enum;
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Utility;

namespace TalroDor.Desktop.ViewModels
{
    public class AutomatedPlayPageViewModel : IcePageViewModel<AutomatedPlayPageViewModel>, IPlayPage
    {
        private readonly PhoneDiscoveryServer _phoneDiscoveryServer;
        private readonly IDisposable _signalRServer;
        private readonly IMobilePushService _mobilePushService;

        private readonly TalroDor.Data.Services.ISystemInformationService _systemInformationService =
                Container.GetObject<TalroDor.Data.Services.ISystemInformationService>();

        public AutomatedPlayPageViewModel()
            : base(DisplayResources.Automated, IcePageType.AutomatedPlay)
        {
            // The static discovery settings declared at the bottom of the class are initialized
            // before the first instance is built, so they are ready here.
            _phoneDiscoveryServer = new PhoneDiscoveryServer(PhoneDiscoveryListenEndPoint, PhoneDiscoveryListenString, PhoneDiscoverySendPort, PhoneDiscoverySendString);
            _signalRServer = SignalRStartup.Start(SignalRUrl);

            MobileDevicesConnected = MobileDeviceManager.ConnectedDevices;

            RandomizePhoneConnectionPasswordCommand = new RelayCommand(x => RandomizePhoneConnectionPassword());
            ClearAllPhoneStatesCommand = new RelayCommand(x => ClearAllPhoneStates());

            EventHub.Subscribe<MobileMatchLoadedEventArgs>(OnMobileMatchLoadedEventArgs);
            EventHub.Subscribe<MobileMatchPlayVideoEventArgs>(OnMobileMatchPlayVideoEventArgs);
            EventHub.Subscribe<AlternateVideoControlInitalizaedEventArgs>(OnAlternateVideoControlInitialized);

            _mobilePushService = Container.GetObject<IMobilePushService>();

            // Marked as background so the endless refresh loop does not keep the process alive at
            // exit.
            var thread = new Thread(RefreshPhoneStateThread) { IsBackground = true };
            thread.Start();
        }

        private void RefreshPhoneStateThread()
        {
            while (true)
            {
                // Refreshing the default collection view has to happen on the UI thread. It
                // re-reads the items, so device changes that raise no collection notification
                // still show up, about twice a second.
                UiThread.Invoke(() => System.Windows.Data.CollectionViewSource.GetDefaultView(MobileDevicesConnected).Refresh());
                Thread.Sleep(500);
            }
        }

        public override void PageLoaded()
        {
            var systemInformation = _systemInformationService.GetSystemInformation();
            // Without a stored record, the password property keeps whatever value it already had.
            if (systemInformation == null) return;

            // An empty stored password is replaced by a fixed default, which is saved so later
            // loads read it back; otherwise the stored password is shown as it is.
            if (string.IsNullOrEmpty(systemInformation.PhoneConnectionPassword))
            {
                PhoneConnectionPassword = "12345";
                systemInformation.PhoneConnectionPassword = PhoneConnectionPassword;
                _systemInformationService.SaveSystemInformation(systemInformation);
            }
            else
            {
                PhoneConnectionPassword = systemInformation.PhoneConnectionPassword;
            }
        }

        public ObservableCollection<ConnectedMobileDevice> MobileDevicesConnected
        {
            get => GetValue(c => c.MobileDevicesConnected);
            set => SetValue(c => c.MobileDevicesConnected, value);
        }

        public string PhoneConnectionPassword
        {
            get => GetValue(c => c.PhoneConnectionPassword);
            set => SetValue(c => c.PhoneConnectionPassword, value);
        }

        public ICommand RandomizePhoneConnectionPasswordCommand { get; set; }

        private void RandomizePhoneConnectionPassword()
        {
            // maxValue is exclusive, so the password is five digits, from 10000 to 99999.
            var password = NextSecureInt(10000, 100000).ToString();

            var systemInformation = _systemInformationService.GetSystemInformation();
            systemInformation.PhoneConnectionPassword = password;
            _systemInformationService.SaveSystemInformation(systemInformation);
            PhoneConnectionPassword = password;
        }

        private static int NextSecureInt(int minValue, int maxValue)
        {
            var bytes = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }

            // The range is 90000 here. For example, random bytes that read as 123456 give 123456 %
            // 90000 = 33456, plus 10000 = 43456.
            var range = (uint)(maxValue - minValue);
            return (int)(BitConverter.ToUInt32(bytes, 0) % range) + minValue;
        }

        public ICommand ClearAllPhoneStatesCommand { get; set; }

        public bool IsPlayingVideo { get; set; }
        public MatchSetupViewModel LoadedMatch { get; set; }
        public MatchStandardPageViewModel LastCompletedMatch { get; set; }



        private void ClearAllPhoneStates()
        {
            // Clears the global state shared across phones and sends them back to the home page.
            MobileDeviceManager.UpdateGlobalState(x => x.Clear());
            MobileDeviceManager.CurrentMobileDevicePage = MobileDevicePage.HomePage;
        }

        private void OnMobileMatchLoadedEventArgs(MobileMatchLoadedEventArgs loadedMatchEventArgs)
        {
            // Before the match is replaced, the previous match's standard page is kept as the last
            // completed match. A null incoming match clears LoadedMatch but leaves
            // LastCompletedMatch as it was.
            if (loadedMatchEventArgs.LoadedMatch != null)
                LastCompletedMatch = LoadedMatch?.MatchStandardPageViewModel;

            LoadedMatch = loadedMatchEventArgs.LoadedMatch;
        }

        private void OnMobileMatchPlayVideoEventArgs(MobileMatchPlayVideoEventArgs playVideoEventArgs)
        {
            // A toggle flips the flag, and a stop request while playing takes the same path;
            // stopping publishes StopVideoEventArgs first. Otherwise a non-echo request sets the
            // flag to PlayVideo: not playing with PlayVideo true sets it true, while an echo
            // leaves it unchanged. No start event is published here.
            if (playVideoEventArgs.Toggle || (IsPlayingVideo && !playVideoEventArgs.PlayVideo))
            {
                if (IsPlayingVideo)
                {
                    EventHub.Publish(new StopVideoEventArgs());
                }
                IsPlayingVideo = !IsPlayingVideo;
            }
            else if (!playVideoEventArgs.Echo)
                IsPlayingVideo = playVideoEventArgs.PlayVideo;

            // The resulting flag is pushed to phones and alternate windows on every call, even
            // when it did not change.
            _mobilePushService.ForceLoadPageUpdate(new ForceLoadPageUpdateTransportModel()
            {
                PlayingVideo = IsPlayingVideo,
            });

            AlternateWindowHelper.Instance.UpdateAlternateWindows();
        }
        private void OnAlternateVideoControlInitialized(AlternateVideoControlInitalizaedEventArgs obj)
        {
            // With no loaded match there is no mission to pick a video from, so no video is
            // started.
            if (LoadedMatch == null) return;
            var videoPlayer = DevicePathUtility.GetVideoPath(LoadedMatch.SelectedMission.GameModeType);
            EventHub.Publish(new StartVideoEventArgs(videoPlayer));
        }
        // The multicast group comes from the PhoneDiscoveryAddress setting, so a run can point it elsewhere.
        private static readonly IPEndPoint PhoneDiscoveryListenEndPoint = new IPEndPoint(IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["PhoneDiscoveryAddress"] ?? "239.192.30.7"), 30007);
        /// <summary>
        /// These values and the listen endpoint above are passed straight to PhoneDiscoveryServer
        /// in the constructor.
        /// </summary>
        private static readonly string PhoneDiscoveryListenString = "talrodor";
        private static readonly int PhoneDiscoverySendPort = 38008;
        private static readonly string PhoneDiscoverySendString = "engine";
        /// <summary>
        /// The asterisk host makes the SignalR server listen on port 8080 for any host name.
        /// </summary>
        private static readonly string SignalRUrl = "http://*:8080";
    }
}
