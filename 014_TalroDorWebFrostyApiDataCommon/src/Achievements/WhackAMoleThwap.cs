/*
 * Progress achievement over a player's global ranking record. Completion needs at least ten
 * WhackAMole hits in total, and outside WhackAMole mode it returns false. Progress copies
 * ShotsHitWhackAMole into CurrentValue unchanged.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using static PelbeNo.Common.Languages.DisplayResources;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements;

public class WhackAMoleThwap : GlobalPlayerRankingProgressAchievement
{
    public WhackAMoleThwap(SessionMode sessionMode) : base(
        AchievementType.WhackAMoleThwap,
        AchievementCategoryType.WhackAMole,
        WhackAMoleThwapDescription,
        10,
        AchievementType.PlayedGameWhackAMole,
        0,
        10, sessionMode)
    {
    }

    public override bool CheckComplete(GlobalPlayerRankingTransportModel value, GameModeType gameMode)
    {
        if (gameMode != GameModeType.WhackAMole) return false;

        return value.ShotsHitWhackAMole >= 10;
    }

    public override void ApplyProgress(GlobalPlayerRankingTransportModel currentValue)
    {
        // No cap is applied here, so the value assigned can exceed the ten that completion
        // requires.
        CurrentValue = currentValue.ShotsHitWhackAMole;
    }
}
