/*
 * Tracks one player's host device during a match: health, hits, kills, score, ammo and heart-rate
 * figures, plus the Zigbee commands sent to the device at ZigbeeAddress. Match events arrive
 * through the Mark* methods, and each has an Undo* counterpart that reverses its counters and
 * score. Gun status reports go through UpdateStatus, which stacks them so UndoUpdateStatus can
 * re-apply the previous one. Both public constructors first run the private one, which assigns an
 * Id, binds the parent team, zeroes the counters and wires the commands, and then copy the device
 * settings. SetValue's extra property arguments raise change notifications for the derived display
 * properties, and every write to ScoreDouble asks the parent team to re-sort.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using TalroDor.Common.Services;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Web.Data.Client.Helpers;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Windows.ViewModels.MatchEvents;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using PelbeNo.IO.Ports.Zigbee;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Interfaces;
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// One player's device in a running match; the view model of a MatchTeamViewModel parent, which
    /// supplies team number, colour, current view and the fake heart-rate switch.
    /// </summary>
    public class MatchHostDeviceViewModel : BaseViewModel<MatchHostDeviceViewModel>
        , IMatchHostDevice    
        , IComparable
        , IComparable<MatchHostDeviceViewModel>
        , ILoadableDevice
        ,  IArmoryDeviceStatusIndicatorModel
    {
        /// <summary>
        /// Used by Kill, Flash and Respawn when the caller passes no sender; Heal, Hit, Ping, Shock
        /// and Revive call Send on the command itself instead.
        /// </summary>
        private readonly ZigbeeCommandSender _defaultZigbeeCommandSender = new ZigbeeCommandSender();
        /// <summary>
        /// Every positive heart-rate reading seen, kept so AdjustHeartRates can recompute
        /// AverageHeartRate as a mean over all of them.
        /// </summary>
        private readonly List<short> _heartRates = new List<short>();
        /// <summary>
        /// Health held just before each respawn, used as a stack so UndoRespawned restores the most
        /// recent value first.
        /// </summary>
        private readonly List<short> _previousRespawnHealths = new List<short>();
        /// <summary>
        /// Holds both status report types as object so UndoUpdateStatus can pop the latest and
        /// re-apply whichever type came before it.
        /// </summary>
        private readonly List<object> _statusReports = new List<object>();
        /// <summary>
        /// Score points per event; for example a chest kill through MarkKilledSomeone adds
        /// NormalHitScore 1 plus KillScore 10, so 11 before any streak bonus.
        /// </summary>
        private const double BellHitScore = 1f;
        private const int DominationBoxTakeOverScore = 35;
        private const int HeadbandHitScore = 3;
        private const string InfinitySymbol = "∞";
        private const int JailBreakTakeOverScore = 500;
        private const int KillScore = 10;
        private const int KillStreakBonusScore = 3;
        /// <summary>
        /// Kills beyond the second in a streak earn KillStreakBonusScore per step over this
        /// minimum, so the fifth straight kill adds 3 × (5 − 2) = 9.
        /// </summary>
        private const int KillStreakMinimumValue = 2;
        /// <summary>
        /// Caps the counted steps, so no single kill adds more than 30 × 3 = 90 bonus points.
        /// </summary>
        private const int KillStreakMaximumValue = 30;
        /// <summary>
        /// Sentinel for no heart-rate monitor; the HeartRate getter turns any negative stored value
        /// into this -1.
        /// </summary>
        private const short NoHeartRateMonitor = -1;
        private const int NormalHitScore = 1;
        private const int ParticipationScore = 50;
        private const int ReconRunTakeOverScore = 50;
        private const int WhackAMoleTakeOverScore = 25;
        private const double WinMultiplier = 1.5;
        private const int WinScore = 75;
        /// <summary>
        /// Shared "value / value" layout for health, ammo and kills-over-deaths text.
        /// </summary>
        private const string ValueOverValueFormat = "{0} / {1}";
        private const double DefaultOpacity = 1d;
        /// <summary>
        /// Only the HostDeviceViewModel constructor sets this; an instance built from an
        /// IMatchHostDevice keeps 0.
        /// </summary>
        private readonly int _autoRespawnDurationMilliseconds;

        /// <summary>
        /// Only the HostDeviceViewModel constructor creates this, so FaceImageSource is null for an
        /// instance built from an IMatchHostDevice.
        /// </summary>
        private readonly PlayerImageHelper _playerImageHelper;

        /// <summary>
        /// Builds the match entry from a configured host device, copying identity, role limits and
        /// health, and wrapping every slave device in a MatchSlaveDeviceViewModel.
        /// </summary>
        public MatchHostDeviceViewModel(HostDeviceViewModel hostDevice, MatchTeamViewModel team)
            : this(team, Container.GetObject<IPlayerImageService>(), Container.GetObject<IEventHub>())
        {

            // The private constructor has already run ResetStartingMatchValues while
            // StartingHealth was still 0, so health is set again below from the device.
            ZigbeeAddress = hostDevice.ZigbeeAddress;
            RfidAddress = hostDevice.RfidAddress;
            PlayerName = hostDevice.PlayerName;
            HostDeviceName = hostDevice.DeviceName;
            StartingHealth = hostDevice.GetHealth();
            CurrentHealth = hostDevice.GetHealth();
            DeviceType = hostDevice.DeviceType;
            RankedPlayerId = hostDevice.RankedPlayerId;
            DifficultyFlag = hostDevice.DifficultyFlag;
            MaxRespawns = hostDevice.Role.MaximumRespawns;
            Level = hostDevice.Level;
            PlayerMode = hostDevice.Role.PlayerMode;
            RoleType = hostDevice.Role.RoleType;
            HasStressXBelt = hostDevice.HasStressXBelt;
            Ignore = hostDevice.Ignore;
            GunOutputMode = hostDevice.GunOutputMode;

            // Only short-range gun hosts take ammo from the role; an AmmoValue of 0 means
            // unlimited, and AmmoDisplay then shows "∞ / ∞".
            if (DeviceType == DeviceType.ShortRangeGun || DeviceType == DeviceType.TacticalShortRangeGun)
            {
                HasUnlimitedAmmo = hostDevice.Role.AmmoValue == 0;
                MaxAmmo = (short)hostDevice.Role.AmmoValue;
            }

            _autoRespawnDurationMilliseconds = hostDevice.GetAutoRespawnDurationMilliseconds();

            // A starting health of 0 means unlimited; storing 1 keeps IsDead false and
            // HealthDisplay at "1 / 1", while MarkHit and MarkHealed skip health changes.
            HasUnlimitedHealth = StartingHealth == 0;

            if (HasUnlimitedHealth)
            {
                StartingHealth = 1;
                CurrentHealth = 1;
            }

            // CreateSlaveDevices reads Parent.TeamNumber, which the private constructor has
            // already set.
            CreateSlaveDevices(hostDevice.SlaveDevices);

            PictureDateTime = hostDevice.PictureDateTime;

            // Created after RankedPlayerId, PictureDateTime and PlayerName are assigned, because
            // the helper is given all three.
            _playerImageHelper = new PlayerImageHelper(RankedPlayerId, PictureDateTime, PlayerName);

            Opacity = 1D;
        }

        /// <summary>
        /// Rebuilds an entry from another match device record, taking its respawn health as the
        /// starting health and its Id in place of the fresh one.
        /// </summary>
        public MatchHostDeviceViewModel(IMatchHostDevice matchHostDevice, MatchTeamViewModel team)
            : this(team, Container.GetObject<IPlayerImageService>(), Container.GetObject<IEventHub>())
        {
            ZigbeeAddress = matchHostDevice.ZigbeeAddress;
            PlayerName = matchHostDevice.PlayerName;
            RespawnTime = matchHostDevice.RespawnTime;
            StartingHealth = matchHostDevice.RespawnHealth;
            CurrentHealth = matchHostDevice.RespawnHealth;
            DeviceType = matchHostDevice.DeviceType;
            Id = matchHostDevice.Id;
            MaxRespawns = matchHostDevice.MaxRespawns;
            PlayerMode = matchHostDevice.PlayerMode;
            RoleType = matchHostDevice.RoleType;
            HasUnlimitedHealth = StartingHealth == 0;

            if (HasUnlimitedHealth)
            {
                StartingHealth = 1;
                CurrentHealth = 1;
            }

            // Negative shot counts count as zero, so slaves reporting 12 and -1 give 12 shots.
            TotalShotsFired = matchHostDevice.MatchSlaveDevices.Sum(x => Math.Max(0, (int)x.ShotCount));

            Opacity = 1D;
        }

        /// <summary>
        /// Setup shared by both public constructors, which run their own bodies only after this
        /// finishes.
        /// </summary>
        private MatchHostDeviceViewModel(MatchTeamViewModel team, IPlayerImageService playerImageService, IEventHub eventHub)
        {
            Id = Guid.NewGuid();
            Parent = team;
            PlayerImageService = playerImageService;
            PlayerLog = new LogViewModel();
            // PlayerLog must exist first because ResetStartingMatchValues calls RemoveAll on it;
            // the ScoreDouble reset there also calls Parent.Sort, since Parent is already set.
            ResetStartingMatchValues();

            // With fake heart rates on, the seed is a random value from 60 to 89, because
            // Random.Next excludes its upper bound.
            HeartRate = !HasStressXBelt && Parent.DisplayFakeHeartRate ? (short)new Random().Next(60, 90) : NoHeartRateMonitor;

            // Deleting is handled by the team, so the team's command object is reused rather than
            // wrapping a local method.
            DeleteCommand = team.DeleteDeviceCommand;
            ReviveCommand = new RelayCommand(p => Revive());
            KillCommand = new RelayCommand(p => Kill());
            HealCommand = new RelayCommand(p => Heal());
            HitCommand = new RelayCommand(p => Hit());
            ShockCommand = new RelayCommand(p => Shock());
            PingCommand = new RelayCommand(p => Ping());

            // Lets the face image refresh once this ranked player's picture finishes downloading.
            eventHub.Subscribe<PlayerPictureDownloadCompletedEventArgs>(OnPlayerPictureDownloadCompletedEventArgs);

            Opacity = 1D;
            }

        /// <summary>
        /// Percentage of shots that hit, rounded to two decimals; 7 hits from 20 shots gives 35. It
        /// reads 100 when no shots are recorded or hits exceed shots.
        /// </summary>
        public double Accuracy
        {
            get
            {
                return TotalShotsFired != 0 && Hits <= TotalShotsFired
                    ? Math.Round((Hits / (double)TotalShotsFired) * 100, 2)
                    : 100;
            }
        }

        /// <summary>
        /// Both gun branches show remaining ammo over MaxAmmo; other hosts show ammo over CO2
        /// magazine amount. Any zero shows as "--", and N0 groups digits by the current culture.
        /// </summary>
        public string AmmoDisplay
        {
            get
            {
                if (HasUnlimitedAmmo)
                {
                    return ValueOverValueFormat.FormatWith(InfinitySymbol, InfinitySymbol);
                }
                
                if (DeviceType == DeviceType.ShortRangeGun)
                {
                    return ValueOverValueFormat.FormatWith(TotalAmmo != 0 ? TotalAmmo.ToString("N0") : "--", MaxAmmo);
                }

                if (DeviceType == DeviceType.TacticalShortRangeGun)
                {
                    return ValueOverValueFormat.FormatWith(TotalAmmo != 0 ? TotalAmmo.ToString("N0") : "--", MaxAmmo);
                }

                return ValueOverValueFormat.FormatWith(TotalAmmo != 0 ? TotalAmmo.ToString("N0") : "--", CO2MagazineAmount != 0 ? CO2MagazineAmount.ToString("N0") : "--");
            }
        }

        public string BodyImageSource
        {
            get
            {
                // A missing service or a blank image falls back to a silhouette picked by device
                // type.
                var bodyImage = PlayerImageService?.GetBodyImage(PlayerName);

                if (string.IsNullOrWhiteSpace(bodyImage))
                {
                    bodyImage = DeviceType == DeviceType.ShortRangeGun || DeviceType == DeviceType.TacticalShortRangeGun 
                        ? "/TalroDor;component/Resources/Images/fullBodySilhouettePG.png"
                        : "/TalroDor;component/Resources/Images/fullBodySilhouette.png";
                }

                return bodyImage;
            }
        }

        public short CO2MagazineAmount
        {
            get { return GetValue(c => c.CO2MagazineAmount); }
            protected set { SetValue(c => c.CO2MagazineAmount, value, c => c.AmmoDisplay); }
        }

        public short CurrentHealth
        {
            get { return GetValue(c => c.CurrentHealth); }
            // HeartRate and HealthDisplay are notified too, because HeartRate reads IsDead and
            // reports 0 while the player is dead.
            set { SetValue(c => c.CurrentHealth, value, c => c.IsDead, c => c.HeartRate, c => c.HealthDisplay); }
        }

        public string FaceImageSource => _playerImageHelper?.TryGetFaceImageSource();

        public HostDevicePlayerMode GunMode
        {
            get { return GetValue(c => c.GunMode); }
            set { SetValue(c => c.GunMode, value); }
        }

        /// <summary>
        /// True when fake heart rates are on even if no monitor is present, so fake values get
        /// displayed.
        /// </summary>
        public bool HasHeartRate => HeartRate != NoHeartRateMonitor || Parent.DisplayFakeHeartRate;

        public bool HasHeartRateAndWeapon => HasHeartRate && HasWeapon;

        public bool HasNoHeartRateAndWeapon => !HasHeartRate && HasWeapon;

        public bool HasStressXBelt
        {
            get { return GetValue(c => c.HasStressXBelt); }
            private set { SetValue(c => c.HasStressXBelt, value); }
        }

        public bool HasUnlimitedAmmo
        {
            get { return GetValue(c => c.HasUnlimitedAmmo); }
            protected set { SetValue(c => c.HasUnlimitedAmmo, value); }
        }

        public bool HasUnlimitedHealth
        {
            get { return GetValue(c => c.HasUnlimitedHealth); }
            protected set { SetValue(c => c.HasUnlimitedHealth, value); }
        }

        public virtual bool HasWeapon
        {
            get
            {
                // A host counts as armed if it is itself a short-range gun or any slave can shoot;
                // CanShoot is passed true whenever GunMode is not Normal.
                return DeviceType == DeviceType.ShortRangeGun || 
                    DeviceType == DeviceType.TacticalShortRangeGun || 
                    (MatchSlaveDevices != null && MatchSlaveDevices.Any(d => d.DeviceType.CanShoot(GunMode != HostDevicePlayerMode.Normal)));
            }
        }

        public bool HeadbandError
        {
            get { return GetValue(c => c.HeadbandError); }
            set { SetValue(c => c.HeadbandError, value); }
        }
        public ICommand HealCommand
        {
            get { return GetValue(c => c.HealCommand); }
            private set { SetValue(c => c.HealCommand, value); }
        }

        public string HealthDisplay
        {
            get
            {
                // If the we have unlimited health set the starting and current health to one, even if we already set this earlier
                //  we may have put in an unlimited value of zero after creating the player with the default starting and current values.
                var currentHealth = CurrentHealth;
                var startingHealth = StartingHealth;

                if (HasUnlimitedHealth)
                {
                    currentHealth = 1;
                    startingHealth = 1;
                }

                string amountLeft = ValueOverValueFormat.FormatWith(currentHealth, startingHealth);

                return amountLeft;
            }
        }

        /// <summary>
        /// Reads normalise the stored value: any negative becomes -1 (no monitor), a dead player
        /// reads 0, otherwise the stored reading is returned.
        /// </summary>
        public short HeartRate
        {
            get
            {
                var heartRate = GetValue(c => c.HeartRate);

                return heartRate < 0
                    ? (short)-1
                    : IsDead
                        ? (short)0
                        : heartRate;
            }
            set { SetValue(c => c.HeartRate, value, c => c.HasHeartRate, c => c.HeartRateDisplay); }
        }

        public string HeartRateDisplay => HeartRate >= 0 ? HeartRate.ToString(CultureInfo.InvariantCulture) : "??";

        /// <summary>
        /// Unranked players get 115 and ranked players 80.
        /// </summary>
        public int HeartRatePoints => !IsRanked ? 115 : 80;

        public ICommand HitCommand
        {
            get { return GetValue(c => c.HitCommand); }
            private set { SetValue(c => c.HitCommand, value); }
        }

        public short Hits
        {
            get { return GetValue(c => c.Hits); }
            // Accuracy and SniperRatingDisplay depend on Hits, so they are notified on every
            // change.
            private set { SetValue(c => c.Hits, value, c => c.Accuracy, c => c.SniperRatingDisplay); }
        }

        public bool IsDead => CurrentHealth <= 0;

        public DateTime? PictureDateTime
        {
            get { return GetValue(c => c.PictureDateTime); }
            set { SetValue(c => c.PictureDateTime, value); }
        }

        public bool IsMostValuablePlayer
        {
            get { return GetValue(c => c.IsMostValuablePlayer); }
            set { SetValue(c => c.IsMostValuablePlayer, value); }
        }

        /// <summary>
        /// A negative MaxRespawns means unlimited and never ends in permanent death; otherwise the
        /// player is out once dead with TimesKilled above MaxRespawns, e.g. the third death when
        /// MaxRespawns is 2.
        /// </summary>
        public bool IsPermanantlyDead => MaxRespawns >= 0 && IsDead && !(TimesKilled < (MaxRespawns + 1));

        public bool IsRanked => RankedPlayerId.HasValue;

        public ICommand KillCommand
        {
            get { return GetValue(c => c.KillCommand); }
            private set { SetValue(c => c.KillCommand, value); }
        }

        /// <summary>
        /// With no deaths the kill count itself is returned, avoiding division by zero; 6 kills and
        /// 4 deaths give 1.5.
        /// </summary>
        public double KillDeathRatio
        {
            get
            {
                if (TimesKilled == 0)
                {
                    return Kills;
                }

                return Kills / (double)TimesKilled;
            }
        }

        public short Kills
        {
            get { return GetValue(c => c.Kills); }
            private set { SetValue(c => c.Kills, value, c => c.KillDeathRatio, c => c.KillsOverDeathsDisplay, c=>c.SniperRatingDisplay); }
        }

        public int KillStreak
        {
            get { return GetValue(c => c.KillStreak); }
            set { SetValue(c => c.KillStreak, value); }
        }

        public int Level
        {
            get { return GetValue(c => c.Level); }
            set { SetValue(c => c.Level, value); }
        }

        public MatchDeviceStatus MatchDeviceStatus
        {
            get { return GetValue(c => c.MatchDeviceStatus); }
            set { SetValue(c => c.MatchDeviceStatus, value); }
        }

        public ObservableCollection<MatchSlaveDeviceViewModel> MatchSlaveDevices
        {
            get { return GetValue(c => c.MatchSlaveDevices); }
            // HasWeapon depends on the slaves, so replacing the collection notifies it.
            protected set { SetValue(c => c.MatchSlaveDevices, value, c => c.HasWeapon); }
        }

        public short MaxAmmo
        {
            get { return GetValue(c => c.MaxAmmo); }
            protected set { SetValue(c => c.MaxAmmo, value, c => c.AmmoDisplay); }
        }

        /// <summary>
        /// Shows "??" when no monitor is present (HeartRate -1) or no maximum has been recorded.
        /// </summary>
        public string MaxHeartRateDisplay => HeartRate >= 0 && MaximumHeartRate != null
                    ? MaximumHeartRate.Value.ToString(CultureInfo.InvariantCulture)
                    : "??";

        public string MinHeartRateDisplay => HeartRate >= 0 && MinimumHeartRate != null
                    ? MinimumHeartRate.Value.ToString(CultureInfo.InvariantCulture)
                    : "??";

        public MatchTeamViewModel Parent
        {
            get { return GetValue(c => c.Parent); }
            private set { SetValue(c => c.Parent, value); }
        }

        public LogViewModel PlayerLog
        {
            get { return GetValue(c => c.PlayerLog); }
            set { SetValue(c => c.PlayerLog, value); }
        }

        public int Position
        {
            get { return GetValue(c => c.Position); }
            set { SetValue(c => c.Position, value); }
        }

        protected IPlayerImageService PlayerImageService { get; set; }

        public short ReloadSecondsFromStart
        {
            get { return GetValue(c => c.ReloadSecondsFromStart); }
            set { SetValue(c => c.ReloadSecondsFromStart, value); }
        }

        public ICommand ReviveCommand
        {
            get { return GetValue(c => c.ReviveCommand); }
            private set { SetValue(c => c.ReviveCommand, value); }
        }

        public string RfidAddress
        {
            get { return GetValue(c => c.RfidAddress); }
            set { SetValue(c => c.RfidAddress, value); }
        }

        /// <summary>
        /// Private so every score change goes through this setter, which keeps fractions from
        /// ExperienceModifier and makes the parent team re-sort its players.
        /// </summary>
        private double ScoreDouble
        {
            get { return GetValue(c => c.ScoreDouble); }
            set
            {
                SetValue(c => c.ScoreDouble, value, c => c.Score);

                if (Parent!= null)
                {
                    Parent.Sort();
                }
            }
        }

        /// <summary>
        /// The cast truncates, so a ScoreDouble of 12.9 shows as 12.
        /// </summary>
        public int Score => (int)ScoreDouble;
        
        public ICommand ShockCommand
        {
            get { return GetValue(c => c.ShockCommand); }
            private set { SetValue(c => c.ShockCommand, value); }
        }

        public bool ShowCommands
        {
            get { return GetValue(c => c.ShowCommands); }
            set { SetValue(c => c.ShowCommands, value); }
        }

        public short TimesHealed
        {
            get { return GetValue(c => c.TimesHealed); }
            set { SetValue(c => c.TimesHealed, value); }
        }

        public short TimesHit
        {
            get { return GetValue(c => c.TimesHit); }
            private set { SetValue(c => c.TimesHit, value); }
        }

        public short TimesKilled
        {
            get { return GetValue(c => c.TimesKilled); }
            // KillDeathRatio, IsPermanantlyDead and KillsOverDeathsDisplay all read TimesKilled,
            // so they are notified with it.
            set { SetValue(c => c.TimesKilled, value, c => c.KillDeathRatio, c => c.IsPermanantlyDead, c => c.KillsOverDeathsDisplay); }
        }

        public short TimesRevived
        {
            get { return GetValue(c => c.TimesRevived); }
            set { SetValue(c => c.TimesRevived, value); }
        }

        public short TotalAmmo
        {
            get { return GetValue(c => c.TotalAmmo); }
            protected set { SetValue(c => c.TotalAmmo, value, c => c.AmmoDisplay); }
        }

        public int TotalShotsFired
        {
            get { return GetValue(c => c.TotalShotsFired); }
            set { SetValue(c => c.TotalShotsFired, value, c => c.Accuracy, c => c.SniperRatingDisplay); }
        }

        public VestIntensityViewModel VestIntensity
        {
            get { return GetValue(c => c.VestIntensity); }
            private set { SetValue(c => c.VestIntensity, value); }
        }

        public ICommand DeleteCommand
        {
            get { return GetValue(c => c.DeleteCommand); }
            set { SetValue(c => c.DeleteCommand, value); }
        }

        /// <summary>
        /// Hidden when the device type carries InvisibleAttribute or the device is set to Ignore;
        /// the attributed types are looked up again on each read.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                var invisibleDeviceTypes = EnumHelper.GetEnumsWithAttribute<DeviceType>(typeof(InvisibleAttribute));
                return !invisibleDeviceTypes.Contains(DeviceType) && !Ignore;
            }
        }

        /// <summary>
        /// Set by Kill and cleared by Revive; Respawn leaves it as it is.
        /// </summary>
        public bool IsServerKill { get; private set; }

        public bool CapturedTheFlag
        {
            get { return GetValue(c => c.CapturedTheFlag); }
            set { SetValue(c => c.CapturedTheFlag, value); }
        }

        public string DeviceTypeName => DeviceType.ToName();

        public ICommand PingCommand
        {
            get { return GetValue(c => c.PingCommand); }
            private set { SetValue(c => c.PingCommand, value); }
        }

        /// <summary>
        /// Uses the first slave able to shoot 10-bit and returns its DeviceId, or 0 if none can;
        /// MatchSlaveDevices must be set before this is read.
        /// </summary>
        public short Assigned10BitId
        {
            get
            {
                var canShoot10Bit = MatchSlaveDevices.FirstOrDefault(x => x.CanShoot10Bit);
                return canShoot10Bit != null ? (short)canShoot10Bit.DeviceId : (short)0;
            }
        }

        public string HostDeviceName
        {
            get { return GetValue(c => c.HostDeviceName); }
            private set { SetValue(c => c.HostDeviceName, value); }
        }

        public HostDeviceLoadingStatus? Status
        {
            get { return GetValue(c => c.Status); }
            set { SetValue(c => c.Status, value); }
        }

        public GunOutputMode GunOutputMode
        {
            get { return GetValue(c => c.GunOutputMode); }
            set { SetValue(c => c.GunOutputMode, value); }
        }

        public bool Ignore { get; private set; }

        public short? AverageHeartRate
        {
            get { return GetValue(c => c.AverageHeartRate); }
            private set { SetValue(c => c.AverageHeartRate, value); }
        }

        public DifficultyFlag DifficultyFlag
        {
            get { return GetValue(c => c.DifficultyFlag); }
            set { SetValue(c => c.DifficultyFlag, value); }
        }
        public DeviceType DeviceType
        {
            get { return GetValue(c => c.DeviceType); }
            private set { SetValue(c => c.DeviceType, value); }
        }

        public Guid Id
        {
            get { return GetValue(c => c.Id); }
            private set { SetValue(c => c.Id, value); }
        }

        /// <summary>
        /// Exposes the slave view models through the interface as ISlaveDevice.
        /// </summary>
        IEnumerable<ISlaveDevice> IMatchHostDevice.MatchSlaveDevices => MatchSlaveDevices;

        public short? MaximumHeartRate
        {
            get { return GetValue(c => c.MaximumHeartRate); }
            private set { SetValue(c => c.MaximumHeartRate, value); }
        }

        public int MaxRespawns
        {
            get { return GetValue(c => c.MaxRespawns); }
            set { SetValue(c => c.MaxRespawns, value); }
        }

        public short? MinimumHeartRate
        {
            get { return GetValue(c => c.MinimumHeartRate); }
            private set { SetValue(c => c.MinimumHeartRate, value); }
        }

        public HostDevicePlayerMode PlayerMode
        {
            get { return GetValue(c => c.PlayerMode); }
            set { SetValue(c => c.PlayerMode, value); }
        }

        public string PlayerName
        {
            get { return GetValue(c => c.PlayerName); }
            private set { SetValue(c => c.PlayerName, value, c => c.FaceImageSource, c => c.BodyImageSource); }
        }

        public int? RankedPlayerId
        {
            get { return GetValue(c => c.RankedPlayerId); }
            set { SetValue(c => c.RankedPlayerId, value); }
        }

        public short RespawnTime
        {
            get { return GetValue(c => c.RespawnTime); }
            private set { SetValue(c => c.RespawnTime, value); }
        }

        public RoleType RoleType
        {
            get { return GetValue(c => c.RoleType); }
            set { SetValue(c => c.RoleType, value); }
        }

        public short StartingHealth
        {
            get
            {
                return GetValue(c => c.StartingHealth);
            }
            protected set
            {
                SetValue(c => c.StartingHealth, value, c => c.HealthDisplay);
            }
        }

        public string ZigbeeAddress
        {
            get { return GetValue(c => c.ZigbeeAddress); }
            private set { SetValue(c => c.ZigbeeAddress, value); }
        }

        public int LargestKillStreak
        {
            get { return GetValue(c => c.LargestKillStreak); }
            private set { SetValue(c => c.LargestKillStreak, value); }
        }

        public string KillsOverDeathsDisplay
        {
            get { var killedDead = ValueOverValueFormat.FormatWith(Kills, TimesKilled); return killedDead; }
        }

        public double SniperRating
        {
            // Accuracy percent times kills, so 35% accuracy with 4 kills gives 140, shown by
            // SniperRatingDisplay as "140".
            get { double sniperRating = Accuracy*Kills; return sniperRating; }
        }

        public string SniperRatingDisplay
        {
            get { var sniperRating = SniperRating.ToString("F0"); return sniperRating; }
        }

        public double Opacity
        {
            get { return GetValue(x => x.Opacity); } set { SetValue(x => x.Opacity, value); }
        }

        // ------------------------------------------------------------------------- Methods/Functions

        public int CompareTo(object obj)
        {
            // Objects that are not match devices compare as equal.
            var other = obj as MatchHostDeviceViewModel;

            return other == null ? 0 : CompareTo(other);
        }

        /// <summary>
        /// On the leaderboard the order is higher Score, then more Kills, then more TimesKilled,
        /// then lower Accuracy, and full ties return 0. Every other view sorts by PlayerName with
        /// the culture-sensitive string comparison. Parent must be set.
        /// </summary>
        public virtual int CompareTo(MatchHostDeviceViewModel other)
        {
            if (Parent.CurrentView == Views.Leaderboard)
            {
                if (Score > other.Score)
                {
                    return -1;
                }

                if (Score < other.Score)
                {
                    return 1;
                }

                if (Kills > other.Kills)
                {
                    return -1;
                }

                if (Kills < other.Kills)
                {
                    return 1;
                }

                if (TimesKilled > other.TimesKilled)
                {
                    return -1;
                }

                if (TimesKilled < other.TimesKilled)
                {
                    return 1;
                }

                if (Accuracy < other.Accuracy)
                {
                    return -1;
                }

                if (Accuracy > other.Accuracy)
                {
                    return 1;
                }
            }
            else
            {
                return PlayerName.CompareTo(other.PlayerName);
            }

            return 0;
        }

        public short GetAmmoValue()
        {
            return MaxAmmo;
        }

        public int GetAutoRespawnDurationMilliseconds()
        {
            return _autoRespawnDurationMilliseconds;
        }

        public uint GetAutoShootMilliseconds() => PlayerMode.ToAutoShootMilliseconds();

        public short GetHealth() => CurrentHealth;

        /// <summary>
        /// Negative or int.MaxValue means unlimited and returns uint.MaxValue. A positive limit
        /// returns the respawns left, never below 0, so MaxRespawns 3 with 1 death gives 2. Zero
        /// returns 0.
        /// </summary>
        public uint GetMaxRespawnCount()
        {
            if (MaxRespawns < 0 || MaxRespawns == int.MaxValue)
            {
                return uint.MaxValue;
            }

            if (MaxRespawns > 0)
            {
                return (uint)Math.Max(0, MaxRespawns - TimesKilled);
            }

            return 0;
        }

        public byte GetTeamNumber() => Parent.TeamNumber;

        public bool IsMedic() => PlayerMode.IsHostDevicePlayerModeMedic();

        public bool IsRolePlayerModeNotNormal() => PlayerMode != HostDevicePlayerMode.Normal;

        /// <summary>
        /// This program's game information has no magazines, respawn ammo, membership or start
        /// dead; unlimited respawns (uint.MaxValue) go out as 255.
        /// </summary>
        byte ILoadableDevice.GetMaxRespawnCount() => (byte)Math.Min(GetMaxRespawnCount(), byte.MaxValue);

        bool ILoadableDevice.IsMedic => IsMedic();

        /// <summary>
        /// The device's respawn health is StartingHealth, which both constructors set to 1 when
        /// health is unlimited.
        /// </summary>
        short ILoadableDevice.GetRespawnHealth() => StartingHealth;

        short IMatchHostDevice.RespawnHealth => StartingHealth;

        bool IMatchHostDevice.IsMember => false;

        TeamColor ILoadableDevice.GetTeamColor() => Parent.Color;

        byte ILoadableDevice.GetMagazineAmmoValue() => 0;

        IHostDeviceAmmo ILoadableDevice.GetHostDeviceAmmoSettings(byte dbMagazineCapacity) => null;

        bool ILoadableDevice.EnableSmgEasyReload => false;

        bool ILoadableDevice.CanStartDead => false;

        bool ILoadableDevice.IsSmartDevice => false;

        /// <summary>
        /// Uses the same shooting filter as HasWeapon but returns the matching slaves;
        /// MatchSlaveDevices must be set.
        /// </summary>
        public IEnumerable<ISlaveDevice> SlaveDeviceShooters => MatchSlaveDevices.Where(d => d.DeviceType.CanShoot(GunMode != HostDevicePlayerMode.Normal));

        public short GunId { get; set; }

        public short Index { get; set; }

        public bool IsReloadingMission { get; set; }

        public int DeviceRequestAttempts { get; set; }

        /// <summary>
        /// Updates the current, minimum, maximum and average heart rate from one reading. A reading
        /// of zero or below changes nothing unless fake rates replace it.
        /// </summary>
        public void AdjustHeartRates(short heartRate)
        {
            if (!HasStressXBelt && Parent.DisplayFakeHeartRate)
            {
                // The fake rate replaces the reading, so UpdateStatus can pass 0 and still get a
                // value.
                heartRate = SetFakeHeartRate();
            }

            if (heartRate <= 0)
            {
                return;
            }

            HeartRate = heartRate;

            // After ResetStartingMatchValues the minimum is 0, which acts as "not yet set", so the
            // first positive reading becomes the minimum.
            if (HeartRate < MinimumHeartRate || MinimumHeartRate == 0)
            {
                if (HeartRate != 0)
                {
                    MinimumHeartRate = HeartRate;
                }
            }

            // The maximum also starts at 0, so the first positive reading raises it.
            if (HeartRate > MaximumHeartRate)
            {
                MaximumHeartRate = HeartRate;
            }

            if (heartRate > 0)
            {
                _heartRates.Add(heartRate);

                var total = _heartRates.Aggregate(0L, (current, beat) => current + beat);

                // Sums in a long, then divides with integer division: readings 70, 80 and 91 give
                // 241 / 3 = 80.
                AverageHeartRate = (short)(total / _heartRates.Count);
            }
        }

        /// <summary>
        /// Adds the participation points every player gets.
        /// </summary>
        public void ApplyBaseScore()
        {
            ScoreDouble += ParticipationScore;
        }

        /// <summary>
        /// Adds participation and win points, then multiplies the truncated Score by 1.5 with
        /// banker's rounding: 100 becomes 225, then 337.5, which rounds to 338.
        /// </summary>
        public void ApplyWinningTeamMultiplier()
        {
            ApplyBaseScore();

            ScoreDouble += WinScore;

            ScoreDouble = (int) Math.Round(Score*WinMultiplier, 0);
        }

        /// <summary>
        /// The difficulty bonus is added to the caller's multiplier before scaling, and the result
        /// keeps one decimal; a score of 200 with multiplier 1.0 and a bonus of 0.2 becomes 240.0.
        /// </summary>
        public void ExperienceModifier(decimal experienceMultipler)
        {
            experienceMultipler += DifficultyFlag.ToBonus();

            ScoreDouble = Math.Round(ScoreDouble * (double)experienceMultipler, 1);
        }

        /// <summary>
        /// Maps a hit zone to its localized label, with some front and back zones sharing a label;
        /// unlisted zones give an empty string.
        /// </summary>
        public string GetHitLocation(DeviceHitLocation zone)
        {
            switch (zone)
            {
                case DeviceHitLocation.GunBarrel:
                    return DisplayResources.GunSensor;
                case DeviceHitLocation.Head:
                    return DisplayResources.Head;
                case DeviceHitLocation.Chest:
                    return DisplayResources.Chest;
                case DeviceHitLocation.LegLeftFront:
                    return DisplayResources.LFLSuperVestMessage;
                case DeviceHitLocation.LegLeftMiddle:
                case DeviceHitLocation.ArmLeftShoulder:
                    return DisplayResources.LFMSuperVestMessage;
                case DeviceHitLocation.LegRightMiddle:
                case DeviceHitLocation.ArmRightShoulder:
                    return DisplayResources.RFMSuperVestMessage;
                case DeviceHitLocation.LegRightFront:
                    return DisplayResources.RFLSuperVestMessage;
                case DeviceHitLocation.BackLeftHigh:
                case DeviceHitLocation.BackLeftLow:
                    return DisplayResources.LRHSuperVestMessage;
                case DeviceHitLocation.BackRightHigh:
                case DeviceHitLocation.BackRightLow:
                    return DisplayResources.RRLSuperVestMessage;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only sends a one-point heal command to the device; CurrentHealth is not changed here.
        /// </summary>
        public void Heal()
        {
            var healCommand = new ServerHeal(ZigbeeAddress, 1);
            healCommand.Send();
        }

        public void Hit()
        {
            // Sends the standard M4 damage amount from DamageUtility; local health is not changed
            // here.
            var m4StandardDamageCommand = new ServerDamage(ZigbeeAddress, DamageUtility.M4StandardDamage);
            m4StandardDamageCommand.Send();
        }

        /// <summary>
        /// The kill is sent through the given sender or the default one; local health and
        /// TimesKilled are left to the Mark* methods.
        /// </summary>
        public void Kill(ZigbeeCommandSender zigbeeCommandSender = null)
        {
            var killCommand = new ServerKill(ZigbeeAddress);
            
            SendZigbeeCommandWithSender(killCommand, zigbeeCommandSender);

            IsServerKill = true;
            CapturedTheFlag = false;
        }

        /// <summary>
        /// Counts a hit on game equipment: a Dominator scores by game mode through
        /// GetDominatorBonusScore, a SpeedTrap adds 1, and any other type throws.
        /// </summary>
        public void MarkEquipmentHit(DeviceType equipmentDeviceType, GameModeType gameModeType)
        {
            Hits++;

            switch (equipmentDeviceType)
            {
                case DeviceType.Dominator:
                    ScoreDouble += GetDominatorBonusScore(gameModeType);
                    break;
                case DeviceType.SpeedTrap:
                    ScoreDouble += BellHitScore;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(equipmentDeviceType));
            }
        }

        public void MarkHealed()
        {
            MarkHealed(1);
        }

        /// <summary>
        /// Heals up to StartingHealth unless allowMoreHealthThanStarting is set; with starting
        /// health 10, current 9 and a heal of 3, health ends at 10. TimesHealed counts capped heals
        /// too.
        /// </summary>
        public void MarkHealed(short amountHealed, bool allowMoreHealthThanStarting = false)
        {
            // If the health for this player is unlimited we don't want to do anyting
            if (HasUnlimitedHealth)
            {
                return;
            }

            if (CurrentHealth + amountHealed > StartingHealth && !allowMoreHealthThanStarting)
            {
                CurrentHealth = StartingHealth;
            }
            else
            {
                CurrentHealth += amountHealed;
            }

            TimesHealed++;
        }

        /// <summary>
        /// Health never goes below 0: 5 health taking 8 damage ends at 0. TimesHit counts even when
        /// health is unlimited, and a holder dying loses the flag.
        /// </summary>
        public void MarkHit(short damage)
        {
            // If the health for this player is unlimited we don't want to do anything
            if (!HasUnlimitedHealth)
            {
                CurrentHealth = Math.Max((short)0, (short)(CurrentHealth - damage));
            }

            TimesHit++;

            if (IsDead)
            {
                CapturedTheFlag = false;
            }
        }

        /// <summary>
        /// The location is recorded for vest intensity before the heal check, so heals count as
        /// hits but score nothing; a head hit scores 3 and any other hit 1.
        /// </summary>
        public void MarkHitSomeone(DeviceHitLocation location, bool isHeal = false)
        {
            Hits++;

            VestIntensity.AddHitLocation(location);

            if (isHeal)
            {
                return;
            }

            ScoreDouble += location == DeviceHitLocation.Head ? HeadbandHitScore : NormalHitScore;
        }

        /// <summary>
        /// Sets health to 0, counts both a hit and a death, and breaks the kill streak.
        /// </summary>
        public void MarkKilled()
        {
            CurrentHealth = 0;
            TimesHit++;
            TimesKilled++;
            KillStreak = 0;
            CapturedTheFlag = false;
        }

        /// <summary>
        /// Scores the hit first, then the kill and any streak bonus.
        /// </summary>
        public void MarkKilledSomeone(DeviceHitLocation location)
        {
            MarkHitSomeone(location);
            Kills++;
            ScoreDouble += KillScore;

            // Increments before comparing, so a third straight kill adds 3 and a fourth adds 6;
            // LargestKillStreak is only updated for streaks above 2.
            if (++KillStreak > KillStreakMinimumValue)
            {
                ScoreDouble += Math.Min(KillStreak - KillStreakMinimumValue, KillStreakMaximumValue) * KillStreakBonusScore;

                if (KillStreak > LargestKillStreak)
                {
                    LargestKillStreak = KillStreak;
                }
            }
        }

        /// <summary>
        /// Respawns at the stored starting health.
        /// </summary>
        public void MarkRespawned()
        {
            MarkRespawned(StartingHealth);
        }

        public void MarkRespawned(short startingHealth)
        {
            // Saves the health held before respawning so UndoRespawned can restore it.
            _previousRespawnHealths.Add(CurrentHealth);
            CurrentHealth = startingHealth;
            TimesRevived++;
        }

        public void Ping()
        {
            var beepCommand = new ServerBeep(ZigbeeAddress);
            beepCommand.Send();
        }

        /// <summary>
        /// Resets health locally, then runs the reload strategy on a thread-pool thread and returns
        /// before it finishes; the executor is disposed right after Execute.
        /// </summary>
        public void ReloadMatchAndStart(IBaseExecutorContext executionContext)
        {
            CurrentHealth = StartingHealth;

            ThreadPool.QueueUserWorkItem(w =>
            {
                // ReSharper disable once AccessToDisposedClosure
                using (var executor = StrategyBuilder.BuildForReload(executionContext, this))
                {
                    executor.Execute(); 
                }
            });
        }

        /// <summary>
        /// Zeroes the per-match counters, score and streak, clears the log and gives VestIntensity
        /// a fresh object. TimesHealed, TimesRevived, LargestKillStreak, TotalAmmo and
        /// TotalShotsFired are left as they are.
        /// </summary>
        public void ResetStartingMatchValues()
        {
            TimesHit = 0;
            TimesKilled = 0;
            Kills = 0;
            Hits = 0;
            CurrentHealth = StartingHealth;
            MinimumHeartRate = 0;
            MaximumHeartRate = 0;
            MaxAmmo = 0;
            KillStreak = 0;
            ScoreDouble = 0;
            PlayerLog.RemoveAll();
            IsMostValuablePlayer = false;
            VestIntensity = new VestIntensityViewModel();
        }

        /// <summary>
        /// Sends the same respawn command as Respawn, but through the command's own Send, and also
        /// clears IsServerKill.
        /// </summary>
        public void Revive()
        {
            var respawnCommand = new ServerRespawn(ZigbeeAddress);
            respawnCommand.Send();
            IsServerKill = false;
        }

        public void Shock()
        {
            // Always shocks at the maximum StressX level.
            var shockCommand = new ServerShock(ZigbeeAddress, StressXLevel.Max);
            shockCommand.Send();
        }

        public void UndoHealed()
        {
            UndoHealed(1);
        }

        /// <summary>
        /// Subtracts the amount from health directly, with no lower bound and no cap check.
        /// </summary>
        public void UndoHealed(short amountHealed)
        {
            CurrentHealth -= amountHealed;
        }

        /// <summary>
        /// A health of 0 means the undone hit was the killing one, so the death is taken back
        /// first; 0 health after a 3-damage kill becomes TimesKilled − 1 and health 3.
        /// </summary>
        public void UndoHit(short damage)
        {
            if (CurrentHealth == 0)
            {
                TimesKilled--;
            }

            CurrentHealth += damage;
            TimesHit--;
        }

        /// <summary>
        /// The points taken back depend on VestIntensity.LastHitLocation as read after the last
        /// location is removed.
        /// </summary>
        public void UndoHitSomeone()
        {
            Hits--;
            VestIntensity.RemoveLastHitLocation();
            ScoreDouble -= VestIntensity.LastHitLocation == DeviceHitLocation.Head ? HeadbandHitScore : NormalHitScore;
        }

        /// <summary>
        /// Health is 0 after a kill, so UndoHit also takes back the death and restores the health
        /// held before it.
        /// </summary>
        public void UndoKilled(short healthBeforeDeath)
        {
            UndoHit(healthBeforeDeath);
        }

        /// <summary>
        /// Takes back the hit's points and the kill points.
        /// </summary>
        public void UndoKilledSomeone()
        {
            UndoHitSomeone();
            Kills--;
            ScoreDouble -= KillScore;
        }

        public void UndoMarkEquipmentHit(DeviceType equipmentDeviceType, GameModeType gameModeType)
        {
            Hits--;

            switch (equipmentDeviceType)
            {
                case DeviceType.Dominator:
                    ScoreDouble -= GetDominatorBonusScore(gameModeType);
                    break;
                case DeviceType.SpeedTrap:
                    ScoreDouble -= BellHitScore;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(equipmentDeviceType));
            }
        }

        /// <summary>
        /// Points for taking a Dominator: Domination and KingOfTheHill give 35, TickTock 25,
        /// CaptureTheFlag 50 and JailBreak 500; any other mode throws.
        /// </summary>
        private static int GetDominatorBonusScore(GameModeType gameModeType)
        {
            switch (gameModeType)
            {
                case GameModeType.Domination:
                case GameModeType.KingOfTheHill:
                    return DominationBoxTakeOverScore;
                case GameModeType.TickTock:
                    return WhackAMoleTakeOverScore;
                case GameModeType.CaptureTheFlag:
                    return ReconRunTakeOverScore;
                case GameModeType.JailBreak:
                    return JailBreakTakeOverScore;
                default:
                    throw new ArgumentOutOfRangeException(nameof(gameModeType));
            }
        }

        /// <summary>
        /// Restores the health saved at the latest respawn and pops it; with nothing saved, health
        /// returns to StartingHealth.
        /// </summary>
        public void UndoRespawned()
        {
            if (_previousRespawnHealths.Any())
            {
                CurrentHealth = _previousRespawnHealths.Last();
                _previousRespawnHealths.RemoveAt(_previousRespawnHealths.Count - 1);
            }
            else
            {
                CurrentHealth = StartingHealth;
            }
        }

        /// <summary>
        /// Drops the newest report and re-applies the one before it. UpdateStatus stores the
        /// re-applied report again, so a stack of [A, B, C] becomes [A, B, B].
        /// </summary>
        public void UndoUpdateStatus()
        {
            if (!_statusReports.Any())
            {
                return;
            }

            _statusReports.RemoveAt(_statusReports.Count - 1);

            if (!_statusReports.Any())
            {
                return;
            }

            if (_statusReports.Last() is MatchEventReportStatusPG)
            {
                UpdateStatus((MatchEventReportStatusPG)_statusReports.Last());
            }
            else if (_statusReports.Last() is MatchEventReportStatusIrTactical)
            {
                UpdateStatus((MatchEventReportStatusIrTactical)_statusReports.Last());
            }
        }

        public void UpdatePlayerLog(LogItemViewModel logViewModel)
        {
            PlayerLog.AddLog(logViewModel);
        }

        /// <summary>
        /// The report is stored even when CurrentAmmo is negative; in that case ammo, shots and the
        /// fake heart rate are left unchanged.
        /// </summary>
        public void UpdateStatus(MatchEventReportStatusPG statusReport)
        {
            if (statusReport == null)
            {
                return;
            }

            _statusReports.Add(statusReport);

            if (statusReport.CurrentAmmo >= 0 )
            {
                TotalAmmo = statusReport.CurrentAmmo;
                TotalShotsFired = statusReport.TotalShotCount;
                if(Parent.DisplayFakeHeartRate)AdjustHeartRates(0);
            }

        }

        /// <summary>
        /// Each slave first updates itself from the report, then the host sums ammo, max ammo, CO2
        /// and positive shot counts across the slaves.
        /// </summary>
        public void UpdateStatus(MatchEventReportStatusIrTactical statusReport)
        {
            if (statusReport == null)
            {
                return;
            }

            _statusReports.Add(statusReport);

            var shotCount = 0;
            short maxAmmo = 0;
            short co2MagAmount = 0;
            short ammoTotal = 0;
            var reportAmmoLeft = true;

            foreach (MatchSlaveDeviceViewModel slaveDevice in MatchSlaveDevices)
            {
                slaveDevice.UpdateDeviceStatus(statusReport);

                // The totals are applied only if every slave reports AmmoLeft of 0 or more; with
                // no slaves this stays true and zeros are applied.
                reportAmmoLeft &= slaveDevice.AmmoLeft >= 0;

                ammoTotal += slaveDevice.AmmoLeft;
                maxAmmo += slaveDevice.MaxAmmo;
                co2MagAmount += slaveDevice.CO2MagazineAmount;
                if (slaveDevice.ShotCount > 0)
                {
                    shotCount += slaveDevice.ShotCount;
                }
            }

            if (reportAmmoLeft)
            {
                TotalAmmo = ammoTotal;
                MaxAmmo = maxAmmo;
                TotalShotsFired = shotCount;
                CO2MagazineAmount = co2MagAmount;
            }

            // The report's heart rate is applied whether or not the ammo totals were.
            AdjustHeartRates(statusReport.HeartRate);
        }
        #region Helpers

        /// <summary>
        /// Gives each slave this host and the parent's team number; the ObservableCollection
        /// constructor enumerates the query once.
        /// </summary>
        private void CreateSlaveDevices(IEnumerable<SlaveDeviceViewModel> slaveDevices)
        {
            var deviceViewModels = slaveDevices.Select(x => new MatchSlaveDeviceViewModel(this, x, Parent.TeamNumber));

            MatchSlaveDevices = new ObservableCollection<MatchSlaveDeviceViewModel>(deviceViewModels);
        }

        /// <summary>
        /// Moves the last rate into range, pulling values above 120 down to 115 and values below 65
        /// up to 70, then adds jitter from −5 to +4. A -1 (no monitor) reading gives a value from
        /// 65 to 74.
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

        internal void UpdateCurrentAndStartingHealth(short health)
        {
            UpdateStartingHealth(health);
            CurrentHealth = health;
        }

        /// <summary>
        /// Zero marks health as unlimited, but unlike the constructors StartingHealth stays 0 here;
        /// HealthDisplay still shows "1 / 1".
        /// </summary>
        internal void UpdateStartingHealth(short health)
        {
            StartingHealth = health;
            HasUnlimitedHealth = StartingHealth == 0;
        }

        #endregion

        /// <summary>
        /// Only replaces Parent; the slave devices created earlier are not rebuilt.
        /// </summary>
        internal void ChangeTeam(MatchTeamViewModel team) => Parent = team;

        /// <summary>
        /// Sends a flash of the given type through the given sender or the default one.
        /// </summary>
        public void Flash(ServerFlashType serverFlashType, ZigbeeCommandSender zigbeeCommandSender = null)
        {
            var serverFlashCommand = new ServerFlash(ZigbeeAddress, serverFlashType);
            SendZigbeeCommandWithSender(serverFlashCommand, zigbeeCommandSender);
        }

        public void Respawn(ZigbeeCommandSender zigbeeCommandSender = null)
        {
            var serverRespawnCommand = new ServerRespawn(ZigbeeAddress);
            SendZigbeeCommandWithSender(serverRespawnCommand, zigbeeCommandSender);
        }

        /// <summary>
        /// A null sender falls back to the shared default instance.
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
        /// Only a ranked player whose id matches the download re-reads FaceImageSource.
        /// </summary>
        void OnPlayerPictureDownloadCompletedEventArgs(PlayerPictureDownloadCompletedEventArgs obj)
        {
            if (RankedPlayerId != null && obj.PlayerId == RankedPlayerId.Value)
                OnPropertyChanged(x => x.FaceImageSource);
        }
    }
}
