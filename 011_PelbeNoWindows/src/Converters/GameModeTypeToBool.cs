/*
 * Answers a yes/no question for each game mode. The answer for a mode is set through its own
 * nullable property, and Default covers the rest. Convert switches on the mode and returns that
 * mode's property if it has a value, or Default otherwise. Modes with no case return Default
 * directly. With Default false, setting only a few properties to true selects that subset of
 * modes.
 */
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class GameModeTypeToBool : AbstractConverter<GameModeType, bool>
    {
        /// <summary>
        /// Property names mostly match GameModeType members, but Custom serves CustomMode and Swat
        /// serves SWAT.
        /// </summary>
        public bool? Custom { get; set; }
        public bool? Deathmatch { get; set; }
        public bool? SafeCracker { get; set; }
        public bool? MilitaryIntel { get; set; }
        public bool? Ubl { get; set; }
        public bool? BlackhawkDown { get; set; }
        public bool? SupplyGrab { get; set; }
        public bool? Elimination { get; set; }
        public bool? Juggernaut { get; set; }
        public bool? JudgeDredd { get; set; }
        public bool? Medic { get; set; }
        public bool? Domination { get; set; }
        public bool? HellsBells { get; set; }
        public bool? DomesticThreat { get; set; }
        public bool? Swat { get; set; }
        public bool? Espionage { get; set; }
        public bool? Borg { get; set; }
        public bool? Reaper { get; set; }
        public bool? Alamo { get; set; }
        public bool? Sniper { get; set; }
        public bool? WhackAMole { get; set; }
        public bool? ReconRun { get; set; }
        public bool? BigBoss { get; set; }
        public bool? Infected { get; set; }
        public bool? JailBreak { get; set; }
        public bool? Terminator { get; set; }
        public bool? ShootingGallery { get; set; }
        public bool? TacticalAssault { get; set; }
        public bool? TacticalCourse { get; set; }
        public bool? SimonSays { get; set; }
        public bool? ShootingGalleryTargets { get; set; }
        public bool? Platoon { get; set; }
        public bool? Rush { get; set; }
        public bool? Hacker { get; set; }
        public bool? EndOfDays { get; set; }
        public bool? FreeForAll { get; set; }
        public bool? Test { get; set; }
        /// <summary>
        /// A plain bool that is false unless set. It answers every mode whose property is null and
        /// any mode without a case.
        /// </summary>
        public bool Default { get; set; }

        /// <summary>
        /// Example: with Default = true and Sniper = false, Sniper returns false, while Deathmatch,
        /// left unset, returns true. An explicit false is not replaced by Default, because ?? only
        /// checks for null.
        /// </summary>
        protected override bool Convert(GameModeType value)
        {
            switch (value)
            {
                // CustomMode reads the property named Custom; the names differ.
                case GameModeType.CustomMode:
                    return Custom ?? Default;
                case GameModeType.Deathmatch:
                    return Deathmatch ?? Default;
                case GameModeType.SafeCracker:
                    return SafeCracker ?? Default;
                case GameModeType.MilitaryIntel:
                    return MilitaryIntel ?? Default;
                case GameModeType.Ubl:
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
                // The enum member is SWAT while the property is Swat, so a search by exact name
                // will miss one or the other.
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
                // Test is handled like any other mode. Leaving its property null gives Default.
                case GameModeType.Test:
                    return Test ?? Default;
                // Reached by GameModeType values with no case. A new mode needs both a property
                // and a case here, or it quietly follows Default.
                default:
                    return Default;
            }
        }
    }
}
