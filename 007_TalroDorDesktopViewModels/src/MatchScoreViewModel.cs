/*
 * Holds the scoring state of one match for the desktop views and sends score details to mobile
 * devices. The constructor stores the mode and match type, picks a mission picture, builds the
 * team list from the left and right groups, and then takes the push service from the container.
 * Subclasses must supply the winners and may override the lifecycle calls (StartCountdown, then
 * StartMatch, then Stop, plus Init and Reset), the accept hooks and the score detail builder. The
 * base version accepts every kill and hit and never reports the game as complete. MatchTeamScores
 * adds up team kills for each side.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalroDor.Desktop.ViewModels.Mobile.Services;
using TalroDor.Mobile.Common.Data;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;
using Languages = PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Most properties are read and written through the base's GetValue and SetValue, keyed by a
    /// property expression rather than a backing field.
    /// </summary>
    public abstract class MatchScoreViewModel : BaseViewModel<MatchScoreViewModel>
    {
        /// <summary>
        /// Set as the constructor's last step, after the team groups, and used by both
        /// UpdateScoreDetails overloads.
        /// </summary>
        private readonly IMobilePushService _mobilePushService;

        /// <summary>
        /// Each subclass decides the winners. GetCurrentlyWinningTeams returns this result unless
        /// it is overridden.
        /// </summary>
        public abstract IEnumerable<MatchTeamViewModel> GetMatchWinners();

        /// <summary>
        /// One instance per view model, shared with subclasses.
        /// </summary>
        protected readonly Random Random = new Random();

        protected MatchScoreViewModel(GameModeType gameMode, MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup,
            MatchTeamGroupViewModel rightSideTeamGroup)
        {
            GameMode = gameMode;
            // True only when the mode is the enum's default value, the one whose underlying number
            // is 0. Any other mode turns manual win selection off.
            AllowManualWinSelection = gameMode == default(GameModeType);
            MatchType = matchType;
            // Worked out once from the constructor arguments. Setting GameMode later does not call
            // GetImageSource again, so the picture stays as it was.
            GameModeImageSource = GetImageSource(gameMode, matchType);
            // Both groups must be non-null here, because SetTeamGroups reads their Teams to build
            // the merged list.
            SetTeamGroups(leftSideTeamGroup, rightSideTeamGroup);
            _mobilePushService = Container.GetObject<IMobilePushService>();
        }

        public string GameModeImageSource
        {
            get { return GetValue(c => c.GameModeImageSource); }
            set { SetValue(c => c.GameModeImageSource, value); }
        }

        /// <summary>
        /// Private and set only in the constructor. Unlike the other values, it is a plain
        /// auto-property that does not go through GetValue and SetValue.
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

        /// <summary>
        /// Built again on each read from whatever Teams holds at that moment, so replacing Teams
        /// changes the result with no extra step.
        /// </summary>
        public IEnumerable<MatchHostDeviceViewModel> TeamHostDevices
        {
            get { return Teams.SelectMany(t => t.TeamHostDevices); }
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

        /// <summary>
        /// The base treats the leaders at any moment as the final winners. A subclass can override
        /// this to report who is ahead during the match.
        /// </summary>
        public virtual IEnumerable<MatchTeamViewModel> GetCurrentlyWinningTeams()
        {
            return GetMatchWinners();
        }

        /// <summary>
        /// The base never ends a game by itself. A subclass with an end condition returns true
        /// here.
        /// </summary>
        public virtual bool IsGameComplete()
        {
            return false;
        }

        public virtual void StartCountdown()
        {
            CountdownRunning = true;
        }

        /// <summary>
        /// Clears the countdown flag before setting the started flag, so the countdown and the
        /// match are never both marked as running at the end of this call.
        /// </summary>
        public virtual void StartMatch()
        {
            CountdownRunning = false;
            MatchStarted = true;
        }

        /// <summary>
        /// Only clears MatchStarted. CountdownRunning keeps its value, so stopping during a
        /// countdown leaves that flag set.
        /// </summary>
        public virtual void Stop()
        {
            MatchStarted = false;
        }

        public virtual void Reset()
        {
        }

        /// <summary>
        /// Returning true lets the kill count. A subclass returns false to reject it, for example
        /// based on the two devices' roles or teams.
        /// </summary>
        public virtual bool AcceptClientKilled(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            return true;
        }

        /// <summary>
        /// Accepts every hit by default, in the same way as AcceptClientKilled.
        /// </summary>
        public virtual bool AcceptClientHitDamaged(MatchHostDeviceViewModel shooterDevice, MatchHostDeviceViewModel shotDevice)
        {
            return true;
        }

        /// <summary>
        /// Accepts by default a kill reported by the server for a single device. A subclass may
        /// refuse it.
        /// </summary>
        public virtual bool AcceptServerKilled(MatchHostDeviceViewModel device)
        {
            return true;
        }

        /// <summary>
        /// Picks the first team in Teams whose roles all have the given type, or null if no team
        /// matches. All returns true for an empty list, so a team with no roles matches any role
        /// type.
        /// </summary>
        protected MatchTeamViewModel GetMatchTeamViewModelByRoleType(RoleType roleType)
        {
            return Teams.FirstOrDefault(x => x.Roles.All(n => n.RoleType == roleType));
        }

        protected void SetTeamGroups(MatchTeamGroupViewModel left, MatchTeamGroupViewModel right)
        {
            LeftSideTeamGroup = left;
            RightSideTeamGroup = right;
            // Union keeps the left group's teams first and drops repeats by equality. For example,
            // left {A, B} and right {B, C} give {A, B, C}. Each call puts a new collection in
            // place of Teams.
            Teams = new ObservableCollection<MatchTeamViewModel>(LeftSideTeamGroup.Teams.Union(RightSideTeamGroup.Teams));
        }

        /// <summary>
        /// Static, so it can be called without a match. Each mode maps to a fixed path, to one of
        /// two paths chosen by match type, or to one of two paths chosen by the display resource
        /// type that is active at the time of the call.
        /// </summary>
        public static string GetImageSource(GameModeType gameMode, MatchType matchType)
        {
            switch (gameMode)
            {
                case GameModeType.Alamo:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Alamo.png";

                case GameModeType.Alien:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/BigBoss.png";

                case GameModeType.BlackHawkDown:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/BlackHawkDown.png";

                case GameModeType.Borg:
                    // For this mode the match type plays no part. Only the display resource type
                    // chooses between the two pictures.
                    return Languages.DynamicResourceManager.DisplayResourceType == DisplayResourceType.IJoeDisplayResource
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/AlienInfection.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/Borg.png";

                case GameModeType.Casual:
                    // Casual, RespawnDeathMatch and Trouble share one pair of pictures. DraveZo
                    // and BattleRoyale get the first path, and every other match type gets the
                    // second.
                    return matchType == MatchType.DraveZo || matchType == MatchType.BattleRoyale
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/Deathmatch.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/TeamCombatDraveZo.png";

                case GameModeType.DomesticThreat:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/DomesticThreat.png";

                case GameModeType.Domination:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Domination.png";

                case GameModeType.Elimination:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Elimination.png";

                case GameModeType.Espionage:
                    // Uses the same match type test as Casual: DraveZo and BattleRoyale get the
                    // first path, and every other match type gets the second.
                    return matchType == MatchType.DraveZo || matchType == MatchType.BattleRoyale
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/Espionage.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/EspionageDraveZo.png";

                case GameModeType.Hacker:
                    // Chosen by the display resource type in the same way as Borg.
                    return Languages.DynamicResourceManager.DisplayResourceType == DisplayResourceType.IJoeDisplayResource
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/ShutItDown.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/Hacker.png";

                case GameModeType.HellsBells:
                    return matchType == MatchType.DraveZo || matchType == MatchType.BattleRoyale
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/HellsBells.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/SchoolBellDraveZo.png";

                case GameModeType.Infected:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Infected.png";

                case GameModeType.JailBreak:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/JailBreak.png";

                case GameModeType.JudgeDredd:
                    return matchType == MatchType.DraveZo || matchType == MatchType.BattleRoyale
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/JudgeDredd.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/JudgeDreddDraveZo.png";

                case GameModeType.Juggernaut:
                    return Languages.DynamicResourceManager.DisplayResourceType == DisplayResourceType.IJoeDisplayResource
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/AlienSpecimen.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/Juggernaut.png";

                case GameModeType.Medics:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Medics.png";

                case GameModeType.MilitaryIntelligence:
                    return matchType == MatchType.DraveZo || matchType == MatchType.BattleRoyale
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/MilitaryIntel.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/MissingHomeworkDraveZo.png";

                case GameModeType.Platoon:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Platoon.png";

                case GameModeType.Reaper:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Reaper.png";

                case GameModeType.Recon:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Recon.png";

                case GameModeType.Rush:
                    return Languages.DynamicResourceManager.DisplayResourceType == DisplayResourceType.IJoeDisplayResource
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/StormTheLab.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/Rush.png";

                case GameModeType.SafeCracker:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/SafeCracker.png";

                case GameModeType.Sniper:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Sniper.png";

                case GameModeType.Race:
                    return matchType == MatchType.DraveZo || matchType == MatchType.BattleRoyale
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/SupplyGrab.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/HungerGamesDraveZo.png";

                case GameModeType.Swat:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Swat.png";

                case GameModeType.Terminator:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Terminator.png";

                case GameModeType.UblGreen:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Ubl.png";

                case GameModeType.WhackAMole:
                    return Languages.DynamicResourceManager.DisplayResourceType == DisplayResourceType.IJoeDisplayResource
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/SelfDestruct.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/WhackAMole.png";

                case GameModeType.EndOfDays:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/EndOfDays.png";

                case GameModeType.RespawnDeathMatch:
                    return matchType == MatchType.DraveZo || matchType == MatchType.BattleRoyale
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/Deathmatch.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/TeamCombatDraveZo.png";

                case GameModeType.Trouble:
                    return matchType == MatchType.DraveZo || matchType == MatchType.BattleRoyale
                        ? "/TalroDor.Desktop;component/Resources/Images/Missions/Deathmatch.png"
                        : "/TalroDor.Desktop;component/Resources/Images/Missions/TeamCombatDraveZo.png";

                // Any mode without a case of its own gets the blank picture.
                default:
                    return "/TalroDor.Desktop;component/Resources/Images/Missions/Blank.png";
            }
        }

        public virtual void Init()
        {
        }

        public virtual MatchTeamScores MatchTeamScores()
        {
            var scores = new MatchTeamScores();
            // A group whose Teams is null scores 0. For example, teams with 3 and 5 kills give 8.
            // The group itself must not be null, because its Teams is read without a null check.
            scores.LeftScore = LeftSideTeamGroup.Teams?.Sum(x => x.TeamKills) ?? 0;
            scores.RightScore = RightSideTeamGroup.Teams?.Sum(x => x.TeamKills) ?? 0;
            return scores;
        }

        /// <summary>
        /// Returns null by default, so the parameterless UpdateScoreDetails sends nothing until a
        /// subclass builds real details.
        /// </summary>
        public virtual MatchScoreDetails MatchScoreDetails()
        {
            return null;
        }

        /// <summary>
        /// Passes the details on as given, with no null check, unlike the parameterless overload.
        /// </summary>
        protected void UpdateScoreDetails(MatchScoreDetails details)
        {
            _mobilePushService.UpdateScoreDetails(details);
        }

        protected void UpdateScoreDetails()
        {
            // Calls the overridable builder, so each subclass controls what is sent. A null result
            // is skipped and nothing is pushed.
            var details = MatchScoreDetails();
            if (details != null)
            {
                _mobilePushService.UpdateScoreDetails(details);
            }
        }
    }
}
