/*
 * Holds the shared static state of a SignalR hub that serves a phone client. Services are resolved
 * from a container once, when the type initializes. Option lists back the phone's selection
 * prompts, and mission fields track progress between calls. Because SignalR creates a new hub
 * instance for each call, anything that must outlive a call lives in these static fields, and the
 * semaphores serialize the operations that touch them.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.AspNet.SignalR;
using TalroDor.Common.Services;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Data.Enum;
using TalroDor.Mobile.Common.Services;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Services;

#endregion

namespace TalroDor.Desktop.ViewModels.Mobile.Services
   {
   public partial class IcePhoneHub : Hub<IIcePhoneHubClient>
      {
      private static readonly IWebApiService _webApiService = Container.GetObject<IWebApiService>();
      private static readonly ILicenseProvider _licenseProvider = Container.GetObject<ILicenseProvider>();
      private static readonly IAutomationService _automationService = Container.GetObject<IAutomationService>();
      private static readonly IMatchService _matchService = Container.GetObject<IMatchService>();
      private static readonly IArmoryService _armoryService = Container.GetObject<IArmoryService>();

      /// <summary>
      /// This must stay above the message box field below. Static initializers within one file run
      /// in textual order, so Window is read only after this field is set.
      /// </summary>
      private static readonly IApplicationService ApplicationService = Container.GetObject<IApplicationService>();
      /// <summary>
      /// The four strings are button labels passed to the message box service.
      /// </summary>
      private static readonly IMessageBoxService _messageBoxService = new MessageBoxService(ApplicationService.Window, "Once", "No", "Never", "Always");
      private static readonly IEventHub _eventHub = Container.GetObject<IEventHub>();

      private static readonly IShowService _showService = Container.GetObject<IShowService>();
      private static readonly IList<TalroDor.Data.ShowPreviewDefault> _showPreviewDefaults = new List<TalroDor.Data.ShowPreviewDefault>();
      private static readonly ILightingService _lightingService = Container.GetObject<ILightingService>();
      private static readonly IAudioService _audioService = Container.GetObject<IAudioService>();
      private static readonly ISystemInformationService SystemInformationService = Container.GetObject<ISystemInformationService>();

      /// <summary>
      /// This must precede VerifyAccessoriesModel, whose initializer reads it. With true the counts
      /// become 1 bell, 3 dom tubes and 3 targets; with false all three are 0. The model is built
      /// once, so changing this flag later does not change the counts.
      /// </summary>
      private static bool IsDebug = true;
      private static VerifyAccessoriesTransportModel VerifyAccessoriesModel = new VerifyAccessoriesTransportModel
         {
         BellCount = IsDebug ? 1 : 0,
         DomTubeCount = IsDebug ? 3 : 0,
         TargetCount = IsDebug ? 3 : 0
         };

      /// <summary>
      /// Each option list gets a distinct number and the prompt text shown before a choice is made.
      /// </summary>
      private static readonly PhoneOptionList<MobileFacilitySession> MobileFacilitySessionOptions = new PhoneOptionList<MobileFacilitySession>(10, "Select a session");
      private static readonly PhoneOptionList<FacilitySessionTeamTransportModel> EaTeamOptions = new PhoneOptionList<FacilitySessionTeamTransportModel>(20, "Select a team");
      private static readonly PhoneOptionList<MissionCard> MissionCardOptions = new PhoneOptionList<MissionCard>(30, "Select a mission card");
      private static readonly IDictionary<Guid, GameModeType> _randomlySelectedMissions = new Dictionary<Guid, GameModeType>();
      private static readonly PhoneOptionList<ShowCard> ShowCardOptions = new PhoneOptionList<ShowCard>(40, "Select a show card");
      /// <summary>
      /// Mission ordering starts at 1, not 0.
      /// </summary>
      private static int CurrentMissionOrder = 1;
      /// <summary>
      /// Starts in Setup status until a mission is selected.
      /// </summary>
      private static NextMissionTransportModel NextMission = new NextMissionTransportModel { Status = MissionStatus.Setup };
      private static readonly PhoneOptionList<MissionTeamTransportModel> MissionTeamOptions = new PhoneOptionList<MissionTeamTransportModel>(50, "Select a team");
      private static readonly PhoneOptionList<ArmoryDeviceTransportModel> AccessoryArmoryDevices = new PhoneOptionList<ArmoryDeviceTransportModel>(60, "Select a accessories");
      private static readonly PhoneOptionList<FacilitySessionPlayerTransportModel> SpecialRolePlayers = new PhoneOptionList<FacilitySessionPlayerTransportModel>(70, "Select special role players");
      /// <summary>
      /// Each semaphore has a count of 1 and a maximum of 1, so only one caller at a time holds it.
      /// They are separate instances, so different operations can still run side by side.
      /// </summary>
      private static readonly SemaphoreSlim NextMissionSelectionSemaphore = new SemaphoreSlim(1, 1);
      private static readonly SemaphoreSlim CurrentMissionSetupSemaphore = new SemaphoreSlim(1, 1);
      private static readonly SemaphoreSlim ToggleTeamReadySemaphore = new SemaphoreSlim(1, 1);
      private static readonly SemaphoreSlim PlayMissionSemaphore = new SemaphoreSlim(1, 1);
      /// <summary>
      /// Starts empty and is not readonly, so the whole list can be replaced.
      /// </summary>
      private static List<IceEmployee> _iceEmployeeCache = new List<IceEmployee>();
      }
   }
