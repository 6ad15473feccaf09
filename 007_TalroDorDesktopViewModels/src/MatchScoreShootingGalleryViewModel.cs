/*
 * Runs a shooting gallery match. Targets and shooters are sorted out of the match's host devices,
 * and a shared 250 ms timer drives first a countdown and then repeating rounds. Each phase change
 * is broadcast to the gallery clients as a UDP payload through the shooting gallery service.
 * StartCountdown must run first, because it is the only place the timer is started; StartMatch
 * then swaps the countdown handler for the match handler on the running timer, and Stop halts the
 * timer and detaches both handlers. The match never ends by itself, since IsGameComplete always
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.IP;
using PelbeNo.Windows.Commands;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchScoreShootingGalleryViewModel : MatchScoreViewModel, IMatchShootingGalleryClientStateContext
    {
        public event EventHandler IsMutedChanged;
        public event EventHandler ResetLevel;
        public event EventHandler<CountDownSecondsEventArg> StartGame;
        public event EventHandler StopGame;
        public event EventHandler TimmerTick;

        private const int RoundSeconds = 36;
        private const int WaitSeconds = 12;

        private readonly DispatcherTimer _dispatcherTimer = new DispatcherTimer(DispatcherPriority.Normal, UiThread.Dispatcher) { Interval = TimeSpan.FromMilliseconds(250) };
        /// <summary>
        /// Targets keyed by Zigbee address and filled in the constructor; a second device with the
        /// same address replaces the first.
        /// </summary>
        private readonly IDictionary<string, MatchShootingGalleryClient> _matchShootingGalleryClients = new Dictionary<string, MatchShootingGalleryClient>();
        /// <summary>
        /// Every host device that is not a gallery client counts as a player, keyed by its view
        /// model.
        /// </summary>
        private readonly IDictionary<MatchHostDeviceViewModel, ShootingGalleryMatchPlayer> _shootingGalleryMatchPlayers = new Dictionary<MatchHostDeviceViewModel, ShootingGalleryMatchPlayer>();
        private readonly IMatchShootingGalleryClientGenerator _matchShootingGalleryClientGenerator;
        private readonly IShootingGalleryService _shootingGalleryService = Container.GetObject<IShootingGalleryService>();
        private int _countDownSeconds;
        /// <summary>
        /// Counts 250 ms ticks during the countdown, so that only every fourth tick, once a second,
        /// lowers the count.
        /// </summary>
        private int _countUpInterval;
        /// <summary>
        /// Ticks left in the current round. It starts at zero, so the first match tick already
        /// begins a round.
        /// </summary>
        private int _seconds;

        public MatchScoreShootingGalleryViewModel(MatchStandardPageViewModel matchStandardPageViewModel, int countDownSeconds) : base(matchStandardPageViewModel.GameModeType, matchStandardPageViewModel.MatchType, matchStandardPageViewModel.LeftSideTeamGroup, matchStandardPageViewModel.RightSideTeamGroup)
        {
            _countDownSeconds = countDownSeconds;

            foreach (MatchHostDeviceViewModel matchHostDeviceViewModel in matchStandardPageViewModel.TeamHostDevices)
            {
                if (matchHostDeviceViewModel.DeviceType == DeviceType.ShootingGalleryClient)
                {
                    _matchShootingGalleryClients[matchHostDeviceViewModel.ZigbeeAddress] = new MatchShootingGalleryClient(this, matchHostDeviceViewModel.MacAddress, matchHostDeviceViewModel.ZigbeeAddress);
                    continue;
                }
                _shootingGalleryMatchPlayers[matchHostDeviceViewModel] = new ShootingGalleryMatchPlayer(matchHostDeviceViewModel);
            }

            // The client and player counts are fixed here, so the generator does not see devices
            // added later.
            _matchShootingGalleryClientGenerator = new ClassicMatchShootingGalleryClientGenerator(_matchShootingGalleryClients.Count, _shootingGalleryMatchPlayers.Count, WaitSeconds, 10);
            ToggleSoundCommand = new RelayCommand(ToggleSound);
        }

        public ICommand ToggleSoundCommand
        {
            get { return GetValue(() => ToggleSoundCommand); }
            set { SetValue(() => ToggleSoundCommand, value); }
        }

        private IEnumerable<string> AllMacAddresses => _matchShootingGalleryClients.Values.Select(x => x.MacAddress);

        public bool IsMuted
        {
            get { return GetValue(() => IsMuted); }
            set { SetValue(() => IsMuted, value); }
        }

        public MatchShootingGalleryClientTargetContext Generate()
        {
            // Falls back to a fixed Plinko context whenever the generator or its result is null.
            return _matchShootingGalleryClientGenerator?.GenerateMatchShootingGalleryClientTargetContext() ?? new MatchShootingGalleryClientTargetContext(0, WaitSeconds, 0, ShootingGalleryTargetType.Plinko, WaitSeconds);
        }

        public override bool AcceptClientHitDamaged(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            // Both lookups throw KeyNotFoundException if the shot device is not a registered
            // client or the shooter is not a registered player.
            _matchShootingGalleryClients[shotDevice.ZigbeeAddress].Shot(_shootingGalleryMatchPlayers[shooterDevice]);
            return false;
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            return new MatchTeamViewModel[0];
        }

        public override bool IsGameComplete()
        {
            return false;
        }

        public override void StartCountdown()
        {
            base.StartCountdown();
            StartGame.SafeInvoke(this, new CountDownSecondsEventArg(_countDownSeconds));
            UdpPayload udpPayload = new UdpPayload.Builder()
                .ToggleAnnouncement(AllMacAddresses, true)
                .ToggleLogo(false)
                .CountDown(_countDownSeconds)
                .Build();
            _shootingGalleryService.Send(udpPayload);
            _dispatcherTimer.Tick += OnCountdownDispatcherTimerTick;
            _dispatcherTimer.Start();
        }

        public override void StartMatch()
        {
            base.StartMatch();
            UdpPayload udpPayload = new UdpPayload.Builder()
                .CountDown(0)
                .Build();
            _shootingGalleryService.Send(udpPayload);

            // Removing before adding leaves a single handler on the timer, so countdown ticks stop
            // the moment the match starts.
            _dispatcherTimer.Tick -= OnCountdownDispatcherTimerTick;
            _dispatcherTimer.Tick += OnMatchDispatcherTimerTick;
        }

        public override void Stop()
        {
            base.Stop();
            _dispatcherTimer.Stop();
            // Removing a handler that is not attached does nothing, so Stop can detach both
            // handlers whatever phase the match was in.
            _dispatcherTimer.Tick -= OnCountdownDispatcherTimerTick;
            _dispatcherTimer.Tick -= OnMatchDispatcherTimerTick;
            UdpPayload udpPayload = new UdpPayload.Builder()
                .EndGame()
                .ToggleLogo(true)
                .ToggleAnnouncement(null, false)
                .Build();
            _shootingGalleryService.Send(udpPayload);
            StopGame.SafeInvoke(this, EventArgs.Empty);
        }

        private void OnCountdownDispatcherTimerTick(object sender, EventArgs e)
        {
            // Example: ticks 1 to 3 return early and tick 4 sends the count lowered by one. With
            // 250 ms ticks, the clients see one step per second.
            if ( ++_countUpInterval % 4 != 0)
            {
                return;
            }

            UdpPayload udpPayload = new UdpPayload.Builder()
                .CountDown(--_countDownSeconds)
                .Build();

            _shootingGalleryService.Send(udpPayload);

            TimmerTick.SafeInvoke(sender, e);
        }

        private void OnMatchDispatcherTimerTick(object sender, EventArgs e)
        {
            // Unlike the countdown, TimmerTick fires on every 250 ms tick here.
            TimmerTick.SafeInvoke(sender, e);

            // RoundSeconds is counted in timer ticks, so a round of 36 ticks lasts about 9
            // seconds. When the count falls below 1, a new round begins, the generator is reset
            // and ResetLevel fires.
            if (--_seconds >= 1)
            {
                return;
            }

            _seconds = RoundSeconds;
            _matchShootingGalleryClientGenerator.Reset();
            ResetLevel.SafeInvoke(sender, e);
        }

        private void ToggleSound(object obj)
        {
            IsMuted = !IsMuted;
            IsMutedChanged.SafeInvoke(this, EventArgs.Empty);
        }
    }
}
