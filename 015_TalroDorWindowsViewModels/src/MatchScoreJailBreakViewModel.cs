/*
 * Runs the JailBreak game mode, where players on the TeamB role are convicts who escape by scoring
 * on domination boxes. The constructor wraps every domination box in a MatchDominationBox keyed by
 * Id and subscribes to the shared dispatcher timer. After TicksBeforeEscape ticks the handler
 * unsubscribes, opens the tubes and, in a live match, activates the boxes. From then on
 * StartDominationBox records escapes. Escaped convicts are dimmed and, when live, queued for a
 * server kill and a Disappear flash. The escape count decides the winner and when the game is
 * complete, and Stop and Reset undo the timer hookup and the box and flash state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Media;
using System.Windows.Threading;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Windows.ViewModels.MatchEvents;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Windows.ViewModels
{
    public class MatchScoreJailBreakViewModel : MatchScoreViewModel, IMatchScoreDominationViewModel
    {
        /// <summary>
        /// Number of timer ticks counted before the tubes open and escapes are allowed.
        /// </summary>
        private const int TicksBeforeEscape = 60;
        private const double EscapeOpacity = 0.5;
        private const ServerFlashType ConvictServerFlashType = ServerFlashType.Disappear;

        /// <summary>
        /// Two-thirds share of convicts that must escape for TeamB to win.
        /// </summary>
        private static readonly decimal MinimalAmountRadtio = 0.6666666666666666666666666667M;

        private readonly DispatcherTimer _dispatcherTimer;
        private readonly IDictionary<Guid, MatchDominationBox> _matchDominationBoxes;
        /// <summary>
        /// Convict devices that have already escaped; its count is the escape score, and membership
        /// blocks a second escape or a server kill.
        /// </summary>
        private readonly List<MatchHostDeviceViewModel> _escapedConvicts = new List<MatchHostDeviceViewModel>();
        private readonly MatchHostDeviceViewModelKillQueue _matchHostDeviceViewModelKillQueue = new MatchHostDeviceViewModelKillQueue();
        private readonly MatchStandardPageViewModel _matchStandardPageViewModel;
        private readonly ServerFlashAndAcknowledgementSenderCollection _serverFlashAndAcknowledgementSenderCollection =
            new ServerFlashAndAcknowledgementSenderCollection();

        /// <summary>
        /// Counts timer ticks toward TicksBeforeEscape.
        /// </summary>
        private int _amountTicks;
        /// <summary>
        /// Set once the tick count is reached; until then, domination box hits and escapes are
        /// refused.
        /// </summary>
        private bool _areTubesActive;

        public MatchScoreJailBreakViewModel(MatchStandardPageViewModel matchStandardPageViewModel, DispatcherTimer dispatcherTimer)
            : base(GameModeType.JailBreak, matchStandardPageViewModel.MatchType,
                matchStandardPageViewModel.LeftSideTeamGroup, matchStandardPageViewModel.RightSideTeamGroup)
        {
            _matchStandardPageViewModel = matchStandardPageViewModel;
            _matchDominationBoxes = GetDominationBoxes(_matchStandardPageViewModel);
            _dispatcherTimer = dispatcherTimer;
            _dispatcherTimer.Tick += OnDispatcherTimerTick;
        }

        private IEnumerable<MatchTeamViewModel> ConvictMatchTeamViewModels
        {
            get
            {
                return GetMatchTeamViewModelsWithRoleType(RoleType.TeamB);
            }
        }

        public string DisplayAmountEscaped
        {
            get
            {
                return "{0} / {1}".FormatWith(AmountOfEscapedConvicts, AmountOfConvicts);
            }
        }

        public int AmountOfConvicts
        {
            get
            {
                // Counts every device of the convict teams except domination boxes, so the boxes
                // are not counted as convicts.
                return ConvictMatchTeamViewModels.SelectMany(x => x.MatchHostDevices.Where(n => !DeviceType.DominationBox.Equals(n.DeviceType))).Count();
            }
        }

        public int AmountOfEscapedConvicts
        {
            get
            {
                return _escapedConvicts.Count;
            }
        }

        public Brush ConvictTeamColorBrush
        {
            get
            {
                // First() throws if no team holds a TeamB device.
                return ConvictMatchTeamViewModels.First().ColorBrush;
            }
        }

        public int MinimalAmountOfEscapedConvictsNeededToWin
        {
            get
            {
                // The cast truncates toward zero: 9 convicts give 6.0000…3, which becomes 6; 10
                // convicts give 6.67, which also becomes 6.
                return (int)(AmountOfConvicts * MinimalAmountRadtio);
            }
        }

        public int RemainingAmountOfEscapedConvicts
        {
            get
            {
                // Convicts that may stay inside while TeamB can still win, e.g. 10 − 6 = 4.
                return AmountOfConvicts - MinimalAmountOfEscapedConvictsNeededToWin;
            }
        }

        /// <summary>
        /// Returns true only when the tubes are open, the shooter has not escaped yet, the box is
        /// one of this mode's boxes and that box reports the shooter escaped; on success it scores
        /// the shooter and raises change notifications for the counters.
        /// </summary>
        public bool StartDominationBox(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox, MatchEventBase matchEvent)
        {
            var isEscapedShooterValid = _areTubesActive
                                        && !_escapedConvicts.Contains(shooter);
            if (isEscapedShooterValid)
            {
                var localMatchDominationBox = GetLocalMatchDominationBox(dominationBox);
                isEscapedShooterValid = localMatchDominationBox != null && localMatchDominationBox.DidShooterEscape(shooter);
            }

            if (isEscapedShooterValid)
            {
                EscapeShooter(shooter);
                matchEvent.ScoreNotificationMessage(shooter);
                OnPropertyChanged<MatchScoreJailBreakViewModel, string>(x => x.DisplayAmountEscaped);
                OnPropertyChanged<MatchScoreJailBreakViewModel, int>(x => x.AmountOfEscapedConvicts);
            }
            return isEscapedShooterValid;
        }

        /// <summary>
        /// Dimming always happens, but the kill and flash commands go out only in a live match, so
        /// non-live play leaves the devices alone.
        /// </summary>
        private void EscapeShooter(MatchHostDeviceViewModel shooter)
        {
            _escapedConvicts.Add(shooter);
            
            shooter.Opacity = EscapeOpacity;

            if (!_matchStandardPageViewModel.IsLiveMatch)
            {
                return;
            } 

            _matchHostDeviceViewModelKillQueue.AddToQueue(shooter);
            _serverFlashAndAcknowledgementSenderCollection.Add(shooter.ZigbeeAddress,
                ConvictServerFlashType);
        }

        private void OnDispatcherTimerTick(object sender, EventArgs e)
        {
            // The counter goes up before the comparison, so the 60th tick is the first one that
            // passes.
            var allowTeamsToEscape = ++_amountTicks >= TicksBeforeEscape;
            if (!allowTeamsToEscape)
            {
                return;
            }

            // Unsubscribing makes the activation run once, even though the timer keeps running for
            // other handlers.
            _dispatcherTimer.Tick -= OnDispatcherTimerTick;
            _areTubesActive = true;

            if (_matchStandardPageViewModel.IsLiveMatch)
            {
                _matchDominationBoxes.Values.ForEach(x => x.Activate());
            }
        }

        /// <summary>
        /// Both paths end in the base rule, but a hit on a domination box is refused before the
        /// tubes open, and it is always refused when the shooter has the TeamA role.
        /// </summary>
        public override bool AcceptClientHitDamaged(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            if (DeviceType.DominationBox.Equals(shotDevice.DeviceType))
            {
                if (!_areTubesActive || RoleType.TeamA.Equals(shooterDevice.RoleType))
                {
                    return false;
                }

                return base.AcceptClientHitDamaged(shooterDevice, shotDevice);
            }

            return base.AcceptClientHitDamaged(shooterDevice, shotDevice);
        }

        private IEnumerable<MatchTeamViewModel> GetMatchTeamViewModelsWithRoleType(RoleType roleType)
        {
            // A team qualifies if any one of its devices has the role, so a team can appear for
            // more than one role.
            return Teams.Where(x => x.MatchHostDevices.Any(n => roleType.Equals(n.RoleType)));
        }

        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // TeamB teams win when escapes reach the threshold, e.g. 6 of 10; otherwise the TeamA
            // teams win.
            var hasConvictsWon = AmountOfEscapedConvicts >= MinimalAmountOfEscapedConvictsNeededToWin;
            var roleType = hasConvictsWon ? RoleType.TeamB : RoleType.TeamA;
            var winners = GetMatchTeamViewModelsWithRoleType(roleType);

            return winners;
        }

        public override bool IsGameComplete()
        {
            // Completion only happens when every convict has escaped; reaching the winning
            // threshold alone does not end the game.
            return AmountOfConvicts.Equals(AmountOfEscapedConvicts);
        }

        private static IDictionary<Guid, MatchDominationBox> GetDominationBoxes(MatchStandardPageViewModel matchStandardPageViewModel)
        {
            // Bucket colours of visible teams, with duplicates removed, are handed to every box.
            var dominationBucketColors = matchStandardPageViewModel.Teams.Where(x => x.IsVisible)
                .Select(x => x.Color.ToDominationBucketColor())
                .Distinct();
            // ToDictionary throws if two domination boxes share an Id.
            var dominationBoxes =
                matchStandardPageViewModel.DominationBoxes.ToDictionary(
                    x => x.Id,
                    x => new MatchDominationBox(x, dominationBucketColors, matchStandardPageViewModel));
            return dominationBoxes;
        }

        /// <summary>
        /// Boxes are deactivated and the queued kills and flashes stopped before a repeated
        /// Location flash is sent on a pool thread, so the caller is not blocked while it repeats.
        /// </summary>
        public override void Stop()
        {
            _matchDominationBoxes.Values.ForEach(x => x.Deactivate());
            _serverFlashAndAcknowledgementSenderCollection.Stop();
            _matchHostDeviceViewModelKillQueue.Stop();

            ThreadPool.QueueUserWorkItem(delegate { new ServerFlash(ServerFlashType.Location).SendRepeated(25, 5); });

            _dispatcherTimer.Tick -= OnDispatcherTimerTick;

            base.Stop();
        }

        private MatchDominationBox GetLocalMatchDominationBox(MatchHostDeviceViewModel dominationBox)
        {
            if (dominationBox == null)
            {
                return null;
            }

            MatchDominationBox localMatchDominationBox;
            // A failed lookup leaves null, which StartDominationBox treats as an invalid box.
            _matchDominationBoxes.TryGetValue(dominationBox.Id, out localMatchDominationBox);
            return localMatchDominationBox;
        }

        public override bool AcceptServerKilled(MatchHostDeviceViewModel device)
        {
            // The device always leaves the kill queue, but an escaped convict is never accepted as
            // killed, so a kill from the queue does not count against it.
            _matchHostDeviceViewModelKillQueue.RemoveFromQueue(device);

            return !_escapedConvicts.Contains(device) && base.AcceptServerKilled(device);
        }

        public override void Reset()
        {
            // Clears the escapes and hooks the tick handler up again so the countdown can run for
            // the next round.
            _escapedConvicts.Clear();

            _dispatcherTimer.Tick += OnDispatcherTimerTick;

            base.Reset();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The sender collection is disposed after the base cleanup.
            _serverFlashAndAcknowledgementSenderCollection.Dispose();
        }
    }
}
