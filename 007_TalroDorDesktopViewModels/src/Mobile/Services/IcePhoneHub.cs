/*
 * A SignalR hub through which phones join the desktop program, log in as facility employees and
 * step through match setup: choosing a facility session, assigning teams to equipment, and picking
 * a mission card. All hub state is static, so it is shared by every hub instance and every
 * connected phone. The first instance subscribes, once, to match load, stop and save events. Each
 * Get method builds a PhoneOptionList, keeps this device's earlier selections, and stores the list
 * with UpdateState. Selections go through UpdateGlobalState. The team and mission card methods
 * read the session from the device state, so a facility session must be chosen first.
 */
using TalroDor.Desktop.ViewModels.Mobile.Data;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Data.Enum;
using TalroDor.Mobile.Common.Services;
using TalroDor.Web.Data.Client;
using NAudio.MediaFoundation;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static TalroDor.Desktop.ViewModels.Mobile.Data.MobileDeviceManager;
using PelbeNo.Common;
using PelbeNo.Windows.Extensions;
using System.Windows.Controls;
using static TalroDor.Mobile.Common.Services.IIcePhoneHubClient;
using TalroDor.Web.Data.TransferModels;
using Microsoft.AspNet.SignalR;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using TalroDor.Common.Interfaces;
using static TalroDor.Data.Services.IAutomationService;
using TalroDor.Web.Data.Models;
using TalroDor.Data.Services;
using LoginTransportModel = TalroDor.Mobile.Common.Data.LoginTransportModel;
using FacilitySessionTeamTransportModel = TalroDor.Mobile.Common.Data.FacilitySessionTeamTransportModel;
using MissionCard = TalroDor.Mobile.Common.Data.MissionCard;

namespace TalroDor.Desktop.ViewModels.Mobile.Services
{
    public partial class IcePhoneHub : Hub<IIcePhoneHubClient>
    {
        private static IWavePlayer _waveOutput;
        /// <summary>
        /// Filled from system information when the first hub instance is built; the ?? keeps any
        /// value that is already set.
        /// </summary>
        private static string _soundOutputDeviceId;
        private static bool _isSoundPlaying;

        private static TimeSpan? CurrentMissionDuration;
        /// <summary>
        /// Static guard so the match event handlers are subscribed only once, even though a new hub
        /// instance is created for each call.
        /// </summary>
        private static bool _isSubscribed;

        /// <summary>
        /// Set by SelectFacilitySession to the first selected session, or null if the selection is
        /// empty.
        /// </summary>
        private static MobileFacilitySession CurrentSession { get; set; }
        private static MobileMissionSetup CurrentMissionSetup { get; set; }
        private static MatchSetupViewModel CurrentMatchSetup { get; set; }
        /// <summary>
        /// Set to true when a match load starts, and back to false when it completes or the match
        /// stops.
        /// </summary>
        private static bool IsMatchLoading { get; set; }

        public IcePhoneHub()
        {
          if (!_isSubscribed)
          {
            _isSubscribed = true;
                ChangeSubscriptions(true);
                _soundOutputDeviceId = _soundOutputDeviceId ?? SystemInformationService.GetSystemInformation().SoundOutputDeviceId;
          }
        }


        /// <summary>
        /// Passing true adds the five match event handlers and false removes them, so both calls
        /// must list the same handlers.
        /// </summary>
        private void ChangeSubscriptions(bool subscribe)
        {
                _eventHub.ChangeSubscription<MatchLoadStartedEventArgs>(OnMatchLoadStarted, subscribe);
                _eventHub.ChangeSubscription<MatchLoadCompletedEventArgs>(OnMatchLoadCompleted, subscribe);

                _eventHub.ChangeSubscription<MatchStoppedEventArgs>(OnMatchStopped, subscribe);

               _eventHub.ChangeSubscription<MatchSaveStartedEventArgs>(OnMatchSaveStarted, subscribe);
                _eventHub.ChangeSubscription<MatchSaveCompletedEventArgs>(OnMatchSaveCompleted, subscribe);
        }

        private void OnMatchLoadStarted(MatchLoadStartedEventArgs args)
        {
            IsMatchLoading = true;
        }
        private void OnMatchLoadCompleted(MatchLoadCompletedEventArgs args)
        {
            IsMatchLoading = false;
        }

        /// <summary>
        /// Sends every phone a reset loading state (not loading, no error, not complete, 0%).
        /// </summary>
        private void OnMatchStopped(MatchStoppedEventArgs args)
        {
            IsMatchLoading = false;
            Clients.All.ForceLoadingUpdate(new ForceLoadingUpdateTransportModel() 
            { 
                IsLoading = false,
                ErrorLoading = false,
                LoadComplete = false,
                LoadingPercentage = 0.0
            });
        }
        /// <summary>
        /// Takes NextMissionSelectionSemaphore for the whole save. Only OnMatchSaveCompleted
        /// releases it, so other code that waits on it is held off until the save finishes.
        /// </summary>
        private void OnMatchSaveStarted(MatchSaveStartedEventArgs args) 
        {
            NextMissionSelectionSemaphore.Wait();
        }
        private void OnMatchSaveCompleted(MatchSaveCompletedEventArgs args) 
        {
            // The mission order is refreshed before the release, so code waiting on the semaphore
            // sees the updated order.
            UpdateCurrentMissionOrder(null, null);

            NextMissionSelectionSemaphore.Release();
        }
        public override async Task OnConnected()
        {
            // Records the new connection together with the caller's IP address.
            var connectedMobileDevice = new ConnectedMobileDevice
            {
                ConnectionId = Context.ConnectionId,
                IpAddress = GetClientIp()
            };

            // AddDevice returns the device's previous connection id, or null. A non-null value
            // means a known phone has reconnected, and the mission setup is moved to the new id so
            // its assignments stay with that phone.
            var oldConnectionId = await AddDevice(connectedMobileDevice);
            // The caller is told its own connection id before any remapping.
            Clients.Caller.SetConnectionId(Context.ConnectionId);
            if (oldConnectionId != null)
            {
                UpdateConnectionIds(oldConnectionId, connectedMobileDevice.ConnectionId);
            }

            await base.OnConnected();
        }

        private void UpdateConnectionIds(string oldConnectionId, string newConnectionId)
        {
            CurrentMissionSetup?.ReplaceConnectionId(oldConnectionId, newConnectionId);
        }

        public override async Task OnDisconnected(bool stopCalled)
        {
            // The device is removed first, so the phone list broadcast to everyone no longer
            // includes it.
            await DisconnectDevice(Context.ConnectionId);
            // remove connection id reference and notify all other devices
            Clients.All.UpdatePhonesConnected(ToPhoneInfos());
            await base.OnDisconnected(stopCalled);
        }

        protected string GetClientIp()
        {
            object tmpObj;
            // Reads the remote address from the OWIN request environment. An empty string is
            // returned when the key is absent.
            Context.Request.Environment.TryGetValue("server.RemoteIpAddress", out tmpObj);

            return tmpObj != null ? (string)tmpObj : "";
        }

        public bool CheckConnectionPassword(string password)
        {
            var currentsystemInfo = SystemInformationService.GetSystemInformation();
            // In debug builds any password passes. Otherwise missing system information makes the
            // check fail.
            return IsDebug || (currentsystemInfo != null && currentsystemInfo.PhoneConnectionPassword == password);
        }

        public async Task<bool> Ping()
        {
            // Always returns true, so a phone can use it to confirm the hub answers.
            return true;
        }

        public async Task<List<IceEmployee>> GetEmployees()
        {
            // Employees are cached: once the cache holds anyone, no further web request is made.
            if (_iceEmployeeCache.Any())
            {
                return _iceEmployeeCache;
            }

            var employees = await _webApiService.GetEmployeeAccounts(_licenseProvider.GetCustomer().FacilityId);
            // If the web call returns null, the current cache (empty at this point) is returned
            // unchanged.
            if (employees == null) return _iceEmployeeCache;

            var employeeList = new List<IceEmployee>();
            if (employees.Any(x => x.CompanyUser != null || x.FacilityUser != null))
                employeeList.AddRange(employees.Where(x => x?.CompanyUser != null || x?.FacilityUser != null).Select(x => new IceEmployee(x)));

            // Only accounts with a company or facility user and a non-null display name are kept,
            // sorted by name. If none qualify, the cache is cleared to empty.
            _iceEmployeeCache.ClearAndAddRange(employeeList.Where(x => x?.DisplayName != null).OrderBy(x => x.DisplayName));
            return _iceEmployeeCache;
        }

        public async Task<LoginTransportModel> CheckEmployeeLogin(int userId, string pin)
        {
            // The user is looked up only in the cache, so GetEmployees must have filled it first
            // or login fails with "User not found."
            var user = _iceEmployeeCache.FirstOrDefault(x => x.UserId == userId);
            if(user == null) return new LoginTransportModel { Successful = false, CurrentPage = MobileDevicePage.ConnectPage, Message = "User not found." };

            var result = await _webApiService.PostUserPinRequest(pin, userId);
            // The web PIN check decides, except in debug builds, where a fixed PIN is also
            // accepted.
            if (result.Successful || (IsDebug && pin == "5555"))
            {
                // On success the user is attached to the caller's device, the state is
                // initialized, and every phone receives the updated list.
                UpdateDevice((x) => x.User = user);
                InitalizeState();
                Clients.All.UpdatePhonesConnected(ToPhoneInfos());

                return new LoginTransportModel { Successful = true, CurrentPage = MobileDeviceManager.CurrentMobileDevicePage };
            }
            else
            {
                return new LoginTransportModel { Successful = false, CurrentPage = MobileDevicePage.ConnectPage, Message = "Error: Invalid Password." };
            }
        }
        #region Facility Session
        public async Task<PhoneOptionList<MobileFacilitySession>> GetFacilitySessionOptions(DateTime sessionDate)
        {
            // The window starts at the beginning of sessionDate, converted to UTC, and spans 27
            // hours. That covers the whole day plus three hours past the next midnight.
            var startDateTime = sessionDate.AddHours(0).ConvertTimeToUtcIgnoreDst(TimeZoneInfo.Local);
            var endDateTime = startDateTime.AddHours(27);

            var sessionMode = SessionMode.ByPlayerCount;
            // Ranked sessions need at least one assigned slot and are ordered by start time.
            // Unranked sessions need at least one group and are ordered by name. Ranked sessions
            // are listed first.
            var rankedSessions = (await _webApiService.GetFacilitySessions(sessionMode, startDateTime, endDateTime))
                .Where(x => x.AssignedSlots > 0)
                .OrderBy(s => s.SessionDateTime)
                .Select(s => new MobileFacilitySession(s))
                .ToList();
            var unrankedSessions = (await _webApiService.GetUnrankedSessions(sessionDate))
                .OrderBy(x => x.Name)
                .Where(x => x.UnrankedSessionGroups.Any())
                .Select(x => new MobileFacilitySession(x))
                .ToList();

            // Earlier selections from this device's state are passed in so they stay selected in
            // the rebuilt list.
            var options = PhoneOptionList<MobileFacilitySession>.WithOptions(
                MobileFacilitySessionOptions,
                rankedSessions.Concat(unrankedSessions).ToList(),
                GetState()?.FacilitySessionOption?.SelectedOptions);

            UpdateState(x => x.FacilitySessionOption = options);

            return options;
        }

        public async Task<bool> SelectFacilitySession(SelectPhoneOption<MobileFacilitySession> selection)
        {
            // Clears any previous choice for this connection and selects the new one through
            // global state, since the session applies to all phones.
            UpdateGlobalState(x => x.FacilitySessionOption.ClearAndSelectOption(Context.ConnectionId, selection));
            CurrentSession = selection.Selection.FirstOrDefault();
            return true;
        }
        #endregion

        #region EA Team Options

        public async Task<PhoneOptionList<FacilitySessionTeamTransportModel>> GetEATeamOptions()
        {
            // Returns null when no session has been chosen, when neither ranked nor unranked
            // details are found, or when the details have no teams.
            var deviceState = GetState();

            if (deviceState?.FacilitySessionOption != null)
            {
                var session = deviceState.GetSession();
                if (session != null)
                {
                    var barracksSession = await _webApiService.GetFacilitySessionDay(session.SessionId, session.SessionDateTime);
                    // The session day supplies the session mode, defaulting to ByPlayerCount when
                    // the day is missing.
                    var sessionDetails = await _webApiService.GetFacilitySessionDetails(session.SessionId, session.SessionDateTime, sessionMode: barracksSession?.SessionMode ?? SessionMode.ByPlayerCount);
                    var unrankedSessionDetails = await _webApiService.GetUnrankedSessionDetails(session.SessionId);

                    var selectedEquipmentOptions = deviceState?.EquipmentAssignmentTeamOption?.SelectedOptions;

                    // Ranked details are cast to the shared interface so ?? can fall back to the
                    // unranked details.
                    var details = (IFacilitySessionDetailTransportModel)sessionDetails ?? unrankedSessionDetails;
                    if (details?.Teams != null)
                    {
                        var option = PhoneOptionList<FacilitySessionTeamTransportModel>.WithOptions(
                            EaTeamOptions,
                            details.Teams.Select(x => new FacilitySessionTeamTransportModel(x, details)).ToList(),
                            selectedEquipmentOptions);

                        UpdateState(x => x.EquipmentAssignmentTeamOption = option);

                        return option;
                    }
                }
            }

            return null;
        }

        public async Task<bool> SelectEATeamOption(SelectPhoneOption<FacilitySessionTeamTransportModel> selection)
        {
            var deviceState = GetState();
            var session = deviceState?.GetSession();

            if (session != null)
            {
                // Each selected team is stamped with the caller's user name and connection id, so
                // other phones can see who assigned it.
                foreach (var team  in selection.Selection)
                {
                    var phone = MobileDeviceManager.ConnectedDevices.FirstOrDefault(x => x.ConnectionId == Context.ConnectionId);
                    team.PhoneUsername = phone?.User?.FullDisplayName;
                    team.PhoneConnectionId = Context.ConnectionId;
                }
                UpdateGlobalState(x => x?.EquipmentAssignmentTeamOption?.UpdateOption(Context.ConnectionId, selection));
                // Mission team choices are cleared across all devices because the equipment team
                // assignment has changed.
                UpdateGlobalState(x => x?.MissionTeamOption?.Clear());
                
                Clients.All.UpdateEATeamOptions(deviceState.EquipmentAssignmentTeamOption);

                return true;
            }

            // Without a chosen session nothing is updated and false is returned.
            return false;
        }
        #endregion

        #region Mission Card Options
        public async Task<PhoneOptionList<MissionCard>> GetMissionCardOptions()
        {
            var state = GetState();
            var session = state?.GetSession();

            if (session != null)
            {
                // Filter cards by supported team size
                var missionCards = _automationService
                    .GetMissionCards(_licenseProvider.GetCustomer().FacilityId)
                    .Where(x => x.MaximumPlayers >= session.AssignedSlots &&
                        x.MinimumPlayers <= session.AssignedSlots).ToList();

                #region add accessory checks
                #region DOM
                // With fewer than 3 domination tubes, cards with domination protect or invade
                // missions are removed. Only at 0 tubes are FragOut, Bomb, Airfield and HardPoint
                // cards also removed. So with 2 tubes, only the domination cards are dropped.
                if (VerifyAccessoriesModel.DomTubeCount < 3)
                    missionCards.RemoveRange(missionCards.Where(c => c.MissionCardGroups.
                        Any(g => g.MissionCardGroupMissions.Any(m => m.GameModeType == GameModeType.DominationProtect ||
                            m.GameModeType == GameModeType.DominationInvade)
                        )).ToList());

                if (VerifyAccessoriesModel.DomTubeCount <= 0)
                    missionCards.RemoveRange(missionCards.Where(c => c.MissionCardGroups.
                        Any(g => g.MissionCardGroupMissions.Any(m => m.GameModeType == GameModeType.FragOut ||
                            m.GameModeType == GameModeType.Bomb ||
                            m.GameModeType == GameModeType.Airfield ||
                            m.GameModeType == GameModeType.HardPoint)
                           )).ToList());
                #endregion

                #region Bell
                // Reaction cards require at least one bell.
                if (VerifyAccessoriesModel.BellCount < 1)
                    missionCards.RemoveRange(missionCards.Where(c => c.MissionCardGroups.
                        Any(g => g.MissionCardGroupMissions.Any(m => m.GameModeType == GameModeType.Reaction)
                        )).ToList());
                #endregion

                #region  Target
                // Deathmatch cards require at least 3 targets.
                if (VerifyAccessoriesModel.TargetCount < 3)
                    missionCards.RemoveRange(missionCards.Where(c => c.MissionCardGroups.
                        Any(g => g.MissionCardGroupMissions.Any(m => m.GameModeType == GameModeType.Deathmatch)
                        )).ToList());
                #endregion
                #endregion


                var missionCardOption = PhoneOptionList<MissionCard>.WithOptions(
                    MissionCardOptions,
                    missionCards.Select(x => new MissionCard(x)).ToList(),
                    state?.MissionCardOption?.SelectedOptions);

                UpdateState(x => x.MissionCardOption = missionCardOption);

                // Returns the mission card option already in the state read at the start, if there
                // is one; otherwise it returns the list just built.
                return state?.MissionCardOption ?? missionCardOption;
            }

            return null;
        }
        #endregion
    }
}
