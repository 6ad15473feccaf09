/*
 * Chooses a Visibility for each GameModeType. Every mode has its own nullable property, and a mode
 * whose property is left null falls back to Default, as does any enum value without a case.
 * Convert is a single switch with one case per mode, so supporting a new mode takes both a new
 * property and a new case; a value with no case returns Default rather than throwing. Default
 * starts at Visibility's zero value, Visible, so only modes explicitly set to Collapsed or Hidden
 * disappear unless Default is changed.
 */
using System.Windows;
using System.Windows.Markup;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class GameModeTypeToVisibility : AbstractConverter<GameModeType, Visibility>
    {
        /// <summary>
        /// Nullable so that leaving it unset means "use Default"; setting it to Collapsed hides
        /// content for this one mode alone. Every mode property below works the same way.
        /// </summary>
        public Visibility? Custom
        {
            get;
            set;
        }

        public Visibility? Deathmatch
        {
            get;
            set;
        }

        public Visibility? SafeCracker
        {
            get;
            set;
        }

        public Visibility? MilitaryIntel
        {
            get;
            set;
        }

        /// <summary>
        /// Read for GameModeType.UBL; the property name differs from the enum member only in
        /// casing.
        /// </summary>
        public Visibility? Ubl
        {
            get;
            set;
        }

        public Visibility? BlackhawkDown
        {
            get;
            set;
        }

        public Visibility? SupplyGrab
        {
            get;
            set;
        }

        public Visibility? Elimination
        {
            get;
            set;
        }

        public Visibility? Juggernaut
        {
            get;
            set;
        }

        public Visibility? JudgeDredd
        {
            get;
            set;
        }

        public Visibility? Medic
        {
            get;
            set;
        }

        public Visibility? Domination
        {
            get;
            set;
        }

        public Visibility? HellsBells
        {
            get;
            set;
        }

        public Visibility? DomesticThreat
        {
            get;
            set;
        }

        /// <summary>
        /// Read for GameModeType.SWAT, again differing from the enum member only in casing.
        /// </summary>
        public Visibility? Swat
        {
            get;
            set;
        }

        public Visibility? Espionage
        {
            get;
            set;
        }

        public Visibility? Borg
        {
            get;
            set;
        }

        public Visibility? Reaper
        {
            get;
            set;
        }

        public Visibility? Alamo
        {
            get;
            set;
        }

        public Visibility? Sniper
        {
            get;
            set;
        }

        public Visibility? WhackAMole
        {
            get;
            set;
        }

        public Visibility? ReconRun
        {
            get;
            set;
        }

        public Visibility? BigBoss
        {
            get;
            set;
        }

        public Visibility? Infected
        {
            get;
            set;
        }

        public Visibility? JailBreak
        {
            get;
            set;
        }

        public Visibility? Terminator
        {
            get;
            set;
        }

        /// <summary>
        /// Kept separate from ShootingGalleryTargets; each of the two gallery modes has its own
        /// setting and its own case.
        /// </summary>
        public Visibility? ShootingGallery
        {
            get;
            set;
        }

        public Visibility? TacticalAssault
        {
            get;
            set;
        }

        public Visibility? TacticalCourse
        {
            get;
            set;
        }
        public Visibility? SimonSays
        {
            get;
            set;
        }
        public Visibility? ShootingGalleryTargets
        {
            get;
            set;
        }
        public Visibility? Platoon
        {
            get;
            set;
        }
        public Visibility? Rush
        {
            get;
            set;
        }
        public Visibility? Hacker
        {
            get;
            set;
        }
        public Visibility? EndOfDays
        {
            get;
            set;
        }
        public Visibility? FreeForAll
        {
            get;
            set;
        }
        /// <summary>
        /// Test is handled like any other mode; if it is left null, content follows Default.
        /// </summary>
        public Visibility? Test
        {
            get;
            set;
        }

        /// <summary>
        /// Not nullable because it is the final answer whenever a mode's own property is null.
        /// Example: with Default Collapsed and only Deathmatch set to Visible, content shows in
        /// Deathmatch and is hidden in every other mode.
        /// </summary>
        public Visibility Default
        {
            get;
            set;
        }

        /// <summary>
        /// Each case uses ?? so that a non-null per-mode value always wins over Default. Example:
        /// with Sniper set to Hidden and Default Visible, Sniper gives Hidden, and Alamo gives
        /// Visible while Alamo is null.
        /// </summary>
        protected override Visibility Convert(GameModeType value)
        {
            // Case order does not matter because every label is distinct; only the pairing of enum
            // member and property matters, and that pairing is name for name apart from the casing
            // of UBL and SWAT.
            switch (value)
            {
                case GameModeType.Custom:
                    return Custom ?? Default;
                case GameModeType.Deathmatch:
                    return Deathmatch ?? Default;
                case GameModeType.SafeCracker:
                    return SafeCracker ?? Default;
                case GameModeType.MilitaryIntel:
                    return MilitaryIntel ?? Default;
                case GameModeType.UBL:
                    return Ubl ?? Default;
                case GameModeType.BlackhawkDown:
                    return BlackhawkDown ?? Default;
                case GameModeType.SupplyGrab:
                    return SupplyGrab ?? Default;
                case GameModeType.Elimination:
                    return Elimination ?? Default;
                case GameModeType.Juggernaut:
                    return Juggernaut ?? Default;
                case GameModeType.JudgeDredd:
                    return JudgeDredd ?? Default;
                case GameModeType.Medic:
                    return Medic ?? Default;
                case GameModeType.Domination:
                    return Domination ?? Default;
                case GameModeType.HellsBells:
                    return HellsBells ?? Default;
                case GameModeType.DomesticThreat:
                    return DomesticThreat ?? Default;
                case GameModeType.SWAT:
                    return Swat ?? Default;
                case GameModeType.Espionage:
                    return Espionage ?? Default;
                case GameModeType.Borg:
                    return Borg ?? Default;
                case GameModeType.Reaper:
                    return Reaper ?? Default;
                case GameModeType.Alamo:
                    return Alamo ?? Default;
                case GameModeType.Sniper:
                    return Sniper ?? Default;
                case GameModeType.WhackAMole:
                    return WhackAMole ?? Default;
                case GameModeType.ReconRun:
                    return ReconRun ?? Default;
                case GameModeType.BigBoss:
                    return BigBoss ?? Default;
                case GameModeType.Infected:
                    return Infected ?? Default;
                case GameModeType.JailBreak:
                    return JailBreak ?? Default;
                case GameModeType.Terminator:
                    return Terminator ?? Default;
                case GameModeType.ShootingGallery:
                    return ShootingGallery ?? Default;
                case GameModeType.TacticalAssault:
                    return TacticalAssault ?? Default;
                case GameModeType.TacticalCourse:
                    return TacticalCourse ?? Default;
                case GameModeType.SimonSays:
                    return SimonSays ?? Default;
                case GameModeType.ShootingGalleryTargets:
                    return ShootingGalleryTargets ?? Default;
                case GameModeType.Platoon:
                    return Platoon ?? Default;
                case GameModeType.Rush:
                    return Rush ?? Default;
                case GameModeType.Hacker:
                    return Hacker ?? Default;
                case GameModeType.EndOfDays:
                    return EndOfDays ?? Default;
                case GameModeType.FreeForAll:
                    return FreeForAll ?? Default;
                case GameModeType.Test:
                    return Test ?? Default;
                // Reached by any GameModeType member not listed above and by undefined numbers
                // cast to the enum.
                default:
                    return Default;
            }
        }
    }
}
