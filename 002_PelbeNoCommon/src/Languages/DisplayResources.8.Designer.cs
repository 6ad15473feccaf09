namespace PelbeNo.Common.Languages {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class DisplayResources {
        
        public static string GameMode_Medic_1_Rule_7 {
            get {
                return ResourceManager.GetString("GameMode_Medic_1_Rule_7", resourceCulture);
            }
        }
        
        public static string GameMode_Medic_1_Rule_8 {
            get {
                return ResourceManager.GetString("GameMode_Medic_1_Rule_8", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel_1_Description {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel_1_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel_1_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel_1_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel_1_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel_1_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel_1_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel_1_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel_1_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel_1_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel_1_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel_1_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel_1_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel_1_Rule_7 {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel_1_Rule_7", resourceCulture);
            }
        }
        
        public static string GameMode_MilitaryIntel_1_Rule_8 {
            get {
                return ResourceManager.GetString("GameMode_MilitaryIntel_1_Rule_8", resourceCulture);
            }
        }
        
        public static string GameMode_Platoon {
            get {
                return ResourceManager.GetString("GameMode_Platoon", resourceCulture);
            }
        }
        
        public static string GameMode_Platoon_1_Description {
            get {
                return ResourceManager.GetString("GameMode_Platoon_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Platoon_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_Platoon_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_Platoon_1_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_Platoon_1_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_Platoon_1_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_Platoon_1_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_Platoon_1_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_Platoon_1_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_Platoon_1_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_Platoon_1_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_Platoon_1_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_Platoon_1_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_Platoon_1_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_Platoon_1_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_Reaper {
            get {
                return ResourceManager.GetString("GameMode_Reaper", resourceCulture);
            }
        }
        
        public static string GameMode_Reaper_1_Description {
            get {
                return ResourceManager.GetString("GameMode_Reaper_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Reaper_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_Reaper_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_Reaper_1_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_Reaper_1_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_Reaper_1_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_Reaper_1_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_Reaper_1_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_Reaper_1_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_Reaper_1_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_Reaper_1_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_Recon {
            get {
                return ResourceManager.GetString("GameMode_Recon", resourceCulture);
            }
        }
        
        public static string GameMode_Recon_1_Description {
            get {
                return ResourceManager.GetString("GameMode_Recon_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Recon_1_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_Recon_1_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_Recon_1_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_Recon_1_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_Recon_1_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_Recon_1_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_Recon_1_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_Recon_1_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_Recon_1_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_Recon_1_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_Recon_1_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_Recon_1_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_Recon_1_Rule_7 {
            get {
                return ResourceManager.GetString("GameMode_Recon_1_Rule_7", resourceCulture);
            }
        }
        
        public static string GameMode_Recon_1_Rule_8 {
            get {
                return ResourceManager.GetString("GameMode_Recon_1_Rule_8", resourceCulture);
            }
        }
        
        public static string GameMode_Rush {
            get {
                return ResourceManager.GetString("GameMode_Rush", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_0_1 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_0_1", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_0_2 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_0_2", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_0_3 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_0_3", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_0_4 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_0_4", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_0_5 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_0_5", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_0_6 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_0_6", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_11 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_11", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_12 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_12", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_7 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_7", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_7_10 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_7_10", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_7_8 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_7_8", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_1_Rule_7_9 {
            get {
                return ResourceManager.GetString("GameMode_Rush_1_Rule_7_9", resourceCulture);
            }
        }
        
        public static string GameMode_Rush_Description {
            get {
                return ResourceManager.GetString("GameMode_Rush_Description", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Description {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_10 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_10", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_11 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_11", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_12 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_12", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_13 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_13", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_7 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_7", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_8 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_8", resourceCulture);
            }
        }
        
        public static string GameMode_SafeCracker_1_Rule_9 {
            get {
                return ResourceManager.GetString("GameMode_SafeCracker_1_Rule_9", resourceCulture);
            }
        }
        
        public static string GameMode_SchoolBell {
            get {
                return ResourceManager.GetString("GameMode_SchoolBell", resourceCulture);
            }
        }
        
        public static string GameMode_SchoolBell_4_Description {
            get {
                return ResourceManager.GetString("GameMode_SchoolBell_4_Description", resourceCulture);
            }
        }
        
        public static string GameMode_SchoolBell_4_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_SchoolBell_4_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_SchoolBell_4_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_SchoolBell_4_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_SchoolBell_4_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_SchoolBell_4_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_SchoolBell_4_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_SchoolBell_4_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_SchoolBell_4_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_SchoolBell_4_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_ShootingGallery {
            get {
                return ResourceManager.GetString("GameMode_ShootingGallery", resourceCulture);
            }
        }
        
        public static string GameMode_ShootingGallery_5_Description {
            get {
                return ResourceManager.GetString("GameMode_ShootingGallery_5_Description", resourceCulture);
            }
        }
        
        public static string GameMode_ShootingGalleryClassic {
            get {
                return ResourceManager.GetString("GameMode_ShootingGalleryClassic", resourceCulture);
            }
        }
        
        public static string GameMode_ShootingGalleryClassic_6_Description {
            get {
                return ResourceManager.GetString("GameMode_ShootingGalleryClassic_6_Description", resourceCulture);
            }
        }
        
        public static string GameMode_SimonSays {
            get {
                return ResourceManager.GetString("GameMode_SimonSays", resourceCulture);
            }
        }
        
        public static string GameMode_SimonSays_5_Description {
            get {
                return ResourceManager.GetString("GameMode_SimonSays_5_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Sniper {
            get {
                return ResourceManager.GetString("GameMode_Sniper", resourceCulture);
            }
        }
        
        public static string GameMode_Sniper_1_Description {
            get {
                return ResourceManager.GetString("GameMode_Sniper_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Sniper_1_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_Sniper_1_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_Sniper_1_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_Sniper_1_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_Sniper_1_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_Sniper_1_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_Sniper_1_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_Sniper_1_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab_1_Description {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab_1_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab_1_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab_1_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab_1_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab_1_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab_1_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab_1_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab_1_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab_1_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab_1_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab_1_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab_1_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab_1_Rule_7 {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab_1_Rule_7", resourceCulture);
            }
        }
        
        public static string GameMode_SupplyGrab_1_Rule_8 {
            get {
                return ResourceManager.GetString("GameMode_SupplyGrab_1_Rule_8", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT {
            get {
                return ResourceManager.GetString("GameMode_SWAT", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Description {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_0_1 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_0_1", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_0_2 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_0_2", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_0_3 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_0_3", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_0_4 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_0_4", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_5_10 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_5_10", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_5_11 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_5_11", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_5_12 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_5_12", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_5_6 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_5_6", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_5_7 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_5_7", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_5_8 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_5_8", resourceCulture);
            }
        }
        
        public static string GameMode_SWAT_1_Rule_5_9 {
            get {
                return ResourceManager.GetString("GameMode_SWAT_1_Rule_5_9", resourceCulture);
            }
        }
        
        public static string GameMode_Swat_4_Description {
            get {
                return ResourceManager.GetString("GameMode_Swat_4_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Swat_4_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_Swat_4_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_Swat_4_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_Swat_4_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_Swat_4_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_Swat_4_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_Swat_4_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_Swat_4_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_Swat_4_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_Swat_4_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_Swat_4_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_Swat_4_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_Swat_4_Rule_7 {
            get {
                return ResourceManager.GetString("GameMode_Swat_4_Rule_7", resourceCulture);
            }
        }
        
        public static string GameMode_Swat_4_Rule_8 {
            get {
                return ResourceManager.GetString("GameMode_Swat_4_Rule_8", resourceCulture);
            }
        }
        
        public static string GameMode_Swat_4_Rule_9 {
            get {
                return ResourceManager.GetString("GameMode_Swat_4_Rule_9", resourceCulture);
            }
        }
        
        public static string GameMode_TacticalAssault {
            get {
                return ResourceManager.GetString("GameMode_TacticalAssault", resourceCulture);
            }
        }
        
        public static string GameMode_TacticalAssault_5_Description {
            get {
                return ResourceManager.GetString("GameMode_TacticalAssault_5_Description", resourceCulture);
            }
        }
        
        public static string GameMode_TacticalCourse {
            get {
                return ResourceManager.GetString("GameMode_TacticalCourse", resourceCulture);
            }
        }
        
        public static string GameMode_TacticalCourse_5_Description {
            get {
                return ResourceManager.GetString("GameMode_TacticalCourse_5_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Team {
            get {
                return ResourceManager.GetString("GameMode_Team", resourceCulture);
            }
        }
        
        public static string GameMode_Team_8_Description {
            get {
                return ResourceManager.GetString("GameMode_Team_8_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Team_8_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_Team_8_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_Team_8_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_Team_8_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_TeamCombat {
            get {
                return ResourceManager.GetString("GameMode_TeamCombat", resourceCulture);
            }
        }
        
        public static string GameMode_TeamCombat_4_Description {
            get {
                return ResourceManager.GetString("GameMode_TeamCombat_4_Description", resourceCulture);
            }
        }
        
        public static string GameMode_TeamCombat_4_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_TeamCombat_4_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_TeamCombat_4_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_TeamCombat_4_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_TeamCombat_4_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_TeamCombat_4_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_TeamCombat_4_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_TeamCombat_4_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_TeamDeathmatch {
            get {
                return ResourceManager.GetString("GameMode_TeamDeathmatch", resourceCulture);
            }
        }
        
        public static string GameMode_TeamDeathmatch_1_Description {
            get {
                return ResourceManager.GetString("GameMode_TeamDeathmatch_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_TeamDeathmatch_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_TeamDeathmatch_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_TeamDeathmatch_1_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_TeamDeathmatch_1_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_TeamDeathmatch_1_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_TeamDeathmatch_1_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_TeamDeathmatch_1_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_TeamDeathmatch_1_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator {
            get {
                return ResourceManager.GetString("GameMode_Terminator", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Description {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_0_1 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_0_1", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_0_2 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_0_2", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_1_2 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_1_2", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_1_3 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_1_3", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_1_4 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_1_4", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_1_5 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_1_5", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_3_4 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_3_4", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_3_5 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_3_5", resourceCulture);
            }
        }
        
        public static string GameMode_Terminator_1_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_Terminator_1_Rule_6", resourceCulture);
            }
        }
        
        public static string GameMode_TestTraditional {
            get {
                return ResourceManager.GetString("GameMode_TestTraditional", resourceCulture);
            }
        }
        
        public static string GameMode_TestTraditional_8_Description {
            get {
                return ResourceManager.GetString("GameMode_TestTraditional_8_Description", resourceCulture);
            }
        }
        
        public static string GameMode_UBL {
            get {
                return ResourceManager.GetString("GameMode_UBL", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Description {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Rule_0 {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Rule_0", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Rule_0_1 {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Rule_0_1", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Rule_0_2 {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Rule_0_2", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Rule_0_3 {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Rule_0_3", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Rule_0_4 {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Rule_0_4", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Rule_5_6 {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Rule_5_6", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Rule_5_7 {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Rule_5_7", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Rule_5_8 {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Rule_5_8", resourceCulture);
            }
        }
        
        public static string GameMode_UBL_1_Rule_5_9 {
            get {
                return ResourceManager.GetString("GameMode_UBL_1_Rule_5_9", resourceCulture);
            }
        }
        
        public static string GameMode_WhackAMole {
            get {
                return ResourceManager.GetString("GameMode_WhackAMole", resourceCulture);
            }
        }
        
        public static string GameMode_WhackAMole_1_Description {
            get {
                return ResourceManager.GetString("GameMode_WhackAMole_1_Description", resourceCulture);
            }
        }
        
        public static string GameMode_WhackAMole_1_Rule_1 {
            get {
                return ResourceManager.GetString("GameMode_WhackAMole_1_Rule_1", resourceCulture);
            }
        }
        
        public static string GameMode_WhackAMole_1_Rule_2 {
            get {
                return ResourceManager.GetString("GameMode_WhackAMole_1_Rule_2", resourceCulture);
            }
        }
        
        public static string GameMode_WhackAMole_1_Rule_3 {
            get {
                return ResourceManager.GetString("GameMode_WhackAMole_1_Rule_3", resourceCulture);
            }
        }
        
        public static string GameMode_WhackAMole_1_Rule_4 {
            get {
                return ResourceManager.GetString("GameMode_WhackAMole_1_Rule_4", resourceCulture);
            }
        }
        
        public static string GameMode_WhackAMole_1_Rule_5 {
            get {
                return ResourceManager.GetString("GameMode_WhackAMole_1_Rule_5", resourceCulture);
            }
        }
        
        public static string GameMode_WhackAMole_1_Rule_6 {
            get {
                return ResourceManager.GetString("GameMode_WhackAMole_1_Rule_6", resourceCulture);
            }
        }
    }
}
