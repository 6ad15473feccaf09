/*
 * Holds the editable options of a team game (countdown, duration and mode defaults, a dead color,
 * four teams, eight roles and scoring values) and turns them into color and role preload objects.
 * The constructor sets every default and builds the teams and roles before it hashes anything,
 * because the preload builders read Teams, Roles, DeadColor and the two capped timing options.
 * GetColorPreload and GetRolesPreload return fresh preload objects for an optional host address.
 * LoadPreloadHashes stores the three resulting hashes and runs again when the page is unloaded or
 * deselected. The two score methods map a hit or a kill to the configured points.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using TalroDor.Data;
using TalroDor.Data.Services;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.Windows.Commands;
using TalroDor.Common.Enums;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Derives from a sub-page base class parameterized with itself, and uses the page lifecycle
    /// overrides to refresh system information and the preload hashes.
    /// </summary>
    public class BattleQuestOptionsViewModel : BattleQuestBaseSubPageViewModel<BattleQuestOptionsViewModel>
    {
        /// <summary>
        /// A public readonly field that is set once in the constructor and never read by this class
        /// itself.
        /// </summary>
        public readonly BattleQuestPlayPageViewModel Parent;

        /// <summary>
        /// Resolved from the container when the object is created, before the constructor body
        /// runs; only PageLoaded uses it.
        /// </summary>
        private readonly ISystemInformationService _systemInformationService = Container.GetObject<ISystemInformationService>();

        public BattleQuestOptionsViewModel(BattleQuestPlayPageViewModel parent)
        {
            // Order in this constructor matters. The scalar defaults and DeadColor come first,
            // then the teams and roles, and LoadPreloadHashes runs last because it reads all of
            // them. Calling it earlier would hit a null Teams or Roles.
            Parent = parent;

            //set defaults
            //general
            DefaultCountdownSeconds = 5;
            // DefaultDurationMinutes is a double, so fractional minutes can be stored, unlike the
            // integer countdown seconds.
            DefaultDurationMinutes = 5;
            // Standard is also one of the three entries kept in AvailableGameModes.
            DefaultGameModeType = GameModeType.Standard;
            DeadColor = new BattleQuestColorViewModel("#FFFFFF");
            // 3000 is under the 25500 cap of RespawnTubeTimeMilliseconds, so it is stored
            // unchanged.
            RespawnTubeTimeMilliseconds = 3000;
            // 50 is under the 2550 cap of HitInvulnerabilityMilliseconds; both timing options are
            // copied into every role record of the roles preload.
            HitInvulnerabilityMilliseconds = 50;
            // MinimumMinutesToDisplayMatchTimer is a nullable plain auto-property, not backed by
            // GetValue/SetValue like its neighbours, and nothing in this class reads it.
            MinimumMinutesToDisplayMatchTimer = 10;
            // The command parameter is the category to show; executing the command only switches
            // CurrentView and does not check the value.
            SetViewCommand = new RelayCommand<TalroDor.Common.Enums.BattleQuestOptionCategories>(
                x => CurrentView = x);

            //scoring
            HitByEnemyScore = 0;
            // Being hit by an enemy costs nothing and being killed by one costs 1 point. Friendly
            // hits and kills taken always score 0 in GetScoreForBeingHit, whatever these values
            // are.
            KilledByEnemyScore = -1;

            // Hitting an enemy earns 3 points and killing one earns 10.
            HitEnemyScore = 3;
            KilledEnemyScore = 10;

            // Hitting a teammate costs 1 point and killing one costs 3; only
            // GetScoreForHittingSomeone uses these two.
            HitFriendlyScore = -1;
            KilledFriendlyScore = -3;

            // Stored as a byte, so the id ranges from 0 to 255.
            StartingGunId = 1;

            //load defaults
            LoadTeams();
            // Roles must exist before LoadPreloadHashes runs, because GetRolesPreload applies Take
            // and Skip to them.
            LoadRoles();
            LoadPreloadHashes();
        }

        /// <summary>
        /// Command used to set the view
        /// </summary>
        public ICommand SetViewCommand
        {
            get => GetValue<ICommand>();
            set => SetValue(value);
        }

        public BattleQuestOptionCategories CurrentView
        {
            // Within this class, only SetViewCommand assigns it.
            get => GetValue<BattleQuestOptionCategories>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets or sets the current system information
        /// </summary>
        public SystemInformation SystemInformation
        {
            // Within this class it is filled only by PageLoaded, so it holds no fetched
            // information before the first load.
            get => GetValue<SystemInformation>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets the current list of game teams
        /// </summary>
        public ObservableCollection<BattleQuestGameTeamViewModel> Teams
        {
            // LoadTeams replaces the whole collection. GetColorPreload walks it in order, so the
            // list order becomes the order of the team entries in the color preload.
            get => GetValue<ObservableCollection<BattleQuestGameTeamViewModel>>();
            set => SetValue(value);
        }

        /// <summary>
        /// The preload hash of the color options
        /// </summary>
        public ushort ColorPreloadHash { get; set; }

        /// <summary>
        /// Gets or sets the dead color of the player
        /// </summary>
        public BattleQuestColorViewModel DeadColor
        {
            // Converted with ToLedColor into the Dead entry of the color preload.
            get => GetValue<BattleQuestColorViewModel>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets the current list of roles of the game
        /// </summary>
        public ObservableCollection<BattleQuestRoleViewModel> Roles
        {
            // Holds eight roles after LoadRoles. The roles preload uses at most the first eight,
            // four per set.
            get => GetValue<ObservableCollection<BattleQuestRoleViewModel>>();
            set => SetValue(value);
        }

        /// <summary>
        /// The preload hash of the roles 1 - 4
        /// </summary>
        public ushort RolesSet0PreloadHash { get; set; }

        /// <summary>
        /// The preload hash of the roles 5 - 8  
        /// </summary>
        public ushort RolesSet1PreloadHash { get; set; }

        /// <summary>
        /// Gets or sets the default game mode
        /// </summary>
        public GameModeType DefaultGameModeType
        {
            get => GetValue<GameModeType>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets or sets the default time to countdown before the game starts
        /// </summary>
        public int DefaultCountdownSeconds
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets or sets the duration in minutes
        /// </summary>
        public double DefaultDurationMinutes
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets or sets the when time is running out and should be displayed on the app and gun
        /// </summary>
        public int? MinimumMinutesToDisplayMatchTimer { get; set; }

        /// <summary>
        /// Gets or sets the default shot invulnerability time in milliseconds
        /// </summary>
        public int HitInvulnerabilityMilliseconds
        {
            get => GetValue<int>();
            // Only an upper bound is enforced: setting 3000 stores 2550, while values at or below
            // the cap pass through unchanged. The stored value is later cast to ushort in every
            // role record.
            set => SetValue(Math.Min(value, 2550));
        }

        /// <summary>
        /// Gets or sets the default time spent in a tube based
        /// </summary>
        public int RespawnTubeTimeMilliseconds
        {
            get => GetValue<int>();
            // Capped the same way: setting 30000 stores 25500. The role builder casts the value to
            // ushort.
            set => SetValue(Math.Min(value, 25500));
        }

        /// <summary>
        /// Gets or sets the device id of the starting gun
        /// </summary>
        public byte StartingGunId
        {
            get => GetValue<byte>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets or sets the hit by enemy score
        /// </summary>
        public int HitByEnemyScore
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets or sets the kill by enemy score
        /// </summary>
        public int KilledByEnemyScore
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets or sets the hit other score
        /// </summary>
        public int HitEnemyScore
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets or sets the killed other score
        /// </summary>
        public int KilledEnemyScore
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets or sets the hit friendly score
        /// </summary>
        public int HitFriendlyScore
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Gets or sets the kill friendly score
        /// </summary>
        public int KilledFriendlyScore
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public override void PageLoaded()
        {
            base.PageLoaded();

            //load the local system info
            SystemInformation = _systemInformationService.GetSystemInformation();
        }

        /// <summary>
        /// Loads teams
        /// </summary>
        private void LoadTeams()
        {
            // Builds four teams with ids 0 to 3. Each has an active color and a base color that
            // GetColorPreload later converts to LED colors.
            Teams = new ObservableCollection<BattleQuestGameTeamViewModel>()
            {
                new BattleQuestGameTeamViewModel()
                {
                    Id = 0,
                    Color = TeamColor.Blue,
                    Name = "Alpha",
                    ActiveColor = new BattleQuestColorViewModel("#0000FF"),
                    BaseColor = new BattleQuestColorViewModel("#000033")
                },
                new BattleQuestGameTeamViewModel()
                {
                    Id = 1,
                    Color = TeamColor.Red,
                    Name = "Bravo",
                    ActiveColor = new BattleQuestColorViewModel("#FF0000"),
                    BaseColor = new BattleQuestColorViewModel("#330000")
                },
                new BattleQuestGameTeamViewModel()
                {
                    Id = 2,
                    Color = TeamColor.Magenta,
                    Name = "Charlie",
                    ActiveColor = new BattleQuestColorViewModel("#FF00FF"),
                    BaseColor = new BattleQuestColorViewModel("#330033")
                },
                new BattleQuestGameTeamViewModel()
                {
                    Id = 3,
                    Color = TeamColor.Green,
                    Name = "Delta",
                    ActiveColor = new BattleQuestColorViewModel("#FFFF00"),
                    BaseColor = new BattleQuestColorViewModel("#333300")
                }
            };

            //default the team intensities lower so we don't blind the users for the group preview
            foreach (var team in Teams)
            {
                // The intensity factors are applied after the list is built, with factor 3 for
                // base colors and factor 20 for active colors. Each LoadTeams call creates new
                // color objects from the hex strings, so calling it again does not compound the
                // factors.
                team.BaseColor.MultipleIntensity(3);
                team.ActiveColor.MultipleIntensity(20);
            }
        }

        /// <summary>
        /// Loads the current roles
        /// </summary>
        private void LoadRoles()
        {
            // Builds eight roles with ids 0 to 7. Role 0 has 40 ammo, auto respawn after 1000 ms
            // and Lives 0. Roles 1 and 2 use Ammo -1 and one life. Roles 3 to 7 share identical
            // settings: 500 health, Lives 2 and 6000 ms auto respawn. Each role carries one
            // standard damage entry and three Invictus damage entries.
            Roles = new ObservableCollection<BattleQuestRoleViewModel>()
            {
                new BattleQuestRoleViewModel()
                {
                    // List position decides the preload set: the roles at positions 0 to 3 go into
                    // set 0, and those at positions 4 to 7 go into set 1.
                    Id = 0,
                    Ammo = 40,
                    Health = 100,
                    AutoRespawnMilliseconds = 1000,
                    Lives = 0,
                    MagazineSize = 30,
                    DisplayFlashlight = true,
                    DisplayShield = true,
                    GripButtonEffect = TriggerEffectMode.Fast,
                    HalfTriggerEffect = TriggerEffectMode.Once,
                    GunOutputMode = GunOutputMode.Horn,
                    StandardDamage = new DamageTypeV3ViewModel(DamageTypeV3.Medic, -2, 2),
                    InvictusCommandoDamage = new DamageTypeV3ViewModel(DamageTypeV3.Medic, 0, 2),
                    InvictusMedicDamage = new DamageTypeV3ViewModel(DamageTypeV3.Commando, 1, 0),
                    InvictusTitanDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 4),
                },
                new BattleQuestRoleViewModel()
                {
                    Id = 1,
                    Ammo = -1,
                    Health = 100,
                    AutoRespawnMilliseconds = 0,
                    Lives = 1,
                    MagazineSize = 40,
                    DisplayFlashlight = true,
                    DisplayShield = true,
                    GripButtonEffect = TriggerEffectMode.Fast,
                    HalfTriggerEffect = TriggerEffectMode.Once,
                    GunOutputMode = GunOutputMode.Normal,
                    StandardDamage = new DamageTypeV3ViewModel(DamageTypeV3.Light, 0, 7),
                    InvictusCommandoDamage = new DamageTypeV3ViewModel(DamageTypeV3.Medic, 0, 3),
                    InvictusMedicDamage = new DamageTypeV3ViewModel(DamageTypeV3.Light, -7, 0),
                    InvictusTitanDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 4),
                },
                new BattleQuestRoleViewModel()
                {
                    Id = 2,
                    Ammo = -1,
                    Health = 100,
                    AutoRespawnMilliseconds = 0,
                    Lives = 1,
                    MagazineSize = 50,
                    DisplayFlashlight = true,
                    DisplayShield = false,
                    GripButtonEffect = TriggerEffectMode.Fast,
                    HalfTriggerEffect = TriggerEffectMode.Once,
                    GunOutputMode = GunOutputMode.LightsOnly,
                    StandardDamage = new DamageTypeV3ViewModel(DamageTypeV3.Heavy, 0, 1),
                    InvictusCommandoDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 1),
                    InvictusMedicDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, -2, 1),
                    InvictusTitanDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 4),
                },
                new BattleQuestRoleViewModel()
                {
                    Id = 3,
                    Ammo = -1,
                    Health = 500,
                    AutoRespawnMilliseconds = 6000,
                    Lives = 2,
                    MagazineSize = 75,
                    DisplayFlashlight = false,
                    DisplayShield = false,
                    GripButtonEffect = TriggerEffectMode.Fast2,
                    HalfTriggerEffect = TriggerEffectMode.Slow,
                    GunOutputMode = GunOutputMode.Horn,
                    StandardDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 2),
                    InvictusCommandoDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 2),
                    InvictusMedicDamage = new DamageTypeV3ViewModel(DamageTypeV3.Medic, -2, 0),
                    InvictusTitanDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 4),
                },
                new BattleQuestRoleViewModel()
                {
                    Id = 4,
                    Ammo = -1,
                    Health = 500,
                    AutoRespawnMilliseconds = 6000,
                    Lives = 2,
                    MagazineSize = 75,
                    DisplayFlashlight = false,
                    DisplayShield = false,
                    GripButtonEffect = TriggerEffectMode.Fast2,
                    HalfTriggerEffect = TriggerEffectMode.Slow,
                    GunOutputMode = GunOutputMode.Horn,
                    StandardDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 2),
                    InvictusCommandoDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 2),
                    InvictusMedicDamage = new DamageTypeV3ViewModel(DamageTypeV3.Medic, -2, 0),
                    InvictusTitanDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 4),
                },
                new BattleQuestRoleViewModel()
                {
                    Id = 5,
                    Ammo = -1,
                    Health = 500,
                    AutoRespawnMilliseconds = 6000,
                    Lives = 2,
                    MagazineSize = 75,
                    DisplayFlashlight = false,
                    DisplayShield = false,
                    GripButtonEffect = TriggerEffectMode.Fast2,
                    HalfTriggerEffect = TriggerEffectMode.Slow,
                    GunOutputMode = GunOutputMode.Horn,
                    StandardDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 2),
                    InvictusCommandoDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 2),
                    InvictusMedicDamage = new DamageTypeV3ViewModel(DamageTypeV3.Medic, -2, 0),
                    InvictusTitanDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 4),
                },
                new BattleQuestRoleViewModel()
                {
                    Id = 6,
                    Ammo = -1,
                    Health = 500,
                    AutoRespawnMilliseconds = 6000,
                    Lives = 2,
                    MagazineSize = 75,
                    DisplayFlashlight = false,
                    DisplayShield = false,
                    GripButtonEffect = TriggerEffectMode.Fast2,
                    HalfTriggerEffect = TriggerEffectMode.Slow,
                    GunOutputMode = GunOutputMode.Horn,
                    StandardDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 2),
                    InvictusCommandoDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 2),
                    InvictusMedicDamage = new DamageTypeV3ViewModel(DamageTypeV3.Medic, -2, 0),
                    InvictusTitanDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 4),
                },
                new BattleQuestRoleViewModel()
                {
                    Id = 7,
                    Ammo = -1,
                    Health = 500,
                    AutoRespawnMilliseconds = 6000,
                    Lives = 2,
                    MagazineSize = 75,
                    DisplayFlashlight = false,
                    DisplayShield = false,
                    GripButtonEffect = TriggerEffectMode.Fast2,
                    HalfTriggerEffect = TriggerEffectMode.Slow,
                    GunOutputMode = GunOutputMode.Horn,
                    StandardDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 2),
                    InvictusCommandoDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 2),
                    InvictusMedicDamage = new DamageTypeV3ViewModel(DamageTypeV3.Medic, -2, 0),
                    InvictusTitanDamage = new DamageTypeV3ViewModel(DamageTypeV3.Titan, 0, 4),
                }
            };
        }

        /// <summary>
        /// Loads the preload hashes from the options
        /// </summary>
        public void LoadPreloadHashes()
        {
            //store the hashes here, so we won't have to recalculate them everytime
            ColorPreloadHash = GetColorPreload().ToHash();

            // The preloads are built without a host address. GetRolesPreload always returns
            // exactly two sets, so both indexes below exist.
            var rolesPreload = GetRolesPreload();

            // Set 0 holds the first four roles and set 1 the next four; each set gets its own
            // hash.
            RolesSet0PreloadHash = rolesPreload[0].ToHash();
            RolesSet1PreloadHash = rolesPreload[1].ToHash();
        }

        /// <summary>
        /// Gets color preload based on this options
        /// </summary>
        /// <param name="hostAddress"></param>
        /// <returns></returns>
        public ServerColorPreLoad GetColorPreload(string hostAddress = null)
        {
            //create the new preload object
            var preload = new ServerColorPreLoad(hostAddress)
            {
                Dead = DeadColor.ToLedColor()
            };

            // Adds one TeamData per team, in the order of the Teams collection; an empty
            // collection gives an empty list.
            var teams = new List<ServerColorPreLoad.TeamData>();

            foreach (var team in Teams)
            {
                // Only the two colors are copied; the team id, name and TeamColor are not part of
                // the color preload.
                teams.Add(new ServerColorPreLoad.TeamData()
                {
                    ActiveColor = team.ActiveColor.ToLedColor(),
                    BaseColor = team.BaseColor.ToLedColor()
                });
            }

            preload.Teams = teams;

            //return the preload
            return preload;
        }

        /// <summary>
        /// Gets the role preloads based on this options
        /// </summary>
        /// <param name="hostAddress"></param>
        /// <returns></returns>
        public List<ServerRolesPreLoad> GetRolesPreload(string hostAddress = null)
        {
            // Take(4) and Skip(4).Take(4) split Roles into the two sets. With eight roles each set
            // gets four; with five roles set 1 gets one; roles past the eighth are left out. Both
            // sets use the same host address.
            var preload = new List<ServerRolesPreLoad>
            {
                GetRolesPreloadSet(hostAddress, 0, Roles.Take(4)),
                GetRolesPreloadSet(hostAddress, 1, Roles.Skip(4).Take(4))
            };

            // The list always has two entries: index 0 for set 0 and index 1 for set 1.
            return preload;
        }

        /// <summary>
        /// Gets a roles preload for the specified roles and settings
        /// </summary>
        /// <param name="setNumber"></param>
        /// <param name="roles"></param>
        /// <returns></returns>
        private ServerRolesPreLoad GetRolesPreloadSet(string hostAddress, byte setNumber,
            IEnumerable<BattleQuestRoleViewModel> roles)
        {
            //create the base preload for the location option and set number
            var preload = new ServerRolesPreLoad(hostAddress, setNumber)
            {
                Roles = roles.Select(role => new ServerRolesPreLoad.RoleData()
                {
                    //set each individual option
                    AmmoAtSpawn = (short)role.Ammo,
                    HealthAtSpawn = (short)role.Health,
                    HitInvulnerabilityMilliseconds = (ushort)HitInvulnerabilityMilliseconds,
                    AutoSpawnTimeMilliseconds = (ushort)role.AutoRespawnMilliseconds,
                    RespawnTubeTimeMilliseconds = (ushort)RespawnTubeTimeMilliseconds,
                    Respawns = (byte)(role.Lives - 1),
                    MagazineSize = (byte)role.MagazineSize,
                    DisplayShield = role.DisplayShield,
                    DisplayFlashlight = role.DisplayFlashlight,
                    InvictusGripButtonEffect = role.GripButtonEffect,
                    InvictusHalfTriggerButtonEffect = role.HalfTriggerEffect,
                    GunOutputMode = role.GunOutputMode,
                    StandardDamage = new TypeAndDamageBitField(role.StandardDamage.Type,
                        (byte)role.StandardDamage.FriendlyValue, (byte)role.StandardDamage.EnemyValue),
                    InvictusTitanDamage = new TypeAndDamageBitField(role.InvictusTitanDamage.Type,
                        (byte)role.InvictusTitanDamage.FriendlyValue, (byte)role.InvictusTitanDamage.EnemyValue),
                    InvictusCommandoDamage = new TypeAndDamageBitField(role.InvictusCommandoDamage.Type,
                        (byte)role.InvictusCommandoDamage.FriendlyValue,
                        (byte)role.InvictusCommandoDamage.EnemyValue),
                    InvictusMedicDamage = new TypeAndDamageBitField(role.InvictusMedicDamage.Type,
                        (byte)role.InvictusMedicDamage.FriendlyValue, (byte)role.InvictusMedicDamage.EnemyValue)
                }).ToList()
            };

            // Each role record mixes per-role values with HitInvulnerabilityMilliseconds and
            // RespawnTubeTimeMilliseconds, which are shared by all roles. Lives is sent as
            // Respawns = Lives - 1, so Lives 2 gives 1 and Lives 1 gives 0. ToList enumerates the
            // role sequence once, when the preload is built, so later edits to Roles do not change
            // a preload already returned.
            return preload;
        }

        public override void PageUnloaded()
        {
            // The base lifecycle runs first, then the hashes are rebuilt so the stored values
            // reflect edits made on the page.
            base.PageUnloaded();

            //recalculate the preload hashes
            LoadPreloadHashes();
        }

        public override void PageDeselected()
        {
            // Same recalculation as in PageUnloaded, so leaving the page by deselection also
            // refreshes the hashes.
            base.PageDeselected();

            //recalculate the preload hashes
            LoadPreloadHashes();
        }

        /// <summary>
        /// Gets the score for the specified hit
        /// </summary>
        /// <param name="hitLocation"></param>
        /// <param name="wasKilled"></param>
        /// <param name="wasFriendly"></param>
        /// <returns></returns>
        public int GetScoreForBeingHit(DeviceHitLocation hitLocation, bool wasKilled, bool wasFriendly)
        {
            //if the player was killed, return that score
            if (wasKilled)
                return wasFriendly ? 0 : KilledByEnemyScore;
            //otherwise, see if friendly or hit by score
            return wasFriendly ? 0 : HitByEnemyScore;
        }

        /// <summary>
        /// Gets the score for hitting someone
        /// </summary>
        /// <param name="hitLocation"></param>
        /// <param name="wasKilled"></param>
        /// <param name="wasFriendly"></param>
        /// <returns></returns>
        public int GetScoreForHittingSomeone(DeviceHitLocation hitLocation, bool wasKilled, bool wasFriendly)
        {
            // A kill takes priority over a hit. Killing a teammate gives KilledFriendlyScore (-3
            // by default); hitting an enemy gives HitEnemyScore (3). GetScoreForBeingHit returns 0
            // for any friendly event and otherwise KilledByEnemyScore or HitByEnemyScore, whereas
            // friendly events here use their own configured scores.
            if (wasKilled)
                return wasFriendly ? KilledFriendlyScore : KilledEnemyScore;
            return wasFriendly ? HitFriendlyScore : HitEnemyScore;
        }

        /// <summary>
        /// Built once, when the type is first initialized. It keeps only the Standard,
        /// TeamDeathMatch and FreeForAll entries, in the order of the full display list.
        /// </summary>
        public static readonly List<EnumDisplay<GameModeType>> AvailableGameModes =
            EnumDisplay<GameModeType>.ToList()
                .Where(x => x.Value == GameModeType.Standard || 
                            x.Value == GameModeType.TeamDeathMatch ||
                            x.Value == GameModeType.FreeForAll)
                .ToList();
    }
}
