/*
 * Drives the phone-side flow of picking a mission card and a show card, then stepping through the
 * card's missions. SelectMissionCardOption stores a game mode for each mission card group in
 * _randomlySelectedMissions and resets CurrentMissionOrder. GetNextMission reads both of these to
 * rebuild the shared NextMission. SkipMission, SkipToLastMission and SetMissionDuration change
 * CurrentMissionOrder or CurrentMissionDuration, then call GetNextMission and broadcast the result
 * to all clients. ChooseNextMission then replaces the game mode on NextMission with the one the
 * user picked.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Common.Services;
using TalroDor.Data.Services;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Data.Enum;
using TalroDor.Mobile.Common.Services;
using TalroDor.Web.Data.Client;
using Microsoft.AspNet.SignalR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    public partial class IcePhoneHub : Hub<IIcePhoneHubClient>
    {
        #region Options

        /// <summary>
        /// Returns false without a session. Selecting an option that is not already selected resets
        /// NextMission to NoMissionsSelected, so no mission from the previous card stays shown.
        /// </summary>
        public async Task<bool> SelectMissionCardOption(SelectPhoneOption<MissionCard> selection)
        {
            var state = GetState();
            var session = state?.GetSession();
            if (session == null)
                return false;

            if (!state.MissionCardOption.IsSelected(selection.Selection.FirstOrDefault()))
                NextMission = new NextMissionTransportModel { Status = MissionStatus.NoMissionsSelected };

            UpdateGlobalState(x => x?.MissionCardOption?.ClearAndSelectOption(Context.ConnectionId, selection));
            Clients.All.UpdateMissionCardOptions(state.MissionCardOption);

            var missionCard = state.GetMissionCard();
            // Recomputes the mission position from the matches already played on this card in this
            // session, so re-selecting a card resumes where it left off.
            UpdateCurrentMissionOrder(session.SessionId, missionCard.Id);

            var playedMatches = _matchService.GetMissionCardMatches(session.SessionId, missionCard.Id).ToList();
            var playedGameModes = playedMatches.Select(x => x.GameModeType).ToList();
            // Rebuilt for every selection. A group that already has a played match keeps that
            // match's game mode. Any other group gets a random mode not yet used anywhere on this
            // card. Example: Assault was played in group B and group A offers Assault and CTF, so
            // A gets CTF.
            _randomlySelectedMissions.Clear();
            foreach (var group in missionCard.MissionCardGroups.ToList())
            {
                var randomGameMode = GameModeType.Assault;
                var playedMatch = playedMatches.FirstOrDefault(x => x.MissionCardGroupId == group.Id);
                if (playedMatch == null)
                {
                    var currentUnplayedMissions = group.MissionCardGroupMissions.Where(x => playedGameModes.All(p => p != x.GameModeType)).ToList();
                    // Falls back to any of the group's missions once every mode it offers has been
                    // used, so a group always gets a mode.
                    randomGameMode = currentUnplayedMissions.Any() ? currentUnplayedMissions.PickRandom(1).First().GameModeType : group.MissionCardGroupMissions.PickRandom(1).First().GameModeType;
                    // add to played tomake sure a gamemode is not selected twice.
                    playedGameModes.Add(randomGameMode);
                }
                _randomlySelectedMissions[group.Id] = playedMatch?.GameModeType ?? randomGameMode;
            }

            return true;
        }
        
        /// <summary>
        /// Returns null when there is no session or when any exception occurs.
        /// </summary>
        public async Task<PhoneOptionList<ShowCard>> GetShowCardOptions()
        {
            try
            {
                var state = GetState();
                var session = state?.GetSession();
                if (session != null)
                {
                    var selectedMissionCard = state.GetMissionCard();
                    var missionsNeeded = new List<GameModeType>();
                    // One entry per mission in every group of the selected card; a show card must
                    // cover each of these game modes.
                    missionsNeeded.AddRange(selectedMissionCard.MissionCardGroups.SelectMany(g => g.MissionCardGroupMissions.Select(m => (m.GameModeType))));
                    var facilityId = _licenseProvider.GetCustomer().FacilityId;
                    var dbShows = _showService.GetShows().Where(x => !x.IsDeleted && x.FacilityId == facilityId);
                    // Keeps a show card only if, for each needed mode, one of its shows is a
                    // non-deleted show of this facility that either enables all modes or has that
                    // mode. Example: modes Assault and CTF, with shows X (Assault) and Y (all
                    // modes), passes.
                    var missionFilteredShowCards = _automationService.GetShowCards(facilityId).Where(sc =>
                        missionsNeeded.All(mission =>
                            sc.ShowCardShows.Any(scs => dbShows.Any(dbShow => dbShow.Id == scs.ShowId && (dbShow.EnableAllGameModes || dbShow.GameModeType == mission)))
                        )
                    ).ToList();
                    var showCardList = missionFilteredShowCards.Select(x => new ShowCard(x)).ToList();

                    // Passes the earlier selections along so a selection survives the list being
                    // rebuilt.
                    var showCardOption = PhoneOptionList<ShowCard>.WithOptions(ShowCardOptions, showCardList, state?.ShowCardOption?.SelectedOptions);
                    UpdateState(x => x.ShowCardOption = showCardOption);
                    
                    return state?.ShowCardOption ?? showCardOption;
                }
            }
            catch (Exception ex)
            {

            }

            return null;
        }

        /// <summary>
        /// Same flow as the mission card selection, without the mission order and game mode logic;
        /// returns false without a session.
        /// </summary>
        public async Task<bool> SelectShowCardOption(SelectPhoneOption<ShowCard> selection)
        {
            var deviceState = GetState();
            var session = deviceState?.GetSession();
            if(session != null)
            {
                UpdateGlobalState(state =>
                {
                    state?.ShowCardOption?.ClearAndSelectOption(Context.ConnectionId, selection);
                });
                Clients.All.UpdateShowCardOptions(deviceState.ShowCardOption);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null when the show card is not found for this facility or none of its shows fit
        /// the game mode; otherwise the id of one random fitting show.
        /// </summary>
        public async Task<Guid?> GetRandomSelectedShow(ShowCard showCard, GameModeType gameModeType)
        {
            var facilityId = _licenseProvider.GetCustomer().FacilityId;
            var dbShowCard = _automationService.GetShowCards(facilityId).FirstOrDefault(x => x.Id == showCard.Id);
            if(dbShowCard != null)
            {
                var shows = dbShowCard.ShowCardShows.Where(x => x.Show.EnableAllGameModes || x.Show.GameModeType == gameModeType);
                if(shows.Any())
                {
                    return shows.PickRandom()?.ShowId;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Returns the shared accessory counts object that SaveAccessoryCounts writes into.
        /// </summary>
        public async Task<VerifyAccessoriesTransportModel> GetAccessoryCounts()
        {
            return VerifyAccessoriesModel;
        }

        /// <summary>
        /// Copies the three counts into the existing object rather than replacing it, so every
        /// holder of VerifyAccessoriesModel sees the new values.
        /// </summary>
        public async Task<bool> SaveAccessoryCounts(VerifyAccessoriesTransportModel model)
        {
            VerifyAccessoriesModel.BellCount = model.BellCount;
            VerifyAccessoriesModel.DomTubeCount = model.DomTubeCount;
            VerifyAccessoriesModel.TargetCount = model.TargetCount;
            return true;
        }

        #endregion

        #region Mission Count Down

        /// <summary>
        /// Without arguments, it falls back to the card of NextMission's group and the current
        /// session.
        /// </summary>
        public void UpdateCurrentMissionOrder(Guid? facilitySessionId = null, Guid? missionCardId = null)
        {
            missionCardId = missionCardId ?? NextMission.MissionCardGroup.MissionCardId;
            var missionCard = _automationService.GetMissionCard(missionCardId.Value);
            var playedMatches = _matchService.GetMissionCardMatches(facilitySessionId ?? CurrentSession.SessionId, missionCardId.Value).ToList();
            // Takes the group of the first match the service returns as the last played group.
            var lastPlayedGroup = missionCard.MissionCardGroups.FirstOrDefault(x => x.Id == playedMatches.FirstOrDefault()?.MissionCardGroupId);
            var numberOfGroupPlays = playedMatches.Count(x => x.MissionCardGroupId == lastPlayedGroup.Id);
            // A repeating group is played twice before the order moves on. Example: group order 3
            // with RepeatMission played once gives offset 0 and order stays 3; played twice gives
            // order 4. A non-repeating order 3 gives 4.
            var repeatMissionOffset = numberOfGroupPlays < 2 ? 0 : 1;
            CurrentMissionOrder = lastPlayedGroup?.RepeatMission ?? false ? CurrentMissionOrder = lastPlayedGroup.Order + repeatMissionOffset : CurrentMissionOrder = (lastPlayedGroup?.Order ?? 0) + 1;
            // Clears any manual duration so the next mission uses its group's own duration.
            CurrentMissionDuration = null;
        }

        public async Task<NextMissionTransportModel> GetNextMission()
        {
            // Serialises callers, because every call rebuilds the shared NextMission.
            await NextMissionSelectionSemaphore.WaitAsync();
            try
            {
                var state = GetState();
                var session = state.GetSession();
                var missionCard = state.GetMissionCard();
                if (session == null || missionCard == null)
                    return null;



                var missionCardGroups = missionCard.MissionCardGroups.OrderBy(x => x.Order).ToList();

                NextMission = new NextMissionTransportModel();
                // Repeating groups count twice. Example: three groups with one repeating gives 4.
                NextMission.TotalMissions = missionCard.MissionCardGroups.Sum(x => x.RepeatMission ? 2 : 1);
                var playedMatches = _matchService.GetMissionCardMatches(session.SessionId, missionCard.Id).ToList();
                var currentMissionCardGroup = missionCard.MissionCardGroups.FirstOrDefault(x => x.Order == CurrentMissionOrder);
                var currentPlayedMissions = playedMatches.Where(x => x.MissionCardGroupId == currentMissionCardGroup?.Id);
                NextMission.MissionCardGroup = missionCardGroups.FirstOrDefault(x => x.Order == CurrentMissionOrder);
                // Position is the weight of all lower orders, plus 1 when the current repeating
                // group already has a played match, plus 1. Example: orders 1 (repeating), 2, 3 at
                // order 2 gives 2+0+1 = 3; order 1 played once gives 0+1+1 = 2.
                NextMission.CurrentMission = missionCard.MissionCardGroups.Where(x => x.Order < CurrentMissionOrder).Sum(x => x.RepeatMission ? 2 : 1) + ((currentMissionCardGroup?.RepeatMission ?? false) && currentPlayedMissions.Any(x => x.MissionCardGroupId == NextMission.MissionCardGroup?.Id) ? 1 : 0) + 1;
                // An order past the last group means the card is finished.
                if (NextMission.MissionCardGroup == null)
                {
                    NextMission.NoGroupsRemaining = true;
                    return NextMission;
                }
                // Uses the game mode pre-picked in SelectMissionCardOption; without one for this
                // group, NoMissions is flagged and the rest is skipped.
                if(_randomlySelectedMissions.TryGetValue(NextMission.MissionCardGroup.Id, out var selectedGameMode))
                {
                    NextMission.SelectedGameModeType = selectedGameMode;
                }
                else
                {
                    NextMission.NoMissions = true;
                    return NextMission;
                }

                NextMission.GameMode = new GameMode(_matchService.GetGameMode(NextMission.SelectedGameModeType.Value, session.SessionMode));
                // A duration set through SetMissionDuration overrides the group's duration in
                // seconds.
                NextMission.Duration = CurrentMissionDuration ?? TimeSpan.FromSeconds(NextMission.MissionCardGroup.Duration);
                NextMission.RequiresAccessories = RequiresAccessories(NextMission.GameMode);
                NextMission.RequiresAdditionalRoleAssignments = RequiresSpecializedRoles(NextMission.GameMode);
            }
            catch (Exception ex)
            {
                // Errors are reported, and NextMission is still returned as far as it was built.
                ErrorService.Instance.SendException(ex, _licenseProvider.GetCustomer().FacilityId);
            }
            finally
            {
                NextMissionSelectionSemaphore.Release();
            }

            return NextMission;
        }

        /// <summary>
        /// The duration stays in effect until UpdateCurrentMissionOrder clears it.
        /// </summary>
        public async Task<bool> SetMissionDuration(TimeSpan timeSpan)
        {
            CurrentMissionDuration = timeSpan;
            var nextMission = await GetNextMission();
            nextMission = nextMission.Clone();
            // The broadcast copy carries no selected game mode.
            nextMission.SelectedGameModeType = null;
            Clients.All.UpdateNextMissionSelectionPage(nextMission);
            return true;
        }

        public async Task<bool> SkipMission(bool backwards = false)
        {
            var missionCard = GetState()?.GetMissionCard();
            if (missionCard == null)
                return false;

            var minOrder = missionCard.MissionCardGroups.Min(x => x.Order);
            var maxOrder = missionCard.MissionCardGroups.Max(x => x.Order);
            // Clamps to the card's lowest and highest order. Example: orders 1 to 4, skipping
            // forward from 4 stays at 4. Any duration override is kept.
            CurrentMissionOrder = Math.Max(minOrder, Math.Min(maxOrder, CurrentMissionOrder + (!backwards ? 1 : -1)));
            Clients.All.UpdateNextMissionSelectionPage(await GetNextMission());
            return true;
        }

        public async Task<bool> SkipToLastMission()
        {
            var missionCard = GetState()?.GetMissionCard();
            if (missionCard == null)
                return false;

            CurrentMissionOrder = missionCard.MissionCardGroups.Max(x => x.Order);
            Clients.All.UpdateNextMissionSelectionPage(await GetNextMission());
            return true;
        }

        #endregion

        #region Pages

        #region Mission Card Selection Page

        /// <summary>
        /// Replaces the pre-picked game mode with the user's choice and recomputes the requirement
        /// flags for it, including mission team assignment, which GetNextMission does not set.
        /// </summary>
        public async Task<NextMissionTransportModel> ChooseNextMission(GameModeType gameMode)
        {
            var state = GetState();
            var session = state.GetSession();

            NextMission.SelectedGameModeType = gameMode;
            NextMission.GameMode = new GameMode(_matchService.GetGameMode(NextMission.SelectedGameModeType.Value, session.SessionMode));
            NextMission.RequiresMissionTeamAssignment = RequiresMissionTeamSelection(NextMission.GameMode);
            NextMission.RequiresAccessories = RequiresAccessories(NextMission.GameMode);
            NextMission.RequiresAdditionalRoleAssignments = RequiresSpecializedRoles(NextMission.GameMode);
            NextMission.Status = MissionStatus.MissionsSelected;
            // Clears earlier setup and the team, accessory and role selections so choices made for
            // the previous game mode do not carry over.
            CurrentMissionSetup = null;
            CurrentMatchSetup = null;
            UpdateGlobalState(x => x.MissionTeamOption.Clear());
            UpdateGlobalState(x => x.AccessoryOption.SelectedOptions.Clear());
            UpdateGlobalState(x => x.RoleOption.Clear());

            var success = await LoadEquipmentAssignmentTeams(state);
            // If the equipment teams cannot be loaded, team assignment is forced.
            if (!success)
                NextMission.RequiresMissionTeamAssignment = true;

            return NextMission;
        }

        #endregion

        #region Accessory Selection Page

        /// <summary>
        /// True when any team is shown as a table or any team has a HostLeader role.
        /// </summary>
        private bool RequiresAccessories(GameMode gameMode)
        {
            return gameMode.GameModeTeams.Any(x => x.DisplayType == GameModeTeamDisplayType.Table) ||
                gameMode.GameModeTeams.Any(x => x.GameModeTeamRoles.Any(y => y.RoleType == RoleType.HostLeader));
        }

        #endregion

        #endregion
    }
}
