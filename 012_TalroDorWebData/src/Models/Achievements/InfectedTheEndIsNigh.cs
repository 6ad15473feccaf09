/*
 * Completes a Zombies-mode achievement for a Zombie-role player with a death and at least five
 * kills, when five consecutive kills after the first death fit within 120 seconds.
 * AreInfectionsWithinTimeLimit collects and sorts those kills, and the recursive helper slides a
 * five-kill window along them.
 */
using System;
using System.Linq;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class InfectedTheEndIsNigh : MatchPlayerAchievementBase
    {
        public const int MinimalNumberOfKills = 5;

        public const int MinimalAmountOfTime = 120;

        public InfectedTheEndIsNigh(Enums.SessionMode sessionMode) : base(AchievementType.InfectedTheEndIsNigh, 
            AchievementCategoryType.ZombieMode,
            DisplayResources.InfectedTheEndIsNighDescription,
            10, AchievementType.InfectedMaster, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            if (GameModeType.Zombies.Equals(gameModeType))
            {
                if (RoleType.Zombie.Equals(matchPlayer.RoleType) && matchPlayer.Deaths > 0 && matchPlayer.Kills >= MinimalNumberOfKills)
                {
                   return AreInfectionsWithinTimeLimit(matchPlayer);
                }
            }

            return false;
        }

        private bool AreInfectionsWithinTimeLimit(MatchPlayer matchPlayer)
        {
            var firstDeath = matchPlayer.MatchEventHits.Where(x => x.WasKilled).OrderBy(x => x.SecondsFromStart).First().SecondsFromStart;
            
            // Sorting is required because the window compares its first and fifth elements by
            // position; unsorted times would give wrong spans.
            var listOfKills = new MatchEventHitKillsForPlayer(matchPlayer.MatchTeam.Match.MatchTeams, matchPlayer.PlayerId)
                .Where(x => x.SecondsFromStart > firstDeath)
                .OrderBy(x => x.SecondsFromStart)
                .ToArray();

            return AreInfectionsWithinTimeLimit_Rec(listOfKills, 0);
        }

        private bool AreInfectionsWithinTimeLimit_Rec(MatchEventHit[] matchEventHits, int index)
        {
            // This is the index of the fifth kill in the window starting at index. With index 0 it
            // is 4, so fewer than five kills returns false at once.
            var last = index + MinimalNumberOfKills - 1;

            if (matchEventHits.Length <= last)
                return false;

            var currentTime = matchEventHits.ElementAt(index);
            var lastTime = matchEventHits.ElementAt(last);

            // Example: kills at 10, 40, 70, 100 and 140 s span 130 s, so the window moves to start
            // at 40. With a sixth kill at 150 s that span is 110 s, and the check returns true.
            if (lastTime.SecondsFromStart - currentTime.SecondsFromStart > MinimalAmountOfTime)
            {
                return AreInfectionsWithinTimeLimit_Rec(matchEventHits, ++index);
            }

            return true;
        }
    }
}
