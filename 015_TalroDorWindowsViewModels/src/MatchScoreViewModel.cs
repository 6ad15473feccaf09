/*
 * Abstract base for a match score view model. It holds the game mode, the match type, the left and
 * right team groups, the merged team list and the countdown, started and live flags. The
 * constructor sets the mode and match type before choosing the mission image, then builds Teams
 * from both groups. StartCountdown, StartMatch and Stop move the flags through one lifecycle.
 * Subclasses supply winners and completion, and may override the Accept hooks, Reset and Init.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public abstract class MatchScoreViewModel : BaseViewModel<MatchScoreViewModel>
    {
        /// <summary>
        /// One instance per view model, for subclasses to draw random values from.
        /// </summary>
        protected readonly Random Random = new Random();

        protected MatchScoreViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup)
        {
            GameMode = gameMode;
            // Starts false, and nothing in this class sets it to true.
            AllowManualWinSelection = false;
            MatchType = matchType;
            // GetImageSource reads both GameMode and MatchType, so both must be assigned before
            // this call.
            GameModeImageSource = GetImageSource();

            // This also fills Teams, so Teams is non-null once the constructor returns.
            SetTeamGroups(leftSideTeamGroup, rightSideTeamGroup);
        }

        public string GameModeImageSource
        {
            get { return GetValue(c => c.GameModeImageSource); }
            set { SetValue(c => c.GameModeImageSource, value); }
        }

        /// <summary>
        /// A plain auto-property that does not use SetValue, so changing it raises no notification.
        /// GetImageSource is its only reader.
        /// </summary>
        private MatchType MatchType { get; set; }

        public GameModeType GameMode
        {
            get { return GetValue<MatchScoreKillsViewModel, GameModeType>(c => c.GameMode); }
            set { SetValue<MatchScoreKillsViewModel, GameModeType>(c => c.GameMode, value); }
        }

        public ObservableCollection<MatchTeamViewModel> Teams
        {
            get { return GetValue(c => c.Teams); }
            set { SetValue(c => c.Teams, value); }
        }

        public MatchTeamGroupViewModel LeftSideTeamGroup
        {
            get { return GetValue(c => c.LeftSideTeamGroup); }
            set { SetValue(c => c.LeftSideTeamGroup, value); }
        }

        public MatchTeamGroupViewModel RightSideTeamGroup
        {
            get { return GetValue(c => c.RightSideTeamGroup); }
            set { SetValue(c => c.RightSideTeamGroup, value); }
        }

        public IEnumerable<MatchHostDeviceViewModel> TeamHostDevices
        {
            // Computed on every read from the current teams and their device lists, in team order.
            // It has no stored value of its own.
            get { return Teams.SelectMany(t => t.MatchHostDevices); }
        }

        public bool AllowManualWinSelection
        {
            get { return GetValue(c => c.AllowManualWinSelection); }
            set { SetValue(c => c.AllowManualWinSelection, value); }
        }

        public bool MatchStarted
        {
            get { return GetValue(c => c.MatchStarted); }
            set { SetValue(c => c.MatchStarted, value); }
        }

        public bool CountdownRunning
        {
            get { return GetValue(c => c.CountdownRunning); }
            set { SetValue(c => c.CountdownRunning, value); }
        }

        public bool IsLiveMatch
        {
            get { return GetValue(c => c.IsLiveMatch); }
            set { SetValue(c => c.IsLiveMatch, value); }
        }

        public virtual void StartCountdown()
        {
            // This only raises the flag. StartMatch is what clears it again.
            CountdownRunning = true;
        }

        public virtual void StartMatch()
        {
            // Going from countdown to match clears CountdownRunning, so the two flags are not both
            // set by this lifecycle.
            CountdownRunning = false;
            MatchStarted = true;
        }

        public virtual void Stop()
        {
            // CountdownRunning is left as it is. If Stop is called during a countdown, that flag
            // stays true.
            MatchStarted = false;
        }

        /// <summary>
        /// The base version does nothing, so subclasses override it to clear their own scores.
        /// </summary>
        public virtual void Reset()
        {
        }

        public abstract IEnumerable<MatchTeamViewModel> GetMatchWinners();

        /// <summary>
        /// The teams with the highest score (all of them on a tie); none when there are no scores.
        /// </summary>
        protected static IEnumerable<MatchTeamViewModel> TopScoringTeams(IEnumerable<ScoreIntViewModel> scores)
        {
            // With scores A=3, B=5, C=5, the groups ordered by key are 5:[B,C] then 3:[A], so B
            // and C are returned. With no scores, FirstOrDefault gives null and the code returns
            // an empty array.
            var best = scores.GroupBy(x => x.Score).OrderByDescending(x => x.Key).FirstOrDefault();
            return best?.Select(x => x.Team).ToArray() ?? new MatchTeamViewModel[0];
        }

        public abstract bool IsGameComplete();

        /// <summary>
        /// The base version accepts every event. A subclass can return false to refuse some shooter
        /// and shot device pairs.
        /// </summary>
        public virtual bool AcceptClientKilled(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            return true;
        }

        public virtual bool AcceptClientHitDamaged(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            return true;
        }

        public virtual bool AcceptServerKilled(MatchHostDeviceViewModel device)
        {
            return true;
        }

        protected MatchTeamViewModel GetMatchTeamViewModelByRoleType(RoleType roleType)
        {
            // All returns true on an empty sequence, so a team with no devices matches any role.
            // If more than one team qualifies, the first in Teams wins.
            var cpuTeam = Teams.FirstOrDefault(x => x.MatchHostDevices.All(n => roleType.Equals(n.RoleType)));
            // When no team matches, a new empty team is returned instead of null, so callers can
            // use the result without a null check.
            return cpuTeam ?? new MatchTeamViewModel();
        }

        protected void SetTeamGroups(MatchTeamGroupViewModel left, MatchTeamGroupViewModel right)
        {
            LeftSideTeamGroup = left;
            RightSideTeamGroup = right;

            // Union keeps the left group's teams first, then adds the right group's teams that are
            // not already present. Duplicates are judged by the team type's default equality.
            Teams =
                new ObservableCollection<MatchTeamViewModel>(
                    LeftSideTeamGroup.Teams.Union(RightSideTeamGroup.Teams));
        }

        private string GetImageSource()
        {
            // Unknown or unlisted modes fall through to Blank.png. The paths use WPF component
            // resource syntax.
            switch (GameMode)
            {
                case GameModeType.Alamo:
                    return "/TalroDor;component/Resources/Images/Missions/Alamo.png";
                case GameModeType.BigBoss:
                    return "/TalroDor;component/Resources/Images/Missions/BigBoss.png";
                case GameModeType.BlackHawkDown:
                    return "/TalroDor;component/Resources/Images/Missions/BlackHawkDown.png";
                case GameModeType.Borg:
                    return "/TalroDor;component/Resources/Images/Missions/Borg.png";
                case GameModeType.TeamCombat:
                    // Five modes choose their image by match type: TeamCombat, Espionage,
                    // HellsBells, JudgeDredd, MilitaryIntel and SupplyGrab. For TeamCombat, single
                    // or double elimination gives TeamDeathmatch.png, and any other type gives
                    // TeamCombatDraveZo.png.
                    return MatchType == MatchType.SingleElimination || MatchType == MatchType.DoubleElimination
                        ? "/TalroDor;component/Resources/Images/Missions/TeamDeathmatch.png"
                        : "/TalroDor;component/Resources/Images/Missions/TeamCombatDraveZo.png";
                case GameModeType.DomesticThreat:
                    return "/TalroDor;component/Resources/Images/Missions/DomesticThreat.png";
                case GameModeType.Domination:
                    return "/TalroDor;component/Resources/Images/Missions/Domination.png";
                case GameModeType.Elimination:
                    return "/TalroDor;component/Resources/Images/Missions/Elimination.png";
                case GameModeType.Espionage:
                    return MatchType == MatchType.SingleElimination || MatchType == MatchType.DoubleElimination
                        ? "/TalroDor;component/Resources/Images/Missions/Espionage.png"
                        : "/TalroDor;component/Resources/Images/Missions/EspionageDraveZo.png";
                case GameModeType.HellsBells:
                    return MatchType == MatchType.SingleElimination || MatchType == MatchType.DoubleElimination
                        ? "/TalroDor;component/Resources/Images/Missions/HellsBells.png"
                        : "/TalroDor;component/Resources/Images/Missions/SchoolBellDraveZo.png";
                case GameModeType.JudgeDredd:
                    return MatchType == MatchType.SingleElimination || MatchType == MatchType.DoubleElimination
                        ? "/TalroDor;component/Resources/Images/Missions/JudgeDredd.png"
                        : "/TalroDor;component/Resources/Images/Missions/JudgeDreddDraveZo.png";
                case GameModeType.Juggernaut:
                    return "/TalroDor;component/Resources/Images/Missions/Juggernaut.png";
                case GameModeType.Medics:
                    return "/TalroDor;component/Resources/Images/Missions/Medics.png";
                case GameModeType.MilitaryIntel:
                    return MatchType == MatchType.SingleElimination || MatchType == MatchType.DoubleElimination
                        ? "/TalroDor;component/Resources/Images/Missions/MilitaryIntel.png"
                        : "/TalroDor;component/Resources/Images/Missions/MissingHomeworkDraveZo.png";
                case GameModeType.Reaper:
                    return "/TalroDor;component/Resources/Images/Missions/Reaper.png";
                case GameModeType.Recon:
                    return "/TalroDor;component/Resources/Images/Missions/Recon.png";
                case GameModeType.SafeCracker:
                    return "/TalroDor;component/Resources/Images/Missions/SafeCracker.png";
                case GameModeType.Sniper:
                    return "/TalroDor;component/Resources/Images/Missions/Sniper.png";
                case GameModeType.SupplyGrab:
                    return MatchType == MatchType.SingleElimination || MatchType == MatchType.DoubleElimination
                        ? "/TalroDor;component/Resources/Images/Missions/SupplyGrab.png"
                        : "/TalroDor;component/Resources/Images/Missions/HungerGamesDraveZo.png";
                case GameModeType.Swat:
                    return "/TalroDor;component/Resources/Images/Missions/Swat.png";
                case GameModeType.Ubl:
                    return "/TalroDor;component/Resources/Images/Missions/Ubl.png";
                case GameModeType.WhackAMole:
                    return "/TalroDor;component/Resources/Images/Missions/WhackAMole.png";
                case GameModeType.Infected:
                    return "/TalroDor;component/Resources/Images/Missions/Infected.png";
                case GameModeType.JailBreak:
                    return "/TalroDor;component/Resources/Images/Missions/JailBreak.png";
                case GameModeType.Terminator:
                    return "/TalroDor;component/Resources/Images/Missions/Terminator.png";
                default:
                    return "/TalroDor;component/Resources/Images/Missions/Blank.png";
            }
        }

        /// <summary>
        /// The constructor does not call this, so IsLiveMatch stays false until Init runs.
        /// </summary>
        public virtual void Init(bool isLive)
        {
            IsLiveMatch = isLive;
        }
    }
}
