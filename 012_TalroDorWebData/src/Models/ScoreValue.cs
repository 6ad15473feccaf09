using System;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Score values for each action that can occur in the game.
    /// This serves as a single-source definition that can be reference anywhere within the project.
    /// </summary>
    public static class ScoreValue
    {
        /// <summary>
        /// A standard hit that does not qualify as a kill.
        /// </summary>
        public const int StandardHit = 1;

        /// <summary>
        /// A hit to the headband, worth extra points.
        /// </summary>
        public const int HeadbandHit = 3;

        /// <summary>
        /// The player has been killed.
        /// </summary>
        public const int Kill = 10;

        /// <summary>
        /// Single kill streak bonus.
        /// </summary>
        public const int KillStreakBonus = 3;

        /// <summary>
        /// Score awarded to players upon team participation.  This is equivalent to winning.
        /// </summary>
        public const int Participation = 50;

        /// <summary>
        /// Points awarded to the team that won this battle.
        /// </summary>
        public const int Win = 75;

        /// <summary>
        /// The multiplier applied to individual scores should they exist on the winning team.
        /// </summary>
        public const double WinMultiplier = 1.5;

        /// <summary>
        /// Points awarded for capturing the Jail Break hand scanner.
        /// </summary>
        public const int JailBreakCapture = 500;

        /// <summary>
        /// Points awarded for capturing a Domination hand scanner.
        /// </summary>
        public const int DominationCapture = 35;

        /// <summary>
        /// Points awarded for capturing a Recon Run hand scanner.
        /// </summary>
        public const int ReconRunCapture = 50;

        /// <summary>
        /// Points awarded for capturing a Whack-A-Mole hand scanner.
        /// </summary>
        public const int WhackAMoleCapture = 25;

        /// <summary>
        /// Points awarded for capturing the Platoon hand scanner.
        /// </summary>
        public const int PlatoonCapture = 50;

        /// <summary>
        /// Points awarded for capturing the Hacker hand scanner.
        /// </summary>
        public const int HackerCapture = 10;

        /// <summary>
        /// Number of Domination takeovers alowed before ceasing to award points..
        /// </summary>
        public const int MaxDominationTakeoversForScore = 10;

        /// <summary>
        /// The maximum number of recon run captures before the player stops receiving points.
        /// </summary>
        public const int MaxReconRunCapturesForScore = 10;

        /// <summary>
        /// The maximum number of platoon captures before the player stops receiving points.
        /// </summary>
        public const int MaxPlatoonCaptures = 10;

        /// <summary>
        /// The maximum number of hacker captures before the player stops receiving points.
        /// </summary>
        public const int MaxHackerCaptures = 35;
    }
}
