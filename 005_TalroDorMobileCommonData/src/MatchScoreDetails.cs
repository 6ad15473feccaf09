/*
 * Gathers the mode-specific score display for a match into one object. GameMode names the mode,
 * and the members are grouped by mode; every mode member is nullable or a reference type, so a
 * sender can fill only the group for that mode and leave the rest null. Left and right team colors
 * apply to the paired left and right members in several groups.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class MatchScoreDetails
    {
        public GameModeType GameMode { get; set; }
        /// <summary>
        /// Gives the colors for the Left and Right members below, such as the Domination and
        /// Tickets progress pairs.
        /// </summary>
        public TeamColor LeftTeamColor { get; set; }
        public TeamColor RightTeamColor { get; set; }

        #region Recon Run

        /// <summary>
        /// Null means the value is not sent; zero is a real count.
        /// </summary>
        public int? ReconRunLeftFlagCarriers { get; set; }
        public int? ReconRunRightFlagCarriers { get; set; }

        #endregion

        #region Warzone

        /// <summary>
        /// A list because several players can hold this role at once; Borg Invasion below uses a
        /// single player instead.
        /// </summary>
        public List<MatchPlayerDisplay> JuggernautPlayers { get; set; }

        #endregion

        #region Judge Dredd

        public List<MatchPlayerDisplay> JudgeDreddPlayers { get; set; }

        #endregion

        #region Borg Invasion

        public MatchPlayerDisplay BorgPlayer { get; set; }

        #endregion

        #region Black Hawk Down

        public MatchProgress BlackHawkDownProgress { get; set; }

        #endregion

        #region Whack A Mole

        /// <summary>
        /// Holds the mole that is active now and, separately, the one last captured.
        /// </summary>
        public MatchPropDisplay WhackAMoleCurrentMole { get; set; }
        public MatchPropDisplay WhackAMoleCapturedMole { get; set; }

        #endregion

        #region Domination

        public MatchProgress DominationLeftTeamProgress { get; set; }
        public MatchProgress DominationRightTeamProgress { get; set; }

        #endregion

        #region Tickets

        public MatchProgress TicketsLeftTeamProgress { get; set; }
        public MatchProgress TicketsRightTeamProgress { get; set; }

        #endregion

        #region Jail Break

        public MatchProgress JailBreakEscapedConvicts { get; set; }

        #endregion

        #region Platoon

        /// <summary>
        /// Each side of Platoon has its own round number, round progress and countdown.
        /// </summary>
        public int? PlatoonLeftCurrentRound { get; set; }
        public MatchProgress PlatoonLeftRoundProgress { get; set; }
        public int? PlatoonLeftCountdown { get; set; }

        public int? PlatoonRightCurrentRound { get; set; }
        public MatchProgress PlatoonRightRoundProgress { get; set; }
        public int? PlatoonRightCountdown { get; set; }

        #endregion

        #region Rush

        /// <summary>
        /// Rush tracks one shared round for both sides, with a name for that round.
        /// </summary>
        public int? RushCurrentRound { get; set; }
        public MatchProgress RushRoundProgress { get; set; }
        public int? RushCountdown { get; set; }
        public string RushRoundName { get; set; }

        #endregion

        #region Hacker

        /// <summary>
        /// Counts of hacked and deactivated targets, plus upload progress shown as a bar.
        /// </summary>
        public int? HackerHackedTargets { get; set; }
        public int? HackerDeactivatedTargets { get; set; }
        public MatchProgress HackerUploadState { get; set; }

        #endregion
    }
}
