/*
 * Holds one player's equipment for the desktop match view: health, ammo, heart rate, hit and kill
 * counts, score and error flags, most of them stored through the base view model's
 * GetValue/SetValue with the properties derived from them listed alongside. Match event handling
 * feeds it through the Mark*, UpdateStatus and AdjustHeartRates methods, while the commands and
 * methods such as Kill, Heal, Revive and Ping send Zigbee commands to the device's address. Deaths
 * and kills change NumberOfDeathsSinceLastKill, whose setter re-sends game settings with longer
 * respawn delays after three and five deaths without a kill, and sends the unmodified settings on
 * the next kill. Points build up in a private double that the winning-team and experience methods
 * scale later. ToScore and ToMatchHostDevice copy the state out for display and storage. The
 * constructor sets the team before it builds the slave view models, because they take the team
 * number from it.
 */
using TalroDor.Common;
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Common.Helpers;
using TalroDor.Common.Interfaces;
using TalroDor.Common.Services;
using TalroDor.Data;
using MatchHostDevice = TalroDor.Data.MatchHostDevice;
using MatchDeviceStatus = TalroDor.Common.Enums.MatchDeviceStatus;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Web.Data.Client.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using IMatchHostDevice = TalroDor.Common.Interfaces.IMatchHostDevice;
using TalroDor.Desktop.ViewModels.MatchEvents;
using TalroDor.Desktop.ViewModels.Mobile.Services;
using TalroDor.Mobile.Common.Data;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Web.Common.Helpers;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Helpers;
using PelbeNo.Windows.ViewModels;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
	public class MatchHostDeviceViewModel : BaseViewModel<MatchHostDeviceViewModel>, IComparable, IComparable<MatchHostDeviceViewModel>, ILoadableDevice, IMatchHostDevice
	{
		/// <summary>
		/// A kill streak earns bonus points only from its third kill onward, and the maximum caps
		/// the streak length that counts, so the bonus for one kill stops growing at 30 × 3 = 90
		/// points; see MarkKilledSomeone.
		/// </summary>
		private const int KillStreakMinimumValue = 2;
		private const int KillStreakMaximumValue = 30;

		private const string InfinitySymbol = "∞";
		/// <summary>
		/// Added to the experience factor for members, both in GetExperienceScore and in the Bonus
		/// written by ToMatchHostDevice.
		/// </summary>
		private static readonly decimal MembershipExperienceBonus = 0.15m;
		/// <summary>
		/// Value stored in HeartRate when there is no reading; the HeartRate getter also returns it
		/// for any negative stored value.
		/// </summary>
		private const short NoHeartRateMonitor = -1;
		private const string ValueOverValueFormat = "{0} / {1}";

		#region Fields

		private const double DefaultOpacity = 1.0;
		/// <summary>
		/// Read once from the host device in the constructor and returned unchanged by
		/// GetAutoRespawnDurationMilliseconds, which the death-streak game-information commands
		/// use.
		/// </summary>
		private readonly int _autoRespawnDurationMilliseconds;
		/// <summary>
		/// Used by SendZigbeeCommandWithSender whenever no sender is passed in, so each view model
		/// sends through its own instance.
		/// </summary>
		private readonly ZigbeeCommandSender _defaultZigbeeCommandSender = new ZigbeeCommandSender();
		/// <summary>
		/// Every positive heart-rate reading taken by AdjustHeartRates; the whole list is summed on
		/// each reading to give AverageHeartRate.
		/// </summary>
		private readonly List<short> _heartRates = new List<short>();
		private readonly PlayerImageHelper _playerImageHelper;
		private readonly IEventHub _eventHub;
		private readonly ISystemInformationService _systemInformationService;
        /// <summary>
        /// Match events recorded for this player through AddMatchEvent; GetMatchEvents hands out
        /// copies of this list.
        /// </summary>
        private readonly List<MatchEventBase> _matchEventBases = new List<MatchEventBase>();
	    private IMobilePushService _mobilePushService;

	    #endregion Fields

		#region Constructors

		public MatchHostDeviceViewModel(HostDeviceViewModel hostDevice, MatchTeamViewModel team, GameModeType gameModeType, WinningMode winningMode)
		{
			// A fresh id for each view model; ToMatchHostDevice writes it out.
			Id = Guid.NewGuid();
			// Parent has to be set before the heart-rate line and CreateSlaveDevices below,
			// because both read from the team.
			Parent = team;

			PlayerImageService = Container.GetObject<IPlayerImageService>();
			_eventHub = Container.GetObject<IEventHub>();
			_systemInformationService = Container.GetObject<ISystemInformationService>();
			_mobilePushService = Container.GetObject<IMobilePushService>();
			// Runs before RespawnHealth is copied from the host device, so the health it sets is
			// overwritten further down by the CurrentHealth assignment and the unlimited-health
			// check.
			ResetStartingMatchValues();
			// When HasStressXBelt is false and the team shows fake rates, the rate starts at a
			// random value from 60 to 89, because Random.Next excludes its upper bound; otherwise
			// it is marked as having no reading.
			HeartRate = !HasStressXBelt && Parent.DisplayFakeHeartRate ? (short)new Random().Next(60, 90) : NoHeartRateMonitor;

			DeleteCommand = team.DeleteDeviceCommand;
			// Each command wraps the method of the same name and ignores its parameter; the delete
			// command is taken from the team.
			ReviveCommand = new RelayCommand(p => Revive());
			KillCommand = new RelayCommand(p => Kill());
			HealCommand = new RelayCommand(p => Heal());
			HitCommand = new RelayCommand(p => Hit());
			ShockCommand = new RelayCommand(p => Shock());
			PingCommand = new RelayCommand(p => Ping());

			// A finished download of this ranked player's picture refreshes FaceImageSource; see
			// OnPlayerPictureDownloadCompletedEventArgs.
			_eventHub.Subscribe<PlayerPictureDownloadCompletedEventArgs>(OnPlayerPictureDownloadCompletedEventArgs);

			Opacity = DefaultOpacity;
			CanStartDead = hostDevice.CanStartDead;
			var systemInformation = _systemInformationService.GetSystemInformation();
			// A player starts dead only when the system loading mode is Dead and the host device
			// allows it; missing system information counts as not dead.
			DeadAtStart = systemInformation?.DeviceHealthLoadingMode == DeviceHealthLoadingMode.Dead && CanStartDead;

			ZigbeeAddress = hostDevice.ZigbeeAddress;
			RfidAddress = hostDevice.RfidAddress;
			PlayerName = hostDevice.PlayerName;
			HostDeviceName = hostDevice.DeviceName;
			RespawnHealth = hostDevice.GetRespawnHealth();
			// Starting dead means zero health, so IsDead is true from the start.
			CurrentHealth = DeadAtStart ? (short)0 : hostDevice.GetHealth();
			DeviceType = hostDevice.DeviceType;
			RankedPlayerId = hostDevice.RankedPlayerId;
			DifficultyFlag = hostDevice.DifficultyFlag;
			IsMember = hostDevice.IsMember;
			// The role's lives become the respawn limit that IsPermanantlyDead and
			// GetMaxRespawnCount read; a negative limit never eliminates the player and is
			// reported as 255 respawns.
			MaxRespawns = hostDevice.Role.LivesToRespawns();
			Level = hostDevice.Level;
			PlayerMode = hostDevice.Role.PlayerMode;
			RoleType = hostDevice.Role.RoleType;
			HasStressXBelt = hostDevice.HasStressXBelt;
			Ignore = hostDevice.Ignore;
			GunOutputMode = hostDevice.GunOutputMode;
			GroupName = hostDevice.GroupName;
			GameModeType = gameModeType;
			WinningMode = winningMode;
			ArmoryHostDeviceGroupId = hostDevice.ArmoryDeviceGroupId;
			MacAddress = hostDevice.MacAddress;

			GunId = hostDevice.GunId;
			Index = hostDevice.Index;
			// A role with less than one round stores -1 here; GetHostDeviceAmmoSettings sends this
			// value as both respawn ammo and maximum ammo.
			RoleMaxAmmo = (short)(hostDevice.Role.Ammo >= 1 ? hostDevice.Role.Ammo : -1);
			EnableSmgEasyReload = hostDevice.EnableSmgEasyReload;
			// MarkKilledSomeone plays kill-streak sounds only if the device type carries
			// GunAnnouncerSupport and the system setting is on.
			EnableGunAnnouncer = hostDevice.DeviceType.HasAttribute(typeof(GunAnnouncerSupport)) && team.SystemInformation.GunAnnouncerEnabled;

			// Only these four types take unlimited-ammo and maximum-ammo values from the role; for
			// other types MaxAmmo comes only from the slave totals in UpdateStatus.
			if (DeviceType == DeviceType.IcDuino || DeviceType == DeviceType.Laser || DeviceType == DeviceType.InvictusWeapon || DeviceType == DeviceType.Hades)
			{
				HasUnlimitedAmmo = hostDevice.Role.Ammo < 1;
				MaxAmmo = hostDevice.Role.Ammo;
			}

			_autoRespawnDurationMilliseconds = hostDevice.GetAutoRespawnDurationMilliseconds();

			// A respawn health of zero marks unlimited health; the stored values become 1 so
			// IsDead stays false and HealthDisplay has a value to show.
			HasUnlimitedHealth = RespawnHealth == 0;

			if (HasUnlimitedHealth)
			{
				RespawnHealth = 1;
				CurrentHealth = 1;
			}

			// Slave view models are built with Parent.TeamNumber, so this call must come after
			// Parent is assigned.
			CreateSlaveDevices(hostDevice.SlaveDevices);
			PictureDateTime = hostDevice.PictureDateTime;

			// Built after RankedPlayerId, PictureDateTime and PlayerName are set, since it
			// receives their values when it is created.
			_playerImageHelper = new PlayerImageHelper(RankedPlayerId, PictureDateTime, PlayerName);
		    Opacity = DefaultOpacity;
		}

		/// <summary>
		/// Running total of points, which can hold fractions; Score truncates it, so 12.9 shows as
		/// 12, and each change is announced for Score and ScoreDisplay.
		/// </summary>
		private double ScoreDouble { get => GetValue(c => c.ScoreDouble); set => SetValue(c => c.ScoreDouble, value, c => Score, c => ScoreDisplay); }

		#endregion Constructors

		#region Properties

		/// <summary>
		/// With no shots, or with more hits than shots (equipment hits and heals also count as
		/// hits), accuracy is 100; otherwise 3 hits from 8 shots, for example, give 37.5.
		/// </summary>
		public double Accuracy => !(TotalShotsFired != 0 && Hits <= TotalShotsFired) ? 100 : Math.Round((double)Hits / TotalShotsFired * 100, 2);
		/// <summary>
		/// Unlimited ammo shows the infinity sign and an empty supply shows two dashes; otherwise
		/// the total is grouped using the current culture, for example 1,200.
		/// </summary>
		public string AmmoDisplay => 
            HasUnlimitedAmmo ? InfinitySymbol :
            TotalAmmo == 0 ? "--" :
            TotalAmmo.ToString("N0");
		/// <summary>
		/// Uses the image service's body image for the player when there is one; otherwise one
		/// silhouette resource for IcDuino and Laser devices and another for every other type.
		/// </summary>
		public string BodyImageSource
		{
			get
			{
				var bodyImage = PlayerImageService?.GetBodyImage(PlayerName);
				if (string.IsNullOrWhiteSpace(bodyImage))
				{
					bodyImage = DeviceType == DeviceType.IcDuino || DeviceType == DeviceType.Laser ?
						"/TalroDor;component/Resources/Images/fullBodySilhouettePG.png" :
						"/TalroDor;component/Resources/Images/fullBodySilhouette.png";
				}
				return bodyImage;
			}
		}
		/// <summary>
		/// Setting health also announces IsDead, HeartRate, HealthDisplay and IsPermanantlyDead,
		/// since each of them reads it.
		/// </summary>
		public short CurrentHealth { get => GetValue(c => c.CurrentHealth); set => SetValue(c => c.CurrentHealth, value, c => IsDead, c => HeartRate, c => HealthDisplay, x => x.IsPermanantlyDead); }
		public ICommand DeleteCommand { get => GetValue(c => c.DeleteCommand); set => SetValue(c => c.DeleteCommand, value); }
		public string FaceImageSource => _playerImageHelper?.TryGetFaceImageSource();
		public HostDevicePlayerMode GunMode { get => GetValue(c => c.GunMode); set => SetValue(c => c.GunMode, value); }
		/// <summary>
		/// True when a reading is stored, and also whenever the team shows fake rates, even before
		/// a reading has arrived.
		/// </summary>
		public bool HasHeartRate => HeartRate != NoHeartRateMonitor || Parent.DisplayFakeHeartRate;
		public bool HasHeartRateAndWeapon => HasHeartRate && HasWeapon;
		public bool HasNoHeartRateAndWeapon => !HasHeartRate && HasWeapon;
		public bool HasStressXBelt { get => GetValue(c => c.HasStressXBelt); private set => SetValue(c => c.HasStressXBelt, value); }
		public bool HasUnlimitedAmmo { get => GetValue(c => c.HasUnlimitedAmmo); protected set => SetValue(c => c.HasUnlimitedAmmo, value); }
		public bool HasUnlimitedHealth { get => GetValue(c => c.HasUnlimitedHealth); protected set => SetValue(c => c.HasUnlimitedHealth, value); }

		/// <summary>
		/// A fixed list of weapon types, or else any slave that can shoot in the current gun mode;
		/// the slave check is skipped while MatchSlaveDevices is null.
		/// </summary>
		public virtual bool HasWeapon => this.DeviceType == DeviceType.IcDuino ||
		                                         this.DeviceType == DeviceType.Hades ||
		                                         this.DeviceType == DeviceType.Laser ||
		                                         this.DeviceType == DeviceType.Smg ||
		                                         this.DeviceType == DeviceType.InvictusWeapon ||
		                                         this.DeviceType == DeviceType.IrSuperShotgun ||
		                                         this.DeviceType == DeviceType.LaserReconWeapon ||
		                                         MatchSlaveDevices != null && MatchSlaveDevices.Any(d => d.DeviceType.CanShoot(GunMode != HostDevicePlayerMode.Normal));

		/// <summary>
		/// Each error-flag setter returns early when the value does not change, so
		/// PublishExternalUpdateStatus runs only on a real change and repeated status reports do
		/// not push again.
		/// </summary>
		public bool HeadbandError { get => GetValue(c => c.HeadbandError); set { if (HeadbandError == value) { return; } SetValue(c => c.HeadbandError, value); PublishExternalUpdateStatus(); } }

		public bool BandolierError { get => GetValue(c => c.BandolierError); set { if (BandolierError == value) { return; } SetValue(c => c.BandolierError, value); PublishExternalUpdateStatus(); } }

		public bool HasHostDeviceError { get => GetValue(c => c.HasHostDeviceError); set { if (HasHostDeviceError == value) { return; } SetValue(c => c.HasHostDeviceError, value); PublishExternalUpdateStatus(); } }

		public bool HasLowBattery { get => GetValue(c => c.HasLowBattery); set { if (HasLowBattery == value) { return; } SetValue(c => c.HasLowBattery, value); PublishExternalUpdateStatus(); } }

		public MatchEventReportStatusIrTactical LatestStatus { get; private set; }
		public DateTime? LatestStatusReceivedTime { get; private set; }
		public ICommand HealCommand { get => GetValue(c => c.HealCommand); private set => SetValue(c => c.HealCommand, value); }
		/// <summary>
		/// Shows current health over respawn health, for example 3 / 5; with unlimited health it
		/// always reads 1 / 1, whatever is stored.
		/// </summary>
		public string HealthDisplay
		{
			get
			{
				var health = CurrentHealth;
				var respawnHealth = RespawnHealth;

			    if (HasUnlimitedHealth)
			    {
			        health = 1;
			        respawnHealth = 1;
			    }
				return $"{ValueOverValueFormat.FormatWith(health, respawnHealth)}";
			}
		}

		/// <summary>
		/// A negative stored rate reads back as NoHeartRateMonitor and a dead player reads 0, so
		/// the derived displays show ?? or 0 without further checks.
		/// </summary>
		public short HeartRate { get { var heartRate = GetValue(c => c.HeartRate); return heartRate >= 0 ? (IsDead ? (short)0 : heartRate) : NoHeartRateMonitor; } set => SetValue(c => c.HeartRate, value, c => c.HasHeartRate, c => c.HeartRateDisplay); }
		public string HeartRateDisplay => HeartRate >= 0 ? HeartRate.ToString(CultureInfo.InvariantCulture) : "??";
		public int HeartRatePoints => IsRanked ? 80 : 115;
		public ICommand HitCommand { get => GetValue(c => c.HitCommand); private set => SetValue(c => c.HitCommand, value); }
		public short Hits { get => GetValue(c => c.Hits); private set => SetValue(c => c.Hits, value, c => c.Accuracy, c => c.SniperRatingDisplay, c => c.ScoreDisplay); }
		public bool IsDead => CurrentHealth <= 0;
		public DateTime? PictureDateTime { get => GetValue(c => c.PictureDateTime); set => SetValue(c => c.PictureDateTime, value); }
		public bool IsMostValuablePlayer { get => GetValue(c => c.IsMostValuablePlayer); set => SetValue(c => c.IsMostValuablePlayer, value); }
		/// <summary>
		/// Needs a limit of zero or more, a dead player and more deaths than the respawns allowed:
		/// with MaxRespawns 2 the third death eliminates the player.
		/// </summary>
		public bool IsPermanantlyDead => MaxRespawns >= 0 && IsDead && TimesKilled >= MaxRespawns + 1;
		public bool IsRanked => RankedPlayerId.HasValue;

		public ICommand KillCommand { get => GetValue(c => c.KillCommand); private set => SetValue(c => c.KillCommand, value); }

		/// <summary>
		/// With zero deaths the ratio is the kill count itself, which avoids dividing by zero; 6
		/// kills over 4 deaths give 1.5.
		/// </summary>
		public double KillDeathRatio => TimesKilled == 0 ? Kills : (double)Kills / TimesKilled;
		public short Kills { get => GetValue(c => c.Kills); private set => SetValue(c => c.Kills, value, c => c.KillDeathRatio, c => c.KillsOverDeathsDisplay, c => c.SniperRatingDisplay, c => c.ScoreDisplay); }
		public int KillStreak { get => GetValue(c => c.KillStreak); set => SetValue(c => c.KillStreak, value); }
		public int Level { get => GetValue(c => c.Level); set => SetValue(c => c.Level, value, c => c.HasFrillies, c => c.TileBorderBrush, c => c.ShowGoldFrillies, c => c.ShowSilverFrillies); }
		public MatchDeviceStatus MatchDeviceStatus { get => GetValue(c => c.MatchDeviceStatus); set => SetValue(c => c.MatchDeviceStatus, value); }
		public ObservableCollection<MatchSlaveDeviceViewModel> MatchSlaveDevices { get => GetValue(c => c.MatchSlaveDevices); protected set => SetValue(c => c.MatchSlaveDevices, value, c => c.HasWeapon); }
		public short MaxAmmo { get => GetValue(c => c.MaxAmmo); protected set => SetValue(c => c.MaxAmmo, value, c => c.AmmoDisplay); }
		public string MaxHeartRateDisplay => HeartRate < 0 && MaximumHeartRate.HasValue ? "??" : MaximumHeartRate.Value.ToString(CultureInfo.InvariantCulture);
		public string MinHeartRateDisplay => HeartRate < 0 && MinimumHeartRate.HasValue ? "??" : MinimumHeartRate.Value.ToString(CultureInfo.InvariantCulture);
		public MatchTeamViewModel Parent { get => GetValue(c => c.Parent); private set => SetValue(c => c.Parent, value); }
		public int Position { get => GetValue(c => c.Position); set => SetValue(c => c.Position, value); }
		public short ReloadSecondsFromStart { get => GetValue(c => c.ReloadSecondsFromStart); set => SetValue(c => c.ReloadSecondsFromStart, value); }
		public ICommand ReviveCommand { get => GetValue(c => c.ReviveCommand); private set => SetValue(c => c.ReviveCommand, value); }
		public string RfidAddress { get => GetValue(c => c.RfidAddress); set => SetValue(c => c.RfidAddress, value); }
		/// <summary>
		/// Truncating cast of ScoreDouble, which ApplyWinningTeamMultiplier also uses before it
		/// scales the score.
		/// </summary>
		public int Score => (int)ScoreDouble;
		/// <summary>
		/// In the sniper winning mode the score column shows the sniper rating instead of points.
		/// </summary>
		public string ScoreDisplay => IsGameModeTypeSniper ? SniperRatingDisplay : Score.ToString();
		public string ScoreDisplayTitle => IsGameModeTypeSniper ? DisplayResources.Rating : DisplayResources.Score;
		public ICommand ShockCommand { get => GetValue(c => c.ShockCommand); private set => SetValue(c => c.ShockCommand, value); }
		public bool ShowCommands { get => GetValue(c => c.ShowCommands); set => SetValue(c => c.ShowCommands, value); }
		public short TimesHealed { get => GetValue(c => c.TimesHealed); set => SetValue(c => c.TimesHealed, value); }
		public short TimesHit { get => GetValue(c => c.TimesHit); private set => SetValue(c => c.TimesHit, value); }
		public short TimesKilled { get => GetValue(c => c.TimesKilled); set => SetValue(c => c.TimesKilled, value, c => c.KillDeathRatio, c => c.IsPermanantlyDead, c => c.KillsOverDeathsDisplay); }
		public short TimesRevived { get => GetValue(c => c.TimesRevived); set => SetValue(c => c.TimesRevived, value); }
		public short TotalAmmo { get => GetValue(c => c.TotalAmmo); protected set => SetValue(c => c.TotalAmmo, value, c => c.AmmoDisplay); }
		/// <summary>
		/// Shots counted before the last match reload; UpdateReloadShotsFiredBefore moves the
		/// post-reload count into it, and UpdateStatus then overwrites only the post-reload part.
		/// </summary>
		public int TotalShotsFiredBeforeReloadGame
		{
			get => GetValue(c => c.TotalShotsFiredBeforeReloadGame);
			private set => SetValue(c => c.TotalShotsFiredBeforeReloadGame, value, c => c.TotalShotsFired, c => c.Accuracy, c => c.SniperRatingDisplay, c => c.ScoreDisplay);
		}
		public int TotalShotsFiredAfterReloadGame { get => GetValue(c => c.TotalShotsFiredAfterReloadGame); private set => SetValue(c => c.TotalShotsFiredAfterReloadGame, value, c => c.TotalShotsFired, c => c.Accuracy, c => c.SniperRatingDisplay, c => c.ScoreDisplay); }

		/// <summary>
		/// Sum of both parts, which Accuracy and SniperRating read.
		/// </summary>
		public int TotalShotsFired => TotalShotsFiredBeforeReloadGame + TotalShotsFiredAfterReloadGame;

		public int ShotsHitReconCaptures { get => GetValue(c => c.ShotsHitReconCaptures); set => SetValue(c => c.ShotsHitReconCaptures, value); }
		/// <summary>
		/// Counter shared by Domination and CaptureTheFlag takeovers in GetDominatorBonusScore.
		/// </summary>
		private int ShotsHitDominationTakeovers { get => GetValue(c => c.ShotsHitDominationTakeovers); set => SetValue(c => c.ShotsHitDominationTakeovers, value); }
		public int ShotsHitRushCaptures { get => GetValue(c => c.ShotsHitRushCaptures); set => SetValue(c => c.ShotsHitRushCaptures, value); }

        public int ShotsHitHackerCaptures
        {
            get => GetValue(c => c.ShotsHitHackerCaptures);
            set => SetValue(c => c.ShotsHitHackerCaptures, value);
        }

        public bool IsHacked
        {
            get => GetValue(c => c.IsHacked);
            set => SetValue(c => c.IsHacked, value);
        }

        protected IPlayerImageService PlayerImageService { get; set; }

		/// <summary>
		/// Hidden when the host device is set to be ignored or its type carries InvisibleAttribute.
		/// </summary>
		public bool IsVisible => !Ignore && !DeviceType.HasAttribute(typeof(InvisibleAttribute));
		/// <summary>
		/// Set by Kill and cleared by Revive, so it records whether the last kill came from a
		/// server command.
		/// </summary>
		public bool IsServerKill { get; private set; }
		public bool IsCarryingFlag { get => GetValue(c => c.IsCarryingFlag); set => SetValue(c => c.IsCarryingFlag, value); }
		public bool IsJohnConnor => RoleType == RoleType.JohnConnor;
		public string DeviceTypeName => DeviceType.ToName();
		public ICommand PingCommand { get => GetValue(c => c.PingCommand); private set => SetValue(c => c.PingCommand, value); }
		public string HostDeviceName { get => GetValue(c => c.HostDeviceName); private set => SetValue(c => c.HostDeviceName, value); }
		public HostDeviceLoadingStatus? Status { get => GetValue(c => c.Status); set => SetValue(c => c.Status, value); }
		
		public GunOutputMode GunOutputMode { get => GetValue(c => c.GunOutputMode); set => SetValue(c => c.GunOutputMode, value); }
		public bool Ignore { get; private set; }
		public short? AverageHeartRate { get => GetValue(c => c.AverageHeartRate); private set => SetValue(c => c.AverageHeartRate, value); }
		public DeviceType DeviceType { get => GetValue(c => c.DeviceType); private set => SetValue(c => c.DeviceType, value); }
		public Guid Id { get => GetValue(c => c.Id); private set => SetValue(c => c.Id, value); }
		public DifficultyFlag DifficultyFlag { get => GetValue(c => DifficultyFlag); set => SetValue(c => c.DifficultyFlag, value, c => c.HasDifficulty); }

		public bool IsMember { get => GetValue(c => c.IsMember); set => SetValue(c => c.IsMember, value); }

		public bool IsSelected { get => GetValue(c => c.IsSelected); set => SetValue(c => c.IsSelected, value); }
		public bool HasDifficulty => DifficultyFlag != DifficultyFlag.None;
		IEnumerable<ISlaveDevice> IMatchHostDevice.MatchSlaveDevices => MatchSlaveDevices;
		public short? MaximumHeartRate { get => GetValue(c => c.MaximumHeartRate); private set => SetValue(c => c.MaximumHeartRate, value); }
		public int MaxRespawns { get => GetValue(c => c.MaxRespawns); set => SetValue(c => c.MaxRespawns, value, x => x.IsPermanantlyDead); }

		public short? MinimumHeartRate { get => GetValue(c => c.MinimumHeartRate); private set => SetValue(c => c.MinimumHeartRate, value); }

		public HostDevicePlayerMode PlayerMode { get => GetValue(c => c.PlayerMode); set => SetValue(c => c.PlayerMode, value); }

		public string PlayerName { get => GetValue(c => c.PlayerName); private set => SetValue(c => c.PlayerName, value, c => c.FaceImageSource, c => c.BodyImageSource); }
		public int? RankedPlayerId { get => GetValue(c => c.RankedPlayerId); set => SetValue(c => c.RankedPlayerId, value); }

		public short RespawnTime { get => GetValue(c => c.RespawnTime); private set => SetValue(c => c.RespawnTime, value); }

		public RoleType RoleType { get => GetValue(c => c.RoleType); set => SetValue(c => c.RoleType, value); }

		public short RespawnHealth { get => GetValue(c => c.RespawnHealth); protected set => SetValue(c => c.RespawnHealth, value, c => c.HealthDisplay); }

		public short StartingHealth { get => GetValue(c => c.StartingHealth); protected set => SetValue(c => c.StartingHealth, value, c => c.HealthDisplay); }

		public string ZigbeeAddress { get { return GetValue(c => c.ZigbeeAddress); } private set { SetValue(c => c.ZigbeeAddress, value); } }

		public string MacAddress { get { return GetValue(c => c.MacAddress); } set { SetValue(c => c.MacAddress, value); } }

		/// <summary>
		/// Only true if at least level 25.
		/// </summary>
		public bool HasFrillies => Level >= 25;
		public bool ShowSilverFrillies => Level >= 25 && !ShowGoldFrillies;
		public bool ShowGoldFrillies => Level >= 45;
		/// <summary>
		/// Level 45 and up uses the legendary brush, 25 to 44 the elite brush and lower levels the
		/// team colour; the three brushes after this one use the same level thresholds.
		/// </summary>
		public Brush TileBorderBrush => Level >= 45 ? BrushHelper.LegendaryBrush : Level >= 25 ? BrushHelper.EliteBrush : Parent.ColorBrush;
		public Brush AmmoScoreBrush => Level >= 45 ? BrushHelper.LegendaryBrush : Level >= 25 ? BrushHelper.EliteBrush : new SolidColorBrush(System.Windows.Media.Color.FromArgb(127, 230, 230, 230));
		public Brush MatchSummaryAmmoScoreBrush => Level >= 45 ? BrushHelper.LegendaryBrush : Level >= 25 ? BrushHelper.EliteBrush : BrushHelper.TransparentWhite;
		public Brush MatchSummaryScoreForeground => Level >= 25 ? Brushes.Black : Brushes.White;

		public string GroupName { get => GetValue(c => c.GroupName); set => SetValue(c => c.GroupName, value); }
		public GameModeType GameModeType { get => GetValue(c => c.GameModeType); set => SetValue(c => c.GameModeType, value); }
		public WinningMode WinningMode { get => GetValue(c => c.WinningMode); set => SetValue(c => c.WinningMode, value, c => c.ScoreDisplayTitle, c => c.ScoreDisplay, c => c.IsGameModeTypeSniper); }
		public Guid ArmoryHostDeviceGroupId { get; set; }
		public bool IsEntity => this.DeviceType == DeviceType.IcDuino ||
		                        this.DeviceType == DeviceType.Hades ||
		                        this.DeviceType == DeviceType.Laser ||
		                        this.DeviceType == DeviceType.Sensor ||
		                        this.DeviceType == DeviceType.Prop ||
		                        this.DeviceType == DeviceType.LaserMedic ||
		                        this.DeviceType == DeviceType.Smg ||
		                        this.DeviceType == DeviceType.InvictusWeapon ||
		                        this.DeviceType == DeviceType.IrSuperShotgun ||
		                        this.DeviceType == DeviceType.LaserReconWeapon;
		/// <summary>
		/// Slave devices that can shoot; both game-information commands receive this list, and
		/// ApplyDeathStreakBonus also takes its auto-shoot id from it.
		/// </summary>
		public IEnumerable<ISlaveDevice> SlaveDeviceShooters => MatchSlaveDevices.Where(x => x.CanShoot);
		public bool IsSmartDevice => this.DeviceType == DeviceType.Laser || this.DeviceType == DeviceType.IcDuino || this.DeviceType == DeviceType.InvictusWeapon || this.DeviceType == DeviceType.Hades;
		public short GunId { get; set; }
		public short Index { get; set; }
		public bool IsReloadingMission { get => GetValue(c => c.IsReloadingMission); set => SetValue(c => c.IsReloadingMission, value); }
		public int DeviceRequestAttempts { get; set; }
		public bool EnableSmgEasyReload { get; set; }
		public bool EnableGunAnnouncer { get; set; }
		public short RoleMaxAmmo { get; set; }
		public bool CanStartDead { get; set; }
		public bool DeadAtStart { get; set; }
		public int LargestKillStreak { get => GetValue(c => c.LargestKillStreak); private set => SetValue(c => c.LargestKillStreak, value); }
		public string KillsOverDeathsDisplay => $"{ValueOverValueFormat.FormatWith(Kills, TimesKilled)}";
		/// <summary>
		/// The accuracy percentage times kills: 40 percent and 3 kills give 120, and a player with
		/// no recorded shots scores 100 per kill.
		/// </summary>
		public double SniperRating => Accuracy * Kills;
		public string SniperRatingDisplay => SniperRating.ToString("F0");
		public double Opacity { get => GetValue(x => x.Opacity); set => SetValue(x => x.Opacity, value); }
		public bool IsMedic => DamageUtility.IsHostDevicePlayerModeMedic(PlayerMode);
		public bool ForcedOutOfGame { get => GetValue(c => c.ForcedOutOfGame); set => SetValue(c => c.ForcedOutOfGame, value); }
		public bool IsGameModeTypeSniper => WinningMode == WinningMode.SniperPoints;
		public int BonusScore { get => GetValue(c => c.BonusScore); set => SetValue(c => c.BonusScore, value, x => x.HasBonusScore); }

		/// <summary>
		/// Records whether the last evaluation saw three or more deaths, so that the next kill
		/// knows to send the unmodified settings.
		/// </summary>
		private bool IsDeathStreaking { get; set; }
		/// <summary>
		/// Every write, including the reset to zero after a kill, stores the value first and then
		/// runs the death-streak check.
		/// </summary>
		public int NumberOfDeathsSinceLastKill { get => GetValue(c => c.NumberOfDeathsSinceLastKill); set { SetValue(c => c.NumberOfDeathsSinceLastKill, value); TryApplyDeathStreakBonus(); } }
		public bool HasBonusScore => BonusScore > 0;

		public bool HasCapturedTube { get => GetValue(c => c.HasCapturedTube); set => SetValue(c => c.HasCapturedTube, value); }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Publishes the error flags on the event hub and pushes the same flags plus low battery to
		/// mobile clients; the low-battery flag goes only to the push.
		/// </summary>
		public void PublishExternalUpdateStatus()
		{
			_eventHub.Publish(new ExternalUpdateStatusEventArgs(this, ZigbeeAddress, HeadbandError, BandolierError, HasHostDeviceError));
			_mobilePushService.ForceDeviceGameStatus(new DeviceGameStatusUpdate(ZigbeeAddress, HeadbandError, BandolierError, HasHostDeviceError, HasLowBattery));
		}

		#region IComparable

		/// <summary>
		/// An object of any other type compares as equal instead of raising an error.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj is MatchHostDeviceViewModel p)
			{
				return CompareTo(p);
			}
			return 0;
		}

		public virtual int CompareTo(MatchHostDeviceViewModel other)
		{
			// Orders by player name alone, using culture-aware string comparison.
			return PlayerName.CompareTo(other.PlayerName);
		}

		#endregion IComparable

		#region IStressXBelted

		public short GetAmmoValue() => MaxAmmo;
		/// <summary>
		/// Adds up AmmoLeft over all slave devices and returns the sum as a byte.
		/// </summary>
		public byte GetMagazineAmmoValue()
		{
			var totalAmmo = 0;
			foreach (var slaveDevice in MatchSlaveDevices)
			{
				totalAmmo += slaveDevice.AmmoLeft;
			}
			return (byte)totalAmmo;
		}

        /// <summary>
        /// Adds up TotalAmmoLeft over all slaves; GetHostDeviceAmmoSettings turns a negative result
        /// into ushort.MaxValue.
        /// </summary>
        public short GetTotalAmmoLeft()
        {
            short totalAmmo = 0;
            foreach (var slaveDevice in MatchSlaveDevices)
            {
                totalAmmo += slaveDevice.TotalAmmoLeft;
            }

            return totalAmmo;
        }

        /// <summary>
        /// Builds the ammo block for the game-information command: rounds are capped at the
        /// magazine capacity, so 40 rounds with a capacity of 30 send 30, and both respawn and
        /// maximum ammo come from RoleMaxAmmo.
        /// </summary>
        public IHostDeviceAmmo GetHostDeviceAmmoSettings(byte hostDeviceMagazineCapacity)
		{
			ushort roundsInMagazine = GetMagazineAmmoValue();
			ushort startingAmmo = GetTotalAmmoLeft() >= 0 ? (ushort)GetTotalAmmoLeft() : ushort.MaxValue;
			return new AmmoViewModel
			{
				MagazineCapacity = hostDeviceMagazineCapacity,
				RoundsInMagazine = roundsInMagazine > hostDeviceMagazineCapacity ? hostDeviceMagazineCapacity : (short)roundsInMagazine,
				StartingAmmo = startingAmmo,
				RespawnAmmo = (ushort)RoleMaxAmmo,
				MaxAmmo = (ushort)RoleMaxAmmo
			};
		}

		public int GetAutoRespawnDurationMilliseconds() => _autoRespawnDurationMilliseconds;

		public uint GetAutoShootMilliseconds() => DamageUtility.ToAutoShootMilliseconds(PlayerMode);
        public short GetHealth() => CurrentHealth;

        public short GetRespawnHealth() => RespawnHealth;

        /// <summary>
        /// Turns the respawn limit into a byte: a negative limit or int.MaxValue gives 255, a
        /// positive limit gives the respawns left but not below zero (limit 3 after one death gives
        /// 2), and a limit of zero gives 0.
        /// </summary>
        public byte GetMaxRespawnCount()
        {
            if (MaxRespawns < 0 || MaxRespawns == int.MaxValue)
            {
                return 255;
            }
            if (MaxRespawns > 0)
            {
                return (byte)Math.Max(0, MaxRespawns - TimesKilled);
            }
            return 0;
        }

        public byte GetTeamNumber() => Parent.TeamNumber;

        public TeamColor GetTeamColor() => Parent.TeamColor;

        public bool IsRolePlayerModeNotNormal() => this.PlayerMode != HostDevicePlayerMode.Normal;
        #endregion IStressXBelted

        /// <summary>
        /// When fake rates are in use, the incoming reading is replaced by a value near the current
        /// one; a zero or negative reading leaves all statistics untouched.
        /// </summary>
        public void AdjustHeartRates(short heartRate)
		{
			if (!HasStressXBelt && Parent.DisplayFakeHeartRate)
			{
				heartRate = SetFakeHeartRate();
			}

			if (heartRate <= 0)
			{
				return;
			}

			HeartRate = heartRate;

			// A minimum of 0 is the value set by ResetStartingMatchValues, so the first real
			// reading replaces it; a null minimum compares false and is never filled here.
			if ((HeartRate < MinimumHeartRate || MinimumHeartRate == 0) && HeartRate != 0)
			{
				MinimumHeartRate = HeartRate;
			}

			// The maximum starts at 0 after a reset, so any positive reading raises it.
			if (HeartRate > MaximumHeartRate)
			{
				MaximumHeartRate = HeartRate;
			}

			if (heartRate > 0)
			{
				_heartRates.Add(heartRate);
				// The sum is kept in a long so a long match cannot overflow it; readings of 80, 90
				// and 100 average 90, and integer division drops any fraction.
				var heartRateSum = _heartRates.Aggregate(0L, (current, beat) => current + beat);
				AverageHeartRate = (short)(heartRateSum / _heartRates.Count);
			}
		}

		/// <summary>
		/// Adds a flat 50 points to the running score.
		/// </summary>
		public void ApplyBaseScore() => ScoreDouble += 50;

		/// <summary>
		/// Adds 50 and then 75, then scales the truncated score by 1.5 with Math.Round's default
		/// round-half-to-even: 100 becomes 225, and 337.5 rounds to 338.
		/// </summary>
		public void ApplyWinningTeamMultiplier()
		{
			ApplyBaseScore();
			ScoreDouble += 75;
			ScoreDouble = (int)Math.Round(Score * 1.5, 0);
		}

		/// <summary>
		/// Stores only the points that the experience formula adds on top of the current score;
		/// ScoreDouble itself is left unchanged.
		/// </summary>
		public void ApplyExperienceModifier(decimal experienceMultipler)
		{
			BonusScore = (int)Math.Round(GetExperienceScore(experienceMultipler) - ScoreDouble);
		}

		/// <summary>
		/// The factor is the difficulty bonus plus the membership bonus plus the given multiplier,
		/// applied to the raw score and rounded to one decimal: with a difficulty bonus of 0, a
		/// member and a multiplier of 1, a score of 200 gives 230, so ApplyExperienceModifier
		/// stores 30.
		/// </summary>
		public double GetExperienceScore(decimal experienceMultipler)
		{
			var bonus = (double)(DifficultyFlag.ToBonus() + (IsMember ? MembershipExperienceBonus : decimal.Zero) + experienceMultipler);
		    
			return Math.Round(ScoreDouble * bonus, 1);
        }

        /// <summary>
        /// Several zones share one message: gun sensor, hack and Entity1 all read as gun sensor,
        /// Back reads as chest, and the high and middle forward hits on each side share a message;
        /// any other zone gives an empty string.
        /// </summary>
        public string GetHitLocation(DeviceHitLocation zone)
		{
			switch (zone)
			{
				case DeviceHitLocation.GunSensor:
                case DeviceHitLocation.Hack:
                case DeviceHitLocation.Entity1:
					return DisplayResources.GunSensor;
				case DeviceHitLocation.Back:
					return DisplayResources.Chest;
				case DeviceHitLocation.Head:
					return DisplayResources.Head;
				case DeviceHitLocation.LeftForwardLow:
					return DisplayResources.LFLSuperVestMessage;
				case DeviceHitLocation.LeftForwardHigh:
				case DeviceHitLocation.LeftForwardMiddle:
					return DisplayResources.LFMSuperVestMessage;
				case DeviceHitLocation.RightForwardHigh:
				case DeviceHitLocation.RightForwardMiddle:
					return DisplayResources.RFMSuperVestMessage;
				case DeviceHitLocation.RightForwardLow:
					return DisplayResources.RFLSuperVestMessage;
				case DeviceHitLocation.LeftRearHigh:
				case DeviceHitLocation.LeftRearLow:
					return DisplayResources.LRHSuperVestMessage;
				case DeviceHitLocation.RightRearHigh:
				case DeviceHitLocation.RightRearLow:
					return DisplayResources.RRLSuperVestMessage;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Sends the fixed heal amount from DamageUtility; neither this nor Hit changes any local
		/// state.
		/// </summary>
		public void Heal() => new ServerHeal(ZigbeeAddress, DamageUtility.ServerHealAmount).Send();

		public void Hit() => new ServerDamage(ZigbeeAddress, DamageUtility.ServerDamageAmount).Send();

		/// <summary>
		/// Sends the kill, then marks it as a server kill and clears any carried flag.
		/// </summary>
		public void Kill(ZigbeeCommandSender zigbeeCommandSender = null)
		{
			var serverKill = new ServerKill(ZigbeeAddress);
			SendZigbeeCommandWithSender(serverKill);

			IsServerKill = true;
			IsCarryingFlag = false;
		}


		/// <summary>
		/// Hits is counted before the switch, so an unsupported equipment type still adds a hit
		/// before the exception is raised.
		/// </summary>
		public void MarkEquipmentHit(DeviceType equipmentDeviceType, GameModeType gameModeType)
		{
			Hits++;

			switch (equipmentDeviceType)
			{
				// LaserHacker points depend on the game mode and its capture counters; capture and
				// mega-resupply stations give 1 point each.
				case DeviceType.LaserHacker:
					ScoreDouble += GetDominatorBonusScore(gameModeType);
					break;
                case DeviceType.LaserCapture:
                case DeviceType.LaserMegaResupply:
					ScoreDouble += 1;
					break;
                case DeviceType.LaserRfidTarget:
					ScoreDouble += GetWirelessTargetBonusScore(gameModeType);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(equipmentDeviceType));
			}
		}

		public void MarkHealed() => MarkHealed(1);

		/// <summary>
		/// With unlimited health nothing changes and the heal is not counted; otherwise health is
		/// capped at RespawnHealth unless extra health is allowed, so 3 of 5 healed by 4 gives 5.
		/// </summary>
		public void MarkHealed(short amountHealed, bool allowMoreHealthThanStarting = false)
		{
			if (HasUnlimitedHealth)
			{
				return;
			}

			if (CurrentHealth + amountHealed > RespawnHealth && !allowMoreHealthThanStarting)
			{
				CurrentHealth = RespawnHealth;
			}
			else
			{
				CurrentHealth += amountHealed;
			}

			TimesHealed++;
		}

		/// <summary>
		/// Health stops at zero and is left alone for unlimited-health players, but the hit is
		/// counted either way; a carried flag is dropped once health reaches zero.
		/// </summary>
		public void MarkHit(short damage)
		{
			if (!HasUnlimitedHealth)
			{
				CurrentHealth = Math.Max((short)0, (short)(CurrentHealth - damage));
			}

			TimesHit++;
			if (IsDead)
			{
				IsCarryingFlag = false;
			}
		}

		/// <summary>
		/// Heals still count toward Hits, and so toward accuracy, but give no points; any other hit
		/// gives 3 points for the head and 1 elsewhere.
		/// </summary>
		public void MarkHitSomeone(DeviceHitLocation location, bool isHeal = false)
		{
			Hits++;
			if (!isHeal)
			{
				ScoreDouble += location == DeviceHitLocation.Head ? 3 : 1;
			}
		}

		/// <summary>
		/// Incrementing NumberOfDeathsSinceLastKill runs the death-streak check, which can send new
		/// respawn settings to the device.
		/// </summary>
		public void MarkKilled()
		{
			CurrentHealth = 0;
			TimesHit++;
			TimesKilled++;
			KillStreak = 0;
			NumberOfDeathsSinceLastKill++;
			IsCarryingFlag = false;
		}

		/// <summary>
		/// The hit points and the kill are counted first; zeroing the death counter then runs the
		/// death-streak check, which can send the unmodified settings before the kill points are
		/// added.
		/// </summary>
		public void MarkKilledSomeone(DeviceHitLocation location)
		{
			MarkHitSomeone(location);
			Kills++;
			NumberOfDeathsSinceLastKill = 0;

			ScoreDouble += 10;
			// The streak bonus starts at the third kill in a row: a third kill with a body hit
			// scores 1 + 10 + 3 = 14, and a streak of 40 is capped at a bonus of 30 × 3 = 90.
			if (++KillStreak > KillStreakMinimumValue)
			{
				ScoreDouble += Math.Min(KillStreak - KillStreakMinimumValue, KillStreakMaximumValue) * 3;

				// LargestKillStreak is updated only inside the streak check, so streaks of 1 or 2
				// never set it.
				if (KillStreak > LargestKillStreak)
				{
					LargestKillStreak = KillStreak;
				}

				// Only streaks of exactly 5, 10, 15, 20 and 25 play a sound; longer streaks play
				// none.
				if (EnableGunAnnouncer)
				{
					// Play a sound when arriving at certain kill streaks.
					if (KillStreak == 5)
					{
						new ServerPlaySound(ZigbeeAddress, DeviceType, PlaySoundType.KillStreak5).Send();
					}
					if (KillStreak == 10)
					{
						new ServerPlaySound(ZigbeeAddress, DeviceType, PlaySoundType.KillStreak10).Send();
					}
					if (KillStreak == 15)
					{
						new ServerPlaySound(ZigbeeAddress, DeviceType, PlaySoundType.KillStreak15).Send();
					}
					if (KillStreak == 20)
					{
						new ServerPlaySound(ZigbeeAddress, DeviceType, PlaySoundType.KillStreak20).Send();
					}
					if (KillStreak == 25)
					{
						new ServerPlaySound(ZigbeeAddress, DeviceType, PlaySoundType.KillStreak25).Send();
					}
				}
			}
		}

		public void MarkRespawned() => MarkRespawned(RespawnHealth);

		/// <summary>
		/// Sets health to the given value, which can differ from RespawnHealth, and counts the
		/// revive.
		/// </summary>
		public void MarkRespawned(short respawnHealth)
		{
			CurrentHealth = respawnHealth;
			TimesRevived++;
		}

		public void Ping() => new ServerBeep(ZigbeeAddress).Send();

		/// <summary>
		/// A second call while a reload is running returns at once; the flag is cleared in the
		/// finally block on the pool thread even if the loader throws.
		/// </summary>
		public void ReloadMatch(IBaseExecutorContext executionContext, bool start)
		{
			if (IsReloadingMission)
			{
				return;
			}

			IsReloadingMission = true;

			// Shots are moved into the pre-reload total before the device is reloaded, so
			// TotalShotsFired and Accuracy do not change at this step.
			UpdateReloadShotsFiredBefore();

			// Devices without GameInfoV2Support get their health restored here; for other devices
			// this step leaves health as it is.
			if (!DeviceType.HasAttribute(typeof(GameInfoV2Support)))
			{
				CurrentHealth = RespawnHealth;
			}

			// The loader runs on a thread-pool thread, so ReloadMatch returns before loading
			// finishes; the loader is disposed whether Execute returns or throws.
			ThreadPool.QueueUserWorkItem(w =>
			{
				try
				{
					using (var gameLoader = StrategyFactory.BuildForReload(executionContext, this, start))
					{
						gameLoader.Execute();
					}
				}
				finally
				{
					IsReloadingMission = false;
				}
			});
		}

		/// <summary>
		/// Clears the per-match counters and the score and sets health to RespawnHealth; deaths
		/// since the last kill, heal and revive counts, bonus score and shot totals are not
		/// touched.
		/// </summary>
		public void ResetStartingMatchValues()
		{
			TimesHit = 0;
			TimesKilled = 0;
			Kills = 0;
			Hits = 0;
			CurrentHealth = RespawnHealth;
			MinimumHeartRate = 0;
			MaximumHeartRate = 0;
			MaxAmmo = 0;
			KillStreak = 0;
			ScoreDouble = 0;
			IsMostValuablePlayer = false;
		}

		/// <summary>
		/// Sends a respawn and clears the server-kill mark; local health is not changed.
		/// </summary>
		public void Revive()
		{
			new ServerRespawn(ZigbeeAddress).Send();
			IsServerKill = false;
		}

		public void Shock() => new ServerShock(ZigbeeAddress, StressXLevel.Max).Send();

		/// <summary>
		/// Pays for LaserHacker hits by game mode: Domination pays 35 and CaptureTheFlag and Recon
		/// pay 50 for each of the first ten captures and 0 from the eleventh on; Siege and
		/// EliminationOverthrow pay flat amounts, Collect only counts, and any other mode throws.
		/// </summary>
		private int GetDominatorBonusScore(GameModeType gameModeType)
		{
			switch (gameModeType)
			{
				case GameModeType.Domination:
				case GameModeType.DominationWithRevive:
					// Domination and CaptureTheFlag increment the same counter, so their ten paid
					// captures come from one count.
					var currentHits = ++ShotsHitDominationTakeovers;
					return currentHits <= 10 ? 35 : 0;
				case GameModeType.Siege:
					return 25;
				case GameModeType.Recon:
					currentHits = ++ShotsHitReconCaptures;
					return currentHits <= 10 ? 50 : 0;
				case GameModeType.EliminationOverthrow:
					return 500;
				case GameModeType.CaptureTheFlag:
					currentHits = ++ShotsHitDominationTakeovers;
					return currentHits <= 10 ? 50 : 0;
				case GameModeType.Collect:
					currentHits = ++ShotsHitRushCaptures;
					return 0;
				default:
					throw new ArgumentOutOfRangeException(nameof(gameModeType));
			}
		}

		/// <summary>
		/// Wireless target hits pay 10 each for the first 35 in Domination or RfidHacker and 0
		/// after that; Siege pays a flat 25, and any other mode throws.
		/// </summary>
		private int GetWirelessTargetBonusScore(GameModeType gameModeType)
		{
			switch (gameModeType)
			{
				case GameModeType.Domination:
				case GameModeType.RfidHacker:
					var currentHits = ++ShotsHitHackerCaptures;
					return currentHits <= 35 ? 10 : 0;
				case GameModeType.Siege:
					return 25;
				default:
					throw new ArgumentOutOfRangeException(nameof(gameModeType));
			}
		}

		/// <summary>
		/// A paintball host reports its ammo and shot count itself; a negative ammo value means the
		/// report has no ammo data, and the counts stay as they were.
		/// </summary>
		public void UpdateStatus(MatchEventReportStatusPG statusReport)
		{
			if (statusReport == null || statusReport.CurrentAmmo < 0)
			{
				return;
			}

			LatestStatusReceivedTime = DateTime.Now;
			TotalAmmo = statusReport.CurrentAmmo;
			// The report's shot count replaces only the post-reload part, so shots fired before a
			// reload stay in TotalShotsFired.
			TotalShotsFiredAfterReloadGame = statusReport.TotalShotCount;
		}

		/// <summary>
		/// Stores the report, clears the host error flag and lets each slave update itself from the
		/// report before the totals are added up.
		/// </summary>
		public void UpdateStatus(MatchEventReportStatusIrTactical statusReport)
		{
			if (statusReport == null)
			{
				return;
			}

			LatestStatus = statusReport;
			LatestStatusReceivedTime = DateTime.Now;
			HasHostDeviceError = false;
			var totalShotsFired = 0;
			short totalMaxAmmo = 0;
			short totalAmmo = 0;
			var totalAmmoOk = true;

			// The totals are rebuilt from the slaves after each has taken the new report, so they
			// reflect this report only.
			foreach (var d in MatchSlaveDevices)
			{
				d.UpdateDeviceStatus(statusReport);
				// A single slave with negative AmmoLeft keeps TotalAmmo and MaxAmmo at their
				// earlier values for this report.
				totalAmmoOk &= d.AmmoLeft >= 0;
				totalAmmo += d.AmmoLeft;
				// A slave MaxAmmo of 255 or more adds nothing, so slaves with 30 and 255 give a
				// MaxAmmo of 30.
				totalMaxAmmo += d.MaxAmmo < 255 ? d.MaxAmmo : (short)0;
				totalShotsFired += d.ShotCountAfterReload;
			}

			HeadbandError = statusReport.HeadbandError;
			BandolierError = statusReport.BandolierError;
			if (totalAmmoOk)
			{
				TotalAmmo = totalAmmo;
				MaxAmmo = totalMaxAmmo;
			}
			// Shot counts are written even when the ammo totals were skipped.
			TotalShotsFiredAfterReloadGame = totalShotsFired;
		}

		/// <summary>
		/// Reports for other addresses are ignored; any status other than OK raises the host error,
		/// which publishes only if the flag changed.
		/// </summary>
		public void UpdateFromDeviceConnectionStatus(HostDeviceViewModel device, DeviceConnectionStatus updateStatus)
		{
			if (ZigbeeAddress != device.ZigbeeAddress)
			{
				return;
			}

			HasHostDeviceError = updateStatus != DeviceConnectionStatus.OK;
		}

		private void CreateSlaveDevices(IEnumerable<SlaveDeviceViewModel> slaveDevices)
		{
			// ToList makes the deferred Select run once, so each slave view model is created once
			// and kept.
			var deviceViewModels = slaveDevices.Select(x => new MatchSlaveDeviceViewModel(this, x, Parent.TeamNumber));
			MatchSlaveDevices = new ObservableCollection<MatchSlaveDeviceViewModel>(deviceViewModels.ToList());
		}

		/// <summary>
		/// Clamps the current rate, setting values above 120 to 115 and values below 65 to 70, then
		/// picks at random from five below to four above: 130 yields 110 to 119, and a missing or
		/// dead reading (-1 or 0) starts from 70.
		/// </summary>
		private short SetFakeHeartRate()
		{
			var heartRate = HeartRate;

			if (heartRate > 120)
			{
				heartRate = 115;
			}

			if (heartRate < 65)
			{
				heartRate = 70;
			}

			return (short)new Random().Next(heartRate - 5, heartRate + 5);
		}

		/// <summary>
		/// Respawn health and the unlimited flag are set before current health; unlike the
		/// constructor, a health of zero is stored as given and not raised to 1.
		/// </summary>
		internal void UpdateCurrentAndRespawnHealth(short health)
		{
			UpdateRespawnHealth(health);
			CurrentHealth = health;
		}

		/// <summary>
		/// Zero switches unlimited health on and any other value switches it off; in that case
		/// RespawnHealth stays 0 here.
		/// </summary>
		internal void UpdateRespawnHealth(short health)
		{
			RespawnHealth = health;
			HasUnlimitedHealth = RespawnHealth == 0;
		}

		/// <summary>
		/// A null team is rejected; each slave takes the new team's number.
		/// </summary>
		internal void ChangeTeam(MatchTeamViewModel team)
		{
			if (team == null)
			{
				throw new ArgumentNullException("team");
			}

			Parent = team;

			foreach (var slave in MatchSlaveDevices)
			{
				slave.TeamNumber = Parent.TeamNumber;
			}
		}

		/// <summary>
		/// Sends one record command for each shooting slave and waits 500 ms after each, so the
		/// caller is blocked for about half a second per shooter.
		/// </summary>
		public void UpdateIrTaticalRecord(short sessionId)
		{
			foreach (MatchSlaveDeviceViewModel device in MatchSlaveDevices.Where(x => x.CanShoot))
			{
				ServerUpdateIrTacticalRecord command = new ServerUpdateIrTacticalRecord(sessionId, device);
				SendZigbeeCommandWithSender(command);
				Thread.Sleep(500);
			}
		}
		public void Flash(ServerFlashType serverFlashType,  ZigbeeCommandSender zigbeeCommandSender = null)
		{
			var serverFlash = new ServerFlash(ZigbeeAddress, serverFlashType);
			SendZigbeeCommandWithSender(serverFlash);
		}
		/// <summary>
		/// Unlike Revive, this leaves IsServerKill as it is.
		/// </summary>
		public void Respawn(ZigbeeCommandSender zigbeeCommandSender = null)
		{
			var serverReSpawn = new ServerRespawn(ZigbeeAddress);
			SendZigbeeCommandWithSender(serverReSpawn);
		}
		public void IncrementCommunicationErrorAttempts()
		{
		}
		public void ResetErrors()
		{
		}
		/// <summary>
		/// Copies identity and settings into the data model; Bonus uses the same difficulty and
		/// membership terms as GetExperienceScore but without the per-match multiplier.
		/// </summary>
		public MatchHostDevice ToMatchHostDevice()
		{
			MatchHostDevice matchHostDevice = new MatchHostDevice
			{
				Id = Id,
				ZigbeeAddress = ZigbeeAddress,
				PlayerName = PlayerName,
				RankedPlayerId = RankedPlayerId,
				DeviceType = DeviceType,
				DifficultyFlag = DifficultyFlag,
				IsMember = IsMember,
				MatchSlaveDevices = new List<MatchSlaveDevice>(),
				Bonus = DifficultyFlag.ToBonus() + (IsMember ? MembershipExperienceBonus : decimal.Zero)
			};
			// Each slave converts itself; the list starts empty, so it holds only the current
			// slaves.
			matchHostDevice.MatchSlaveDevices.AddRange(from x in MatchSlaveDevices
				select x.ToMatchSlaveDevice());
			return matchHostDevice;
		}

		/// <summary>
		/// Falls back to this view model's own sender when no sender is given.
		/// </summary>
		private void SendZigbeeCommandWithSender(ZigbeeCommand zigbeeCommand, ZigbeeCommandSender zigbeeCommandSender = null)
		{
			if (zigbeeCommandSender == null)
			{
				zigbeeCommandSender = _defaultZigbeeCommandSender;
			}
			zigbeeCommandSender.Send(zigbeeCommand);
		}

		/// <summary>
		/// Only a ranked player whose id matches refreshes the face image; unranked players ignore
		/// every download.
		/// </summary>
		private void OnPlayerPictureDownloadCompletedEventArgs(PlayerPictureDownloadCompletedEventArgs obj)
		{
			if (RankedPlayerId.HasValue && obj.PlayerId == RankedPlayerId.Value)
			{
				OnPropertyChanged(x => x.FaceImageSource);
			}
		}

		public void SubtractFromScoreDouble(double amount)
		{
			ScoreDouble -= amount;
		}

		public void AddToScoreDouble(double amount)
		{
			ScoreDouble += amount;
		}
       

        /// <summary>
        /// Runs from the NumberOfDeathsSinceLastKill setter; any exception, including the one for
        /// unsupported device types, is reported by mail and to the error service and then
        /// swallowed, so kill and death counting carries on.
        /// </summary>
        private void TryApplyDeathStreakBonus()
        {
            try
            {
                ApplyDeathStreakBonus();
            }
            catch (Exception ex)
            {
                SmtpHelper.InstanceSmtp.SendException(ex, $"errors@mail.example", $"Error applying death streak bonus to {this.DeviceType}.");
                ErrorService.Instance.SendException(ex, null, $"Error applying death streak bonus to {this.DeviceType}.");
            }
        }

        /// <summary>
        /// Sends a game-information update when the deaths since the last kill reach 3 or 5, or
        /// when a kill ends a streak; any other count sends nothing. Trace: deaths 1 and 2 send
        /// nothing, 3 adds 1000 ms of respawn delay, 4 sends nothing, 5 adds 2000 ms, and a kill
        /// then resets the count to 0 and sends the unmodified settings.
        /// </summary>
        private void ApplyDeathStreakBonus()
        {
            // With death streaks off, the method returns before IsDeathStreaking is updated.
            if (!this.Parent.EnableDeathStreak)
            {
                return;
            }

            // Devices with GameInfoV2Support get the V2 command with ammo, health, colour and
            // weapon settings; every other device gets the older command below.
            if (this.DeviceType.HasAttribute(typeof(GameInfoV2Support)))
            {
                // Ammo values come from the current slave totals and the configured magazine size,
                // so the command carries the ammo that is left now.
                IHostDeviceAmmo hostDeviceAmmo = GetHostDeviceAmmoSettings(GetMagazineSize(this.DeviceType));

                // MaxRespawnCount and StartingRespawns both get the respawns left, and
                // StartingHealth gets the current health, so a resend partway through a match
                // keeps what has been used.
                ServerGameInformationV2 command = new ServerGameInformationV2(this.ZigbeeAddress, this.Parent.Context.GetMatchSessionId(), this.DeviceType)
                {
                    RequiresAcknowledgement = true,
                    TeamNumber = this.GetTeamNumber(),
                    GameDurationSeconds = (short)(Parent.Context.GetMatchDurationInflatedMilliseconds() / 1000),
                    AfterDamageInvulnerabilityMs = (short)this.Parent.Context.GetAfterDamageInvulnerabilityMilliseconds(),
                    AutoRespawnTimeMs = (ushort)this.GetAutoRespawnDurationMilliseconds(),
                    RespawnBoxDelayMs = (short)this.Parent.Context.GetRespawnDelayMilliseconds(),
                    MaxRespawnCount = GetMaxRespawnCount(),
                    StartingRespawns = GetMaxRespawnCount(),
                    GunOutputMode = GunOutputMode,
                    RespawnAmmo = hostDeviceAmmo.RespawnAmmo,
                    StartingAmmo = hostDeviceAmmo.StartingAmmo,
       
                    MaxHealth = this.GetRespawnHealth(),
                    RespawnHealth = this.RespawnHealth,
                    StartingHealth = this.GetHealth(),
                    AutoShootPeriodMs = (short)GetAutoShootMilliseconds(),
                    VestSlaveDeviceShooters = SlaveDeviceShooters.ToList(),
                    AutoShootId = SlaveDeviceShooters.FirstOrDefault(x => IsZombieOrMedicDeviceType(x.DeviceType))?.GunId ?? 0,
               
                    MagazineSize = GetMagazineSize(this.DeviceType),
                    RoundsInMagazine = (byte)hostDeviceAmmo.RoundsInMagazine,
                    MaxAmmo = hostDeviceAmmo.MaxAmmo,
                    FireWhileSpawning = Parent.SystemInformation.RespawnProtectionEnabled,
                    IrId = GunId,
                    ModifyCurrent = true
                };

                // Zero starting and maximum health, as left after
                // UpdateCurrentAndRespawnHealth(0), is sent as -1 in all three health fields.
                if (command.StartingHealth == 0 && command.MaxHealth == 0)
                {
                    command.StartingHealth = -1;
                    command.RespawnHealth = -1;
                    command.MaxHealth = -1;
                }

                // GetBaseLedColor picks the base colour from the LED mode; the team colour is
                // passed alongside, multiplied by 8.
                LedColor teamBaseLedColor = GetTeamColor().ToBaseLedColor();
                command.AddColorInfo(GetBaseLedColor(teamBaseLedColor, DeviceType), teamBaseLedColor * 8);

                // Each supported type adds its own block and Sensor clears its IR id; any type not
                // listed throws, and TryApplyDeathStreakBonus catches it.
                switch (this.DeviceType)
                {
                    case DeviceType.InvictusWeapon:
                        command.AddInvictusInfo(GetInvictusFlags(), Parent.SystemInformation.InvictusGripTriggerEffectMode, Parent.SystemInformation.InvictusHalfTriggerEffectMode);
                        break;
                    case DeviceType.Smg:
                        // In automatic reload mode the device's easy-reload setting decides;
                        // otherwise the flag is true only in manual mode.
                        command.AddSmgInfo(Parent.SystemInformation.SmgReloadMode == ReloadMode.Automatic ? EnableSmgEasyReload :
                            Parent.SystemInformation.SmgReloadMode == ReloadMode.Manual);
                        break;
                    case DeviceType.IrSuperShotgun:
                        command.AddShotgunInfo(Parent.SystemInformation.IrShotgunSlamFireEnabled);
                        break;
                    case DeviceType.Laser:
                        // No additional information needed
                        break;
                    case DeviceType.Sensor:
                        command.IrId = 0;
                        break;
                    case DeviceType.LaserReconWeapon:
                    case DeviceType.Hades:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException($"Death streak for {this.DeviceType} not supported.");
                }
                
                // A kill after a streak sends the unmodified settings, while 3 and 5 deaths add 1
                // or 2 seconds of respawn delay and turn on firing while spawning.
                if (NumberOfDeathsSinceLastKill == 0 && IsDeathStreaking)
                {
                    command.Send();
                }
                else if (NumberOfDeathsSinceLastKill == 3)
                {
                    command.RespawnBoxDelayMs += 1000;
                    command.FireWhileSpawning = true;
                    command.Send();
                }
                else if (NumberOfDeathsSinceLastKill == 5)
                {
                    command.RespawnBoxDelayMs += 2000;
                    command.FireWhileSpawning = true;
                    command.Send();
                }
            }
            else
            {
                // Older command: the respawn box and machine guns are always enabled, and
                // MaxRespawns is cast directly to a byte.
                ServerGameInformation command = new ServerGameInformation(ZigbeeAddress, Parent.Context.GetMatchSessionId())
                {
                    GameDurationMilliseconds = Parent.Context.GetMatchDurationInflatedMilliseconds(),
                    RespawnTimeMilliseconds = GetAutoRespawnDurationMilliseconds(),
                    TeamNumber = GetTeamNumber(),
                    StartingHealth = RespawnHealth,
                    AfterDamageInvulnerabilityMilliseconds = Parent.Context.GetAfterDamageInvulnerabilityMilliseconds(),
                    RespawnBoxDelayMilliseconds = Parent.Context.GetRespawnDelayMilliseconds(),
                    GunActivationDelayMilliseconds = Parent.Context.GetRespawnDelayMilliseconds(),
                    MaxRespawnCount = (byte)MaxRespawns,
                    RespawnBoxEnabled = true,
                    MachineGunsEnabled = true,
                    SlaveDeviceShooters = SlaveDeviceShooters.ToList(),
                    GunOutputMode = GunOutputMode,
                    IrAutoShootPeriodMilliseconds = GetAutoShootMilliseconds(),
                    ModifyCurrent = true
                };

                // Same thresholds as the V2 branch, but each penalty also delays gun activation by
                // 1 second and leaves firing while spawning unchanged.
                if (NumberOfDeathsSinceLastKill == 0 && IsDeathStreaking)
                {
                    command.Send();
                }
                else if (NumberOfDeathsSinceLastKill == 3)
                {
                    command.RespawnBoxDelayMilliseconds += 1000;
                    command.GunActivationDelayMilliseconds += 1000;
                    command.Send();
                }
                else if (NumberOfDeathsSinceLastKill == 5)
                {
                    command.RespawnBoxDelayMilliseconds += 2000;
                    command.GunActivationDelayMilliseconds += 1000;
                    command.Send();
                }
            }

            // Set after any command has been sent, so a streak that began at 3 deaths is still
            // flagged when the next kill sets the count to zero.
            IsDeathStreaking = NumberOfDeathsSinceLastKill >= 3;
        }
        /// <summary>
        /// Invictus, SMG and shotgun sizes come from the system settings; Sensor gets 0,
        /// LaserReconWeapon gets 255 and every other type gets 30.
        /// </summary>
        public byte GetMagazineSize(DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.InvictusWeapon:
                    return (byte)Parent.SystemInformation.InvictusMagazineSize;
                case DeviceType.Smg:
                    return (byte)Parent.SystemInformation.SmgMagazineSize;
                case DeviceType.IrSuperShotgun:
                    return (byte)Parent.SystemInformation.IrShotgunMagazineSize;
                case DeviceType.Sensor:
                    return 0;
                case DeviceType.LaserReconWeapon:
                    return 255;
                default:
                    return KillStreakMaximumValue;
            }
        }

        /// <summary>
        /// The V2 command's auto-shoot id comes from the first shooting slave whose type is one of
        /// these medic or zombie types.
        /// </summary>
        private bool IsZombieOrMedicDeviceType(DeviceType deviceType)
        {
            return deviceType is DeviceType.LaserMedic or DeviceType.LaserZombie or DeviceType.InvictusMedic;
        }

        public bool IsOnSameTeam(ShooterContext shooterContext)
        {
            return this.Parent == shooterContext.Parent;
        }

        public void AddMatchEvent(MatchEventBase matchEvent)
        {
            _matchEventBases.Add(matchEvent); 
        }

        /// <summary>
        /// Returns a new list, so callers can iterate or change it without affecting the recorded
        /// events.
        /// </summary>
        public List<MatchEventBase> GetMatchEvents()
        {
           return _matchEventBases.ToList(); 
        }

        /// <summary>
        /// Only the address and device name change; device type, health, ammo and slaves stay as
        /// loaded, and later commands go to the new address.
        /// </summary>
        public void SwapEquipment(HostDeviceViewModel newHostDevice)
        {
            ZigbeeAddress = newHostDevice.ZigbeeAddress;
            HostDeviceName = newHostDevice.HostDeviceName;
        }

        /// <summary>
        /// LED mode Off gives black and Stealth gives the stealth variant of the team colour,
        /// doubled for Hades; any other mode keeps the team colour.
        /// </summary>
        private LedColor GetBaseLedColor(LedColor baseColor, DeviceType deviceType)
        {
            if (Parent.SystemInformation.LedModeType == LedModeType.Off)
            {
                return LedColor.Black;
            }
            if (Parent.SystemInformation.LedModeType == LedModeType.Stealth)
            {
                var stealthColor = LedColor.GetStealthMode(baseColor);
                return deviceType == DeviceType.Hades ? stealthColor * 2 : stealthColor;
            }
            return baseColor;
        }

        /// <summary>
        /// Starts with no flags and adds the flashlight and shield display flags according to the
        /// system settings.
        /// </summary>
        private GameInformationV2InvictusFlags GetInvictusFlags()
        {
            var invictusFlags = (GameInformationV2InvictusFlags)0;
            if (Parent.SystemInformation.InvictusFlashlightEnabled)
            {
                invictusFlags |= GameInformationV2InvictusFlags.DisplayFlashlight;
            }
            if (Parent.SystemInformation.InvictusShieldEnabled)
            {
                invictusFlags |= GameInformationV2InvictusFlags.DisplayShield;
            }

            return invictusFlags;
        }
        /// <summary>
        /// Maximum health is the starting health, if one was set, until the first death and the
        /// respawn health after that; in sniper mode the score is the rating.
        /// </summary>
        public MatchHostDeviceScore ToScore()
        {
            return new MatchHostDeviceScore
            {
                ZigbeeAddress = this.ZigbeeAddress,
                CurrentHealth = this.CurrentHealth,
                MaxHealth = this.TimesKilled == 0 && this.StartingHealth > 0 ? this.StartingHealth : this.RespawnHealth,
                Score = this.IsGameModeTypeSniper ? this.SniperRating : this.Score,
                Kills = this.Kills,
                Deaths = this.TimesKilled,
                Ammo = this.AmmoDisplay,
                IsCarryingFlag = this.IsCarryingFlag,
                IsEliminated = this.IsPermanantlyDead,
                IsJohnConnor = this.IsJohnConnor,
                IsMedic = this.IsMedic,
                HasCapturedTube = this.HasCapturedTube,
                IsJuggernaut = false
            };
        }
        /// <summary>
        /// The total is read first because zeroing the post-reload part changes TotalShotsFired: 40
        /// before and 15 after become 55 and 0. Max keeps the larger value, and each slave then
        /// does the same with its own counts.
        /// </summary>
        public void UpdateReloadShotsFiredBefore()
        {
            int previousShots = TotalShotsFired;
            TotalShotsFiredAfterReloadGame = 0;
            TotalShotsFiredBeforeReloadGame = Math.Max(previousShots, TotalShotsFiredBeforeReloadGame);
            foreach (MatchSlaveDeviceViewModel slaveDevice in MatchSlaveDevices)
                slaveDevice.UpdateReloadShotsFiredBefore();
        }
        #endregion Methods
    }
}
