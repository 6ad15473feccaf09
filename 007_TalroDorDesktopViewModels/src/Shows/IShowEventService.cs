/*
 * Receives match lifecycle notifications (load, countdown start and end, start, device entry,
 * timer ticks, stop and winner choice) and game-mode events such as domination, target,
 * juggernaut, round and ticket changes. Each method is passed the device, team or score view
 * models that the event concerns.
 */
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.MatchEvents;
using System.Collections.Generic;

namespace TalroDor.Desktop.ViewModels.Shows
{
    public interface IShowEventService
    {
        void OnMatchBaseEvent(MatchEventBase ev);

        void OnMatchLoaded();

        void OnCountdownStart(MatchPageViewModel match);

        void OnCountdownEnd(MatchPageViewModel match);

        void OnMatchStart();

        void OnDeviceEntersGame(MatchHostDeviceViewModel device);

        /// <summary>
        /// Two Match_Tick overloads exist: one takes an object sender, matching the standard
        /// event-handler shape, and the other takes a DurationDispatchTimer directly.
        /// </summary>
        void Match_Tick(object sender, DurationDispatchTimerTickEventArgs e);

        void Match_Tick(DurationDispatchTimer timer, DurationDispatchTimerTickEventArgs e);

        void OnMatchStop();

        /// <summary>
        /// Receives a sequence of teams, so more than one winner can be passed.
        /// </summary>
        void OnWinnerChosen(IEnumerable<MatchTeamViewModel> matchTeamViewModel);

        //Match Events

        void OnJailBreakEscape(MatchHostDeviceViewModel shooter);

        /// <summary>
        /// Takes the current and maximum health as ints.
        /// </summary>
        void OnBorgHealthRemaining(int value, int maxValue);

        void OnReconRunScore(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target);

        void OnDominationTubeActivated(MatchHostDeviceViewModel target);

        void OnDominationHitTwoThirds(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target);

        void OnDominationTakeover(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target);

        void OnDominationTubeDeactivated(MatchHostDeviceViewModel target);

        void OnRoundAdvanced(MatchTeamViewModel team, MatchHostDeviceViewModel target);

        void OnTicketsRemaining(ScoreIntViewModel scoreTeam);

        void OnTargetActivated(MatchHostDeviceViewModel target);

        void OnTargetCaptured(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target);

        void OnTargetDeactivated(MatchHostDeviceViewModel target);

        void OnJuggernautActivated(MatchHostDeviceViewModel target);

        void OnJuggernautHit(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target);

        /// <summary>
        /// Unlike the other event methods, this takes a HostDeviceViewModel rather than a
        /// MatchHostDeviceViewModel.
        /// </summary>
        void OnTargetHitOutOfGame(HostDeviceViewModel target);
    }
}
