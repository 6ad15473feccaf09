namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// A player's global statistics for one session mode, as the automatic e-mails read them.
    /// </summary>
    public interface IGlobalPlayerRanking
    {
        int PlayerId { get; set; }

        int AchievementScore { get; set; }

        double SkillLevel { get; set; }

        int Score { get; set; }

        int Kills { get; set; }

        int Deaths { get; set; }

        int ShotsFired { get; set; }
    }
}
