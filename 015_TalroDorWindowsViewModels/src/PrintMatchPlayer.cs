namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// One player's line on a printed match, taken from the host device when the match is printed.
    /// </summary>
    public class PrintMatchPlayer
    {
        public PrintMatchPlayer(MatchHostDeviceViewModel matchHostDevice)
        {
            Score = matchHostDevice.Score;
            Kills = matchHostDevice.Kills;
            Deaths = matchHostDevice.TimesKilled;
            Fired = matchHostDevice.TotalShotsFired;
            Hit = matchHostDevice.Hits;
            LargestKillStreak = matchHostDevice.LargestKillStreak;
        }

        public int Deaths { get; private set; }

        public int Fired { get; private set; }

        public int Hit { get; private set; }

        public int Kills { get; private set; }

        public int LargestKillStreak { get; private set; }

        public int Rank { get; set; }

        public int Score { get; private set; }
    }
}
