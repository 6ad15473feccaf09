/*
 * Builds the mission list shown for a play mode, and finds the image file for a mission.
 * GetMissions creates a fresh list each call, with 11 shared entries whose text and achievement
 * category depend on the mode. Tactical gets 17 more entries, 28 in all. ToMissionImageUrl turns a
 * mission's AchievementCategoryType and the mode into a site-relative image path and falls back to
 * a placeholder when no file exists. It checks the disk through HttpContext.Current, so it works
 * only during a live ASP.NET request.
 */
using System.Collections.Generic;
using System.IO;
using System.Web;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Helpers
{
    /// <summary>
    /// Plain data holder for one mission entry. Name, Description and Duration are display strings
    /// taken from DisplayResources, and the two enum properties tie the entry to achievements and
    /// to the game mode.
    /// </summary>
    public class Mission
    {
        public Mission()
        {
        }

        /// <summary>
        /// ImageUrl is computed once, here, from whatever AchievementCategoryType holds at that
        /// moment. A later change to AchievementCategoryType does not update ImageUrl. This
        /// constructor also needs a live HttpContext because ToMissionImageUrl checks the file on
        /// disk.
        /// </summary>
        public Mission(SessionMode sessionMode)
        {
            ImageUrl = MissionsHelper.ToMissionImageUrl(this, sessionMode);
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        /// <summary>
        /// Stored as formatted text, not as a number of minutes, so it cannot be compared or summed
        /// without parsing.
        /// </summary>
        public string Duration { get; set; }
        /// <summary>
        /// Its enum member name is also the image file name that ToMissionImageUrl looks for.
        /// </summary>
        public AchievementCategoryType AchievementCategoryType { get; set; }
        /// <summary>
        /// Unlike AchievementCategoryType, this keeps the same value in every session mode for a
        /// given entry.
        /// </summary>
        public GameModeType GameModeType { get; set; }
    }

    public static class MissionsHelper
    {
        /// <summary>
        /// Returns the missions for a play mode. Tactical is the default. Any mode other than
        /// Tactical gets the shared base list with the DraveZo names and descriptions, not the
        /// Tactical text.
        /// </summary>
        public static IEnumerable<Mission> GetMissions(SessionMode sessionMode = SessionMode.Tactical)
        {
            // Entries are built with the parameterless constructor, so their ImageUrl stays null.
            // Each Duration comes from the SessionDurationMinutes template filled with 5 or 8.
            var missions = new List<Mission>() 
            {
                new Mission(){ Name = sessionMode == SessionMode.Tactical ? DisplayResources.TeamDeathmatch : DisplayResources.TeamCombat, Description = sessionMode == SessionMode.Tactical ? DisplayResources.TeamDeathmatchDescription : DisplayResources.TeamCombatMissionDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = sessionMode == SessionMode.Tactical ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat, GameModeType = GameModeType.TeamDeathmatch },
                new Mission(){ Name = sessionMode == SessionMode.Tactical ? DisplayResources.HellsBells : DisplayResources.SchoolBell, Description = sessionMode == SessionMode.Tactical ? DisplayResources.HellsBellsDescription : DisplayResources.SchoolBellMissionDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = sessionMode == SessionMode.Tactical ? AchievementCategoryType.HellsBells : AchievementCategoryType.SchoolBell, GameModeType = GameModeType.HellsBells },
                new Mission(){ Name = DisplayResources.Domination, Description = sessionMode == SessionMode.Tactical ? DisplayResources.DominationDescription : DisplayResources.DominationMissionDraveZoDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Domination, GameModeType = GameModeType.Domination },
                new Mission(){ Name = sessionMode == SessionMode.Tactical ? DisplayResources.MilitaryIntel : DisplayResources.MissingHomework, Description = sessionMode == SessionMode.Tactical ? DisplayResources.MilitaryIntelligenceDescription : DisplayResources.MissingHomeworkMissionDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 8), AchievementCategoryType = sessionMode == SessionMode.Tactical ? AchievementCategoryType.MilitaryIntel : AchievementCategoryType.MissingHomework, GameModeType = GameModeType.MilitaryIntel },
                new Mission(){ Name = sessionMode == SessionMode.Tactical ? DisplayResources.SupplyGrab : DisplayResources.HungerGames, Description = sessionMode == SessionMode.Tactical ? DisplayResources.SupplyGrabDescription : DisplayResources.HungerGamesMissionDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = sessionMode == SessionMode.Tactical ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames, GameModeType = GameModeType.SupplyGrab },
                new Mission(){ Name = DisplayResources.Elimination, Description = sessionMode == SessionMode.Tactical ? DisplayResources.EliminationDescription : DisplayResources.EliminationMissionDraveZoDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 8), AchievementCategoryType = AchievementCategoryType.Elimination, GameModeType = GameModeType.Elimination },
                new Mission(){ Name = DisplayResources.Juggernaut, Description = sessionMode == SessionMode.Tactical ? DisplayResources.JuggernautDescription : DisplayResources.JuggernautMissionDraveZoDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Juggernaut, GameModeType = GameModeType.Juggernaut },
                new Mission(){ Name = DisplayResources.JudgeDredd, Description = sessionMode == SessionMode.Tactical ? DisplayResources.JudgeDreddDescription : DisplayResources.JudgeDreddMissionDraveZoDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.JudgeDredd, GameModeType = GameModeType.JudgeDredd },
                new Mission(){ Name = DisplayResources.Swat, Description = sessionMode == SessionMode.Tactical ? DisplayResources.SwatDescription : DisplayResources.SwatMissionDraveZoDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Swat, GameModeType = GameModeType.Swat },
                new Mission(){ Name = DisplayResources.Espionage, Description = sessionMode == SessionMode.Tactical ? DisplayResources.EspionageDescription : DisplayResources.EspionageMissionDraveZoDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Espionage, GameModeType = GameModeType.Espionage },
                new Mission(){ Name = DisplayResources.Borg, Description = sessionMode == SessionMode.Tactical ? DisplayResources.BorgDescription : DisplayResources.BorgMissionDraveZoDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Borg, GameModeType = GameModeType.Borg },
            };

            // These 17 missions exist only in Tactical. Every other mode, including Apocalypse and
            // Management, gets just the 11 shared entries.
            if (sessionMode == SessionMode.Tactical)
            {
                // These entries use only the Tactical text, so no mode check is needed for their
                // Name or Description.
                missions.Add(new Mission() {Name = DisplayResources.SafeCracker, Description = DisplayResources.SafeCrackerDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 8), AchievementCategoryType = AchievementCategoryType.SafeCracker, GameModeType = GameModeType.SafeCracker });
                missions.Add(new Mission() {Name = DisplayResources.DomesticThreat, Description = DisplayResources.DomesticThreatDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 8), AchievementCategoryType = AchievementCategoryType.DomesticThreat, GameModeType = GameModeType.DomesticThreat });
                missions.Add(new Mission() {Name = DisplayResources.Ubl, Description = DisplayResources.UBLDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 8), AchievementCategoryType = AchievementCategoryType.Ubl, GameModeType = GameModeType.Ubl });
                missions.Add(new Mission() {Name = DisplayResources.BlackhawkDown, Description = DisplayResources.BlackHawkDownDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.BlackhawkDown, GameModeType = GameModeType.BlackhawkDown });
                missions.Add(new Mission() {Name = DisplayResources.Medics, Description = DisplayResources.MedicsDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Medics, GameModeType = GameModeType.Medics });
                missions.Add(new Mission() {Name = DisplayResources.Alamo, Description = DisplayResources.AlamoDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Alamo, GameModeType = GameModeType.Alamo });
                missions.Add(new Mission() {Name = DisplayResources.Reaper, Description = DisplayResources.ReaperDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Reaper, GameModeType = GameModeType.Reaper });
                missions.Add(new Mission() {Name = DisplayResources.WhackAMole, Description = DisplayResources.WhackAMoleDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.WhackAMole, GameModeType = GameModeType.WhackAMole });
                missions.Add(new Mission() {Name = DisplayResources.Recon, Description = DisplayResources.ReconDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Recon, GameModeType = GameModeType.Recon });
                missions.Add(new Mission() {Name = DisplayResources.Sniper, Description = DisplayResources.SniperDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Sniper, GameModeType = GameModeType.Sniper });
                missions.Add(new Mission() {Name = DisplayResources.Infected, Description = DisplayResources.InfectedDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Infected, GameModeType = GameModeType.Infected });
                missions.Add(new Mission() {Name = DisplayResources.JailBreak, Description = DisplayResources.JailBreakDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.JailBreak, GameModeType = GameModeType.JailBreak });
                missions.Add(new Mission() {Name = DisplayResources.Terminator, Description = DisplayResources.TerminatorDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Terminator, GameModeType = GameModeType.Terminator });
                missions.Add(new Mission() {Name = DisplayResources.Platoon, Description = DisplayResources.PlatoonDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Platoon, GameModeType = GameModeType.Platoon });
                missions.Add(new Mission() {Name = DisplayResources.Rush, Description = DisplayResources.RushDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Rush, GameModeType = GameModeType.Rush });
                missions.Add(new Mission() {Name = DisplayResources.Hacker, Description = DisplayResources.HackerDescription, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.Hacker, GameModeType = GameModeType.Hacker });
                missions.Add(new Mission() {Name = DisplayResources.EndOfDays, Description = DisplayResources.GameMode_EndOfDays_1_Description, Duration = string.Format(DisplayResources.SessionDurationMinutes, 5), AchievementCategoryType = AchievementCategoryType.EndOfDays, GameModeType = GameModeType.EndOfDays });
            }

            // A new list is built on every call, so a caller may sort or change the result without
            // affecting other callers.
            return missions;
        }

        /// <summary>
        /// Builds the image path from the category name, adding a "DraveZo" suffix only in that
        /// mode. For example, Borg in DraveZo gives missions/BorgDraveZo.png.
        /// </summary>
        public static string ToMissionImageUrl(this Mission mission, SessionMode sessionMode)
        {
            // Interpolating the enum writes its member name. So Swat in Tactical gives
            // ~/Content/images/missions/Swat.png, while Apocalypse gets no suffix, the same as
            // Tactical.
            var imageUrl = $"~/Content/images/missions/{mission.AchievementCategoryType}{(sessionMode == SessionMode.DraveZo ? "DraveZo" : string.Empty)}.png";

            // Server.MapPath turns the ~ path into a physical file path so File.Exists can check
            // the disk. A missing image falls back to the shared placeholder in the achievements
            // folder, not the missions folder.
            if (!File.Exists(HttpContext.Current.Server.MapPath(imageUrl)))
            {
                imageUrl = "~/Content/images/achievements/placeholder.png";
            }

            // The ~ prefix is resolved against the application root, so the result starts with the
            // application's virtual path, for example /Content/images/... for a site at the root.
            return VirtualPathUtility.ToAbsolute(imageUrl);
        }
    }
}
