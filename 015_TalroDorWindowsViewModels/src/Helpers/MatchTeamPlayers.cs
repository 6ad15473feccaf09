/*
 * Answers health and death questions about the host devices of a single team by filtering or
 * folding its MatchHostDevices collection on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class MatchTeamPlayers
    {
        private const short MinHealth = 0;
        private readonly MatchTeamViewModel _matchTeamViewModel;

        public MatchTeamPlayers(MatchTeamViewModel matchTeamViewModel)
        {
            _matchTeamViewModel = matchTeamViewModel;
        }

        public bool HaveAnyKilledPlayers()
        {
            return _matchTeamViewModel.MatchHostDevices.Any(x => x.TimesKilled > 0);
        }

        public IEnumerable<MatchHostDeviceViewModel> GetDeadNotKilledPlayers()
        {
            return _matchTeamViewModel.MatchHostDevices.Where(x => x.IsDead && x.TimesKilled == 0);
        }

        public short GetLowestPlayerHealth()
        {
            // Folds from short.MaxValue with a running Math.Min, then clamps at zero: healths 40
            // and -5 give 0, and an empty set returns 32767 unchanged.
            var lowestScore = GetAlivePlayers().Aggregate<MatchHostDeviceViewModel, short>(short.MaxValue, GetLeastHealthValue);
            return Math.Max(MinHealth, lowestScore);
        }

        public IEnumerable<MatchHostDeviceViewModel> GetAlivePlayers()
        {
            // Counts as alive any device not flagged IsServerKill, whatever its CurrentHealth.
            return _matchTeamViewModel.MatchHostDevices.Where(x => !x.IsServerKill);
        }

        private static short GetLeastHealthValue(short current, MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            return Math.Min(current, matchHostDeviceViewModel.CurrentHealth);
        }
    }
}
