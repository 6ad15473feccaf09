/*
 * Awards an Espionage achievement to a winner of an Espionage match lasting 30 seconds or less.
 * Tactical session mode picks the Tactical type and Tactical parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class EspionageSwiftMomentum : MatchPlayerAchievementBase
    {
        public EspionageSwiftMomentum(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.EspionageSwiftMomentumTactical : AchievementType.EspionageSwiftMomentum, AchievementCategoryType.Espionage, DisplayResources.EspionageSwiftMomentumDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EspionageTactical : AchievementType.Espionage, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode == GameModeType.Espionage && matchPlayer.Winner)
                return TimeSpan.FromTicks(matchPlayer.MatchTeam.Match.ActualDuration).TotalSeconds <= 30;

            return false;
        }
    }
}
