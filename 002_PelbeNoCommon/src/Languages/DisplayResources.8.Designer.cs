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
        
        /// <summary>
        ///   Looks up a localized string similar to Game Mode Team Attackers.
        /// </summary>
        public static string GameModeTeam_Attackers {
            get {
                return ResourceManager.GetString("GameModeTeam_Attackers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Game Mode Team Hackers.
        /// </summary>
        public static string GameModeTeam_Hackers {
            get {
                return ResourceManager.GetString("GameModeTeam_Hackers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gateway Payment Source.
        /// </summary>
        public static string GatewayPaymentSource {
            get {
                return ResourceManager.GetString("GatewayPaymentSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GBP.
        /// </summary>
        public static string GBP {
            get {
                return ResourceManager.GetString("GBP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gender.
        /// </summary>
        public static string Gender {
            get {
                return ResourceManager.GetString("Gender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        public static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General All Day Long Description.
        /// </summary>
        public static string GeneralAllDayLongDescription {
            get {
                return ResourceManager.GetString("GeneralAllDayLongDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General All Day Long Title.
        /// </summary>
        public static string GeneralAllDayLongTitle {
            get {
                return ResourceManager.GetString("GeneralAllDayLongTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Army Of One Description.
        /// </summary>
        public static string GeneralArmyOfOneDescription {
            get {
                return ResourceManager.GetString("GeneralArmyOfOneDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Army Of One Title.
        /// </summary>
        public static string GeneralArmyOfOneTitle {
            get {
                return ResourceManager.GetString("GeneralArmyOfOneTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Assassin Description.
        /// </summary>
        public static string GeneralAssassinDescription {
            get {
                return ResourceManager.GetString("GeneralAssassinDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Assassin Title.
        /// </summary>
        public static string GeneralAssassinTitle {
            get {
                return ResourceManager.GetString("GeneralAssassinTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Be My Valentine Description.
        /// </summary>
        public static string GeneralBeMyValentineDescription {
            get {
                return ResourceManager.GetString("GeneralBeMyValentineDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Be My Valentine Title.
        /// </summary>
        public static string GeneralBeMyValentineTitle {
            get {
                return ResourceManager.GetString("GeneralBeMyValentineTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Christmas Description.
        /// </summary>
        public static string GeneralChristmasDescription {
            get {
                return ResourceManager.GetString("GeneralChristmasDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Christmas Title.
        /// </summary>
        public static string GeneralChristmasTitle {
            get {
                return ResourceManager.GetString("GeneralChristmasTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Cock Your Glock Description.
        /// </summary>
        public static string GeneralCockYourGlockDescription {
            get {
                return ResourceManager.GetString("GeneralCockYourGlockDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Cock Your Glock Title.
        /// </summary>
        public static string GeneralCockYourGlockTitle {
            get {
                return ResourceManager.GetString("GeneralCockYourGlockTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Discount Double Check Description.
        /// </summary>
        public static string GeneralDiscountDoubleCheckDescription {
            get {
                return ResourceManager.GetString("GeneralDiscountDoubleCheckDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Discount Double Check Title.
        /// </summary>
        public static string GeneralDiscountDoubleCheckTitle {
            get {
                return ResourceManager.GetString("GeneralDiscountDoubleCheckTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Dog Days Of Summer Description.
        /// </summary>
        public static string GeneralDogDaysOfSummerDescription {
            get {
                return ResourceManager.GetString("GeneralDogDaysOfSummerDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Dog Days Of Summer Title.
        /// </summary>
        public static string GeneralDogDaysOfSummerTitle {
            get {
                return ResourceManager.GetString("GeneralDogDaysOfSummerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Fathers Day Description.
        /// </summary>
        public static string GeneralFathersDayDescription {
            get {
                return ResourceManager.GetString("GeneralFathersDayDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Fathers Day Title.
        /// </summary>
        public static string GeneralFathersDayTitle {
            get {
                return ResourceManager.GetString("GeneralFathersDayTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Grim Reaper Description.
        /// </summary>
        public static string GeneralGrimReaperDescription {
            get {
                return ResourceManager.GetString("GeneralGrimReaperDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Grim Reaper Title.
        /// </summary>
        public static string GeneralGrimReaperTitle {
            get {
                return ResourceManager.GetString("GeneralGrimReaperTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Halloween Description.
        /// </summary>
        public static string GeneralHalloweenDescription {
            get {
                return ResourceManager.GetString("GeneralHalloweenDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Halloween Title.
        /// </summary>
        public static string GeneralHalloweenTitle {
            get {
                return ResourceManager.GetString("GeneralHalloweenTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Im Staying Alive Description.
        /// </summary>
        public static string GeneralImStayingAliveDescription {
            get {
                return ResourceManager.GetString("GeneralImStayingAliveDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Im Staying Alive Title.
        /// </summary>
        public static string GeneralImStayingAliveTitle {
            get {
                return ResourceManager.GetString("GeneralImStayingAliveTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Independence Day Description.
        /// </summary>
        public static string GeneralIndependenceDayDescription {
            get {
                return ResourceManager.GetString("GeneralIndependenceDayDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Independence Day Title.
        /// </summary>
        public static string GeneralIndependenceDayTitle {
            get {
                return ResourceManager.GetString("GeneralIndependenceDayTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Internet Master Description.
        /// </summary>
        public static string GeneralInternetMasterDescription {
            get {
                return ResourceManager.GetString("GeneralInternetMasterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Internet Master Title.
        /// </summary>
        public static string GeneralInternetMasterTitle {
            get {
                return ResourceManager.GetString("GeneralInternetMasterTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Jedi Master Description.
        /// </summary>
        public static string GeneralJediMasterDescription {
            get {
                return ResourceManager.GetString("GeneralJediMasterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Jedi Master Title.
        /// </summary>
        public static string GeneralJediMasterTitle {
            get {
                return ResourceManager.GetString("GeneralJediMasterTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Join The Ranks Description.
        /// </summary>
        public static string GeneralJoinTheRanksDescription {
            get {
                return ResourceManager.GetString("GeneralJoinTheRanksDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Join The Ranks Title.
        /// </summary>
        public static string GeneralJoinTheRanksTitle {
            get {
                return ResourceManager.GetString("GeneralJoinTheRanksTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 10000 Description.
        /// </summary>
        public static string GeneralKill10000Description {
            get {
                return ResourceManager.GetString("GeneralKill10000Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 10000 Title.
        /// </summary>
        public static string GeneralKill10000Title {
            get {
                return ResourceManager.GetString("GeneralKill10000Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 1000 Description.
        /// </summary>
        public static string GeneralKill1000Description {
            get {
                return ResourceManager.GetString("GeneralKill1000Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 1000 Title.
        /// </summary>
        public static string GeneralKill1000Title {
            get {
                return ResourceManager.GetString("GeneralKill1000Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 100 Description.
        /// </summary>
        public static string GeneralKill100Description {
            get {
                return ResourceManager.GetString("GeneralKill100Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 100 Title.
        /// </summary>
        public static string GeneralKill100Title {
            get {
                return ResourceManager.GetString("GeneralKill100Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 2500 Description.
        /// </summary>
        public static string GeneralKill2500Description {
            get {
                return ResourceManager.GetString("GeneralKill2500Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 2500 Title.
        /// </summary>
        public static string GeneralKill2500Title {
            get {
                return ResourceManager.GetString("GeneralKill2500Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 5000 Description.
        /// </summary>
        public static string GeneralKill5000Description {
            get {
                return ResourceManager.GetString("GeneralKill5000Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 5000 Title.
        /// </summary>
        public static string GeneralKill5000Title {
            get {
                return ResourceManager.GetString("GeneralKill5000Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 500 Description.
        /// </summary>
        public static string GeneralKill500Description {
            get {
                return ResourceManager.GetString("GeneralKill500Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Kill 500 Title.
        /// </summary>
        public static string GeneralKill500Title {
            get {
                return ResourceManager.GetString("GeneralKill500Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Level 10 Description.
        /// </summary>
        public static string GeneralLevel10Description {
            get {
                return ResourceManager.GetString("GeneralLevel10Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Level 10 Title.
        /// </summary>
        public static string GeneralLevel10Title {
            get {
                return ResourceManager.GetString("GeneralLevel10Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Level 20 Description.
        /// </summary>
        public static string GeneralLevel20Description {
            get {
                return ResourceManager.GetString("GeneralLevel20Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Level 20 Title.
        /// </summary>
        public static string GeneralLevel20Title {
            get {
                return ResourceManager.GetString("GeneralLevel20Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Level 30 Description.
        /// </summary>
        public static string GeneralLevel30Description {
            get {
                return ResourceManager.GetString("GeneralLevel30Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Level 30 Title.
        /// </summary>
        public static string GeneralLevel30Title {
            get {
                return ResourceManager.GetString("GeneralLevel30Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Level 40 Description.
        /// </summary>
        public static string GeneralLevel40Description {
            get {
                return ResourceManager.GetString("GeneralLevel40Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Level 40 Title.
        /// </summary>
        public static string GeneralLevel40Title {
            get {
                return ResourceManager.GetString("GeneralLevel40Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Level 50 Description.
        /// </summary>
        public static string GeneralLevel50Description {
            get {
                return ResourceManager.GetString("GeneralLevel50Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Level 50 Title.
        /// </summary>
        public static string GeneralLevel50Title {
            get {
                return ResourceManager.GetString("GeneralLevel50Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General License To Chill Description.
        /// </summary>
        public static string GeneralLicenseToChillDescription {
            get {
                return ResourceManager.GetString("GeneralLicenseToChillDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General License To Chill Title.
        /// </summary>
        public static string GeneralLicenseToChillTitle {
            get {
                return ResourceManager.GetString("GeneralLicenseToChillTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Like A Boss Description.
        /// </summary>
        public static string GeneralLikeABossDescription {
            get {
                return ResourceManager.GetString("GeneralLikeABossDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Like A Boss Title.
        /// </summary>
        public static string GeneralLikeABossTitle {
            get {
                return ResourceManager.GetString("GeneralLikeABossTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Lucky Description.
        /// </summary>
        public static string GeneralLuckyDescription {
            get {
                return ResourceManager.GetString("GeneralLuckyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Lucky Title.
        /// </summary>
        public static string GeneralLuckyTitle {
            get {
                return ResourceManager.GetString("GeneralLuckyTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General M4 Kill Club Description.
        /// </summary>
        public static string GeneralM4KillClubDescription {
            get {
                return ResourceManager.GetString("GeneralM4KillClubDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General M4 Kill Club Title.
        /// </summary>
        public static string GeneralM4KillClubTitle {
            get {
                return ResourceManager.GetString("GeneralM4KillClubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Marathon Man Description.
        /// </summary>
        public static string GeneralMarathonManDescription {
            get {
                return ResourceManager.GetString("GeneralMarathonManDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Marathon Man Master Description.
        /// </summary>
        public static string GeneralMarathonManMasterDescription {
            get {
                return ResourceManager.GetString("GeneralMarathonManMasterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Marathon Man Master Title.
        /// </summary>
        public static string GeneralMarathonManMasterTitle {
            get {
                return ResourceManager.GetString("GeneralMarathonManMasterTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Marathon Man Title.
        /// </summary>
        public static string GeneralMarathonManTitle {
            get {
                return ResourceManager.GetString("GeneralMarathonManTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General May The Force Be With You Description.
        /// </summary>
        public static string GeneralMayTheForceBeWithYouDescription {
            get {
                return ResourceManager.GetString("GeneralMayTheForceBeWithYouDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General May The Force Be With You Title.
        /// </summary>
        public static string GeneralMayTheForceBeWithYouTitle {
            get {
                return ResourceManager.GetString("GeneralMayTheForceBeWithYouTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Memorial Day Description.
        /// </summary>
        public static string GeneralMemorialDayDescription {
            get {
                return ResourceManager.GetString("GeneralMemorialDayDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Memorial Day Title.
        /// </summary>
        public static string GeneralMemorialDayTitle {
            get {
                return ResourceManager.GetString("GeneralMemorialDayTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Mothers Day Description.
        /// </summary>
        public static string GeneralMothersDayDescription {
            get {
                return ResourceManager.GetString("GeneralMothersDayDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Mothers Day Title.
        /// </summary>
        public static string GeneralMothersDayTitle {
            get {
                return ResourceManager.GetString("GeneralMothersDayTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Safety In Numbers Description.
        /// </summary>
        public static string GeneralSafetyInNumbersDescription {
            get {
                return ResourceManager.GetString("GeneralSafetyInNumbersDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Safety In Numbers Title.
        /// </summary>
        public static string GeneralSafetyInNumbersTitle {
            get {
                return ResourceManager.GetString("GeneralSafetyInNumbersTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Saw Kill Club Description.
        /// </summary>
        public static string GeneralSawKillClubDescription {
            get {
                return ResourceManager.GetString("GeneralSawKillClubDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Saw Kill Club Title.
        /// </summary>
        public static string GeneralSawKillClubTitle {
            get {
                return ResourceManager.GetString("GeneralSawKillClubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Say My Name Description.
        /// </summary>
        public static string GeneralSayMyNameDescription {
            get {
                return ResourceManager.GetString("GeneralSayMyNameDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Say My Name Title.
        /// </summary>
        public static string GeneralSayMyNameTitle {
            get {
                return ResourceManager.GetString("GeneralSayMyNameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Score 1000000 Description.
        /// </summary>
        public static string GeneralScore1000000Description {
            get {
                return ResourceManager.GetString("GeneralScore1000000Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Score 1000000 Title.
        /// </summary>
        public static string GeneralScore1000000Title {
            get {
                return ResourceManager.GetString("GeneralScore1000000Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Sharpshooter Description.
        /// </summary>
        public static string GeneralSharpshooterDescription {
            get {
                return ResourceManager.GetString("GeneralSharpshooterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Sharpshooter Title.
        /// </summary>
        public static string GeneralSharpshooterTitle {
            get {
                return ResourceManager.GetString("GeneralSharpshooterTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Shotgun Kill Club Description.
        /// </summary>
        public static string GeneralShotgunKillClubDescription {
            get {
                return ResourceManager.GetString("GeneralShotgunKillClubDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Shotgun Kill Club Title.
        /// </summary>
        public static string GeneralShotgunKillClubTitle {
            get {
                return ResourceManager.GetString("GeneralShotgunKillClubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Sith Lord Description.
        /// </summary>
        public static string GeneralSithLordDescription {
            get {
                return ResourceManager.GetString("GeneralSithLordDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Sith Lord Title.
        /// </summary>
        public static string GeneralSithLordTitle {
            get {
                return ResourceManager.GetString("GeneralSithLordTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Smg Kill Club Description.
        /// </summary>
        public static string GeneralSmgKillClubDescription {
            get {
                return ResourceManager.GetString("GeneralSmgKillClubDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Smg Kill Club Title.
        /// </summary>
        public static string GeneralSmgKillClubTitle {
            get {
                return ResourceManager.GetString("GeneralSmgKillClubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Solrotra 10 Year Anniversary Description.
        /// </summary>
        public static string GeneralSolrotra10YearAnniversaryDescription {
            get {
                return ResourceManager.GetString("GeneralSolrotra10YearAnniversaryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Solrotra 10 Year Anniversary Title.
        /// </summary>
        public static string GeneralSolrotra10YearAnniversaryTitle {
            get {
                return ResourceManager.GetString("GeneralSolrotra10YearAnniversaryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Spring Fling Description.
        /// </summary>
        public static string GeneralSpringFlingDescription {
            get {
                return ResourceManager.GetString("GeneralSpringFlingDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Spring Fling Title.
        /// </summary>
        public static string GeneralSpringFlingTitle {
            get {
                return ResourceManager.GetString("GeneralSpringFlingTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Stranger Weekend Description.
        /// </summary>
        public static string GeneralStrangerWeekendDescription {
            get {
                return ResourceManager.GetString("GeneralStrangerWeekendDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Stranger Weekend Title.
        /// </summary>
        public static string GeneralStrangerWeekendTitle {
            get {
                return ResourceManager.GetString("GeneralStrangerWeekendTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 10000 Description.
        /// </summary>
        public static string GeneralTag10000Description {
            get {
                return ResourceManager.GetString("GeneralTag10000Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 10000 Title.
        /// </summary>
        public static string GeneralTag10000Title {
            get {
                return ResourceManager.GetString("GeneralTag10000Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 1000 Description.
        /// </summary>
        public static string GeneralTag1000Description {
            get {
                return ResourceManager.GetString("GeneralTag1000Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 1000 Title.
        /// </summary>
        public static string GeneralTag1000Title {
            get {
                return ResourceManager.GetString("GeneralTag1000Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 100 Description.
        /// </summary>
        public static string GeneralTag100Description {
            get {
                return ResourceManager.GetString("GeneralTag100Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 100 Title.
        /// </summary>
        public static string GeneralTag100Title {
            get {
                return ResourceManager.GetString("GeneralTag100Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 2500 Description.
        /// </summary>
        public static string GeneralTag2500Description {
            get {
                return ResourceManager.GetString("GeneralTag2500Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 2500 Title.
        /// </summary>
        public static string GeneralTag2500Title {
            get {
                return ResourceManager.GetString("GeneralTag2500Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 5000 Description.
        /// </summary>
        public static string GeneralTag5000Description {
            get {
                return ResourceManager.GetString("GeneralTag5000Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 5000 Title.
        /// </summary>
        public static string GeneralTag5000Title {
            get {
                return ResourceManager.GetString("GeneralTag5000Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 500 Description.
        /// </summary>
        public static string GeneralTag500Description {
            get {
                return ResourceManager.GetString("GeneralTag500Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Tag 500 Title.
        /// </summary>
        public static string GeneralTag500Title {
            get {
                return ResourceManager.GetString("GeneralTag500Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Thanksgiving Description.
        /// </summary>
        public static string GeneralThanksgivingDescription {
            get {
                return ResourceManager.GetString("GeneralThanksgivingDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Thanksgiving Title.
        /// </summary>
        public static string GeneralThanksgivingTitle {
            get {
                return ResourceManager.GetString("GeneralThanksgivingTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General The Force Is Strong Description.
        /// </summary>
        public static string GeneralTheForceIsStrongDescription {
            get {
                return ResourceManager.GetString("GeneralTheForceIsStrongDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General The Force Is Strong Title.
        /// </summary>
        public static string GeneralTheForceIsStrongTitle {
            get {
                return ResourceManager.GetString("GeneralTheForceIsStrongTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General The Shocker Description.
        /// </summary>
        public static string GeneralTheShockerDescription {
            get {
                return ResourceManager.GetString("GeneralTheShockerDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General The Shocker Title.
        /// </summary>
        public static string GeneralTheShockerTitle {
            get {
                return ResourceManager.GetString("GeneralTheShockerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General To Dye For Description.
        /// </summary>
        public static string GeneralToDyeForDescription {
            get {
                return ResourceManager.GetString("GeneralToDyeForDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General To Dye For Title.
        /// </summary>
        public static string GeneralToDyeForTitle {
            get {
                return ResourceManager.GetString("GeneralToDyeForTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Winter Is Coming Description.
        /// </summary>
        public static string GeneralWinterIsComingDescription {
            get {
                return ResourceManager.GetString("GeneralWinterIsComingDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Winter Is Coming Title.
        /// </summary>
        public static string GeneralWinterIsComingTitle {
            get {
                return ResourceManager.GetString("GeneralWinterIsComingTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Zombie Hunter Description.
        /// </summary>
        public static string GeneralZombieHunterDescription {
            get {
                return ResourceManager.GetString("GeneralZombieHunterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General Zombie Hunter Title.
        /// </summary>
        public static string GeneralZombieHunterTitle {
            get {
                return ResourceManager.GetString("GeneralZombieHunterTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generic Separator.
        /// </summary>
        public static string GenericSeparator {
            get {
                return ResourceManager.GetString("GenericSeparator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting Started.
        /// </summary>
        public static string GettingStarted {
            get {
                return ResourceManager.GetString("GettingStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gift Card.
        /// </summary>
        public static string GiftCard {
            get {
                return ResourceManager.GetString("GiftCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gift Card Code Placeholder.
        /// </summary>
        public static string GiftCardCodePlaceholder {
            get {
                return ResourceManager.GetString("GiftCardCodePlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gift Card Not Found.
        /// </summary>
        public static string GiftCardNotFound {
            get {
                return ResourceManager.GetString("GiftCardNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gift Card Refund.
        /// </summary>
        public static string GiftCardRefund {
            get {
                return ResourceManager.GetString("GiftCardRefund", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gift Ticket.
        /// </summary>
        public static string GiftTicket {
            get {
                return ResourceManager.GetString("GiftTicket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Data.
        /// </summary>
        public static string GlobalData {
            get {
                return ResourceManager.GetString("GlobalData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Global Settings.
        /// </summary>
        public static string GlobalSettings {
            get {
                return ResourceManager.GetString("GlobalSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Google Api Secret.
        /// </summary>
        public static string GoogleApiSecret {
            get {
                return ResourceManager.GetString("GoogleApiSecret", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Google Tag Id.
        /// </summary>
        public static string GoogleTagId {
            get {
                return ResourceManager.GetString("GoogleTagId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Got Blown Up.
        /// </summary>
        public static string GotBlownUp {
            get {
                return ResourceManager.GetString("GotBlownUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Add.
        /// </summary>
        public static string GroupAdd {
            get {
                return ResourceManager.GetString("GroupAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Delete.
        /// </summary>
        public static string GroupDelete {
            get {
                return ResourceManager.GetString("GroupDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Discount.
        /// </summary>
        public static string GroupDiscount {
            get {
                return ResourceManager.GetString("GroupDiscount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Groupon.
        /// </summary>
        public static string Groupon {
            get {
                return ResourceManager.GetString("Groupon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group Update.
        /// </summary>
        public static string GroupUpdate {
            get {
                return ResourceManager.GetString("GroupUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guest Email Required.
        /// </summary>
        public static string GuestEmailRequired {
            get {
                return ResourceManager.GetString("GuestEmailRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guest Phone Required.
        /// </summary>
        public static string GuestPhoneRequired {
            get {
                return ResourceManager.GetString("GuestPhoneRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guest User.
        /// </summary>
        public static string GuestUser {
            get {
                return ResourceManager.GetString("GuestUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gun Output Mode Individual.
        /// </summary>
        public static string GunOutputModeIndividual {
            get {
                return ResourceManager.GetString("GunOutputModeIndividual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gun Output Mode Indoor.
        /// </summary>
        public static string GunOutputModeIndoor {
            get {
                return ResourceManager.GetString("GunOutputModeIndoor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gun Output Mode Outdoor.
        /// </summary>
        public static string GunOutputModeOutdoor {
            get {
                return ResourceManager.GetString("GunOutputModeOutdoor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gun Sensor.
        /// </summary>
        public static string GunSensor {
            get {
                return ResourceManager.GetString("GunSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hacker.
        /// </summary>
        public static string Hacker {
            get {
                return ResourceManager.GetString("Hacker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hacker Description.
        /// </summary>
        public static string HackerDescription {
            get {
                return ResourceManager.GetString("HackerDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hacker Message Format.
        /// </summary>
        public static string HackerMessageFormat {
            get {
                return ResourceManager.GetString("HackerMessageFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hacker Takeovers.
        /// </summary>
        public static string HackerTakeovers {
            get {
                return ResourceManager.GetString("HackerTakeovers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Halloween.
        /// </summary>
        public static string Halloween {
            get {
                return ResourceManager.GetString("Halloween", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hard.
        /// </summary>
        public static string Hard {
            get {
                return ResourceManager.GetString("Hard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Has One Person Limit.
        /// </summary>
        public static string HasOnePersonLimit {
            get {
                return ResourceManager.GetString("HasOnePersonLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Have A Bad Survey Review.
        /// </summary>
        public static string HaveABadSurveyReview {
            get {
                return ResourceManager.GetString("HaveABadSurveyReview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Have A Future Session.
        /// </summary>
        public static string HaveAFutureSession {
            get {
                return ResourceManager.GetString("HaveAFutureSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Have An Elite Membership.
        /// </summary>
        public static string HaveAnEliteMembership {
            get {
                return ResourceManager.GetString("HaveAnEliteMembership", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Head.
        /// </summary>
        public static string Head {
            get {
                return ResourceManager.GetString("Head", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Headshots.
        /// </summary>
        public static string Headshots {
            get {
                return ResourceManager.GetString("Headshots", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Healed By Message.
        /// </summary>
        public static string HealedByMessage {
            get {
                return ResourceManager.GetString("HealedByMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Healed Message.
        /// </summary>
        public static string HealedMessage {
            get {
                return ResourceManager.GetString("HealedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Healed Summary Message {0} {1} {2}.
        /// </summary>
        public static string HealedSummaryMessage {
            get {
                return ResourceManager.GetString("HealedSummaryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Health Stat {0}.
        /// </summary>
        public static string HealthStat {
            get {
                return ResourceManager.GetString("HealthStat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hear About Us.
        /// </summary>
        public static string HearAboutUs {
            get {
                return ResourceManager.GetString("HearAboutUs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heartland.
        /// </summary>
        public static string Heartland {
            get {
                return ResourceManager.GetString("Heartland", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells.
        /// </summary>
        public static string HellsBells {
            get {
                return ResourceManager.GetString("HellsBells", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Bring The Rain Description.
        /// </summary>
        public static string HellsBellsBringTheRainDescription {
            get {
                return ResourceManager.GetString("HellsBellsBringTheRainDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Bring The Rain Title.
        /// </summary>
        public static string HellsBellsBringTheRainTitle {
            get {
                return ResourceManager.GetString("HellsBellsBringTheRainTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Description.
        /// </summary>
        public static string HellsBellsDescription {
            get {
                return ResourceManager.GetString("HellsBellsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Let It Ring Description.
        /// </summary>
        public static string HellsBellsLetItRingDescription {
            get {
                return ResourceManager.GetString("HellsBellsLetItRingDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Let It Ring Title.
        /// </summary>
        public static string HellsBellsLetItRingTitle {
            get {
                return ResourceManager.GetString("HellsBellsLetItRingTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Mvp Description.
        /// </summary>
        public static string HellsBellsMvpDescription {
            get {
                return ResourceManager.GetString("HellsBellsMvpDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Mvp Title.
        /// </summary>
        public static string HellsBellsMvpTitle {
            get {
                return ResourceManager.GetString("HellsBellsMvpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Saved By The Bell Description.
        /// </summary>
        public static string HellsBellsSavedByTheBellDescription {
            get {
                return ResourceManager.GetString("HellsBellsSavedByTheBellDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Saved By The Bell Title.
        /// </summary>
        public static string HellsBellsSavedByTheBellTitle {
            get {
                return ResourceManager.GetString("HellsBellsSavedByTheBellTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Veteran Description.
        /// </summary>
        public static string HellsBellsVeteranDescription {
            get {
                return ResourceManager.GetString("HellsBellsVeteranDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Veteran Title.
        /// </summary>
        public static string HellsBellsVeteranTitle {
            get {
                return ResourceManager.GetString("HellsBellsVeteranTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Victory Description.
        /// </summary>
        public static string HellsBellsVictoryDescription {
            get {
                return ResourceManager.GetString("HellsBellsVictoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hells Bells Victory Title.
        /// </summary>
        public static string HellsBellsVictoryTitle {
            get {
                return ResourceManager.GetString("HellsBellsVictoryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hero Blast.
        /// </summary>
        public static string HeroBlast {
            get {
                return ResourceManager.GetString("HeroBlast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hidden.
        /// </summary>
        public static string Hidden {
            get {
                return ResourceManager.GetString("Hidden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide Navigation.
        /// </summary>
        public static string HideNavigation {
            get {
                return ResourceManager.GetString("HideNavigation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide Zero Pricing.
        /// </summary>
        public static string HideZeroPricing {
            get {
                return ResourceManager.GetString("HideZeroPricing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High Visibility.
        /// </summary>
        public static string HighVisibility {
            get {
                return ResourceManager.GetString("HighVisibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High Volume Description.
        /// </summary>
        public static string HighVolumeDescription {
            get {
                return ResourceManager.GetString("HighVolumeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hit.
        /// </summary>
        public static string Hit {
            get {
                return ResourceManager.GetString("Hit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home Location.
        /// </summary>
        public static string HomeLocation {
            get {
                return ResourceManager.GetString("HomeLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hostage.
        /// </summary>
        public static string Hostage {
            get {
                return ResourceManager.GetString("Hostage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games.
        /// </summary>
        public static string HungerGames {
            get {
                return ResourceManager.GetString("HungerGames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Mission Description.
        /// </summary>
        public static string HungerGamesMissionDescription {
            get {
                return ResourceManager.GetString("HungerGamesMissionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Mvp Description.
        /// </summary>
        public static string HungerGamesMvpDescription {
            get {
                return ResourceManager.GetString("HungerGamesMvpDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Mvp Title.
        /// </summary>
        public static string HungerGamesMvpTitle {
            get {
                return ResourceManager.GetString("HungerGamesMvpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Quick Supply Description.
        /// </summary>
        public static string HungerGamesQuickSupplyDescription {
            get {
                return ResourceManager.GetString("HungerGamesQuickSupplyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Quick Supply Title.
        /// </summary>
        public static string HungerGamesQuickSupplyTitle {
            get {
                return ResourceManager.GetString("HungerGamesQuickSupplyTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Slow And Steady Description.
        /// </summary>
        public static string HungerGamesSlowAndSteadyDescription {
            get {
                return ResourceManager.GetString("HungerGamesSlowAndSteadyDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Slow And Steady Title.
        /// </summary>
        public static string HungerGamesSlowAndSteadyTitle {
            get {
                return ResourceManager.GetString("HungerGamesSlowAndSteadyTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Veteran Description.
        /// </summary>
        public static string HungerGamesVeteranDescription {
            get {
                return ResourceManager.GetString("HungerGamesVeteranDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Veteran Title.
        /// </summary>
        public static string HungerGamesVeteranTitle {
            get {
                return ResourceManager.GetString("HungerGamesVeteranTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Victory Description.
        /// </summary>
        public static string HungerGamesVictoryDescription {
            get {
                return ResourceManager.GetString("HungerGamesVictoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hunger Games Victory Title.
        /// </summary>
        public static string HungerGamesVictoryTitle {
            get {
                return ResourceManager.GetString("HungerGamesVictoryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ice.
        /// </summary>
        public static string Ice {
            get {
                return ResourceManager.GetString("Ice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ICE Mode.
        /// </summary>
        public static string ICEMode {
            get {
                return ResourceManager.GetString("ICEMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Players.
        /// </summary>
        public static string IncludePlayers {
            get {
                return ResourceManager.GetString("IncludePlayers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Individual.
        /// </summary>
        public static string Individual {
            get {
                return ResourceManager.GetString("Individual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected.
        /// </summary>
        public static string Infected {
            get {
                return ResourceManager.GetString("Infected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Description.
        /// </summary>
        public static string InfectedDescription {
            get {
                return ResourceManager.GetString("InfectedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Dont Open Dead Inside Description.
        /// </summary>
        public static string InfectedDontOpenDeadInsideDescription {
            get {
                return ResourceManager.GetString("InfectedDontOpenDeadInsideDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Dont Open Dead Inside Title.
        /// </summary>
        public static string InfectedDontOpenDeadInsideTitle {
            get {
                return ResourceManager.GetString("InfectedDontOpenDeadInsideTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Lone Survivor Description.
        /// </summary>
        public static string InfectedLoneSurvivorDescription {
            get {
                return ResourceManager.GetString("InfectedLoneSurvivorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Lone Survivor Title.
        /// </summary>
        public static string InfectedLoneSurvivorTitle {
            get {
                return ResourceManager.GetString("InfectedLoneSurvivorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Mvp Description.
        /// </summary>
        public static string InfectedMvpDescription {
            get {
                return ResourceManager.GetString("InfectedMvpDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Mvp Title.
        /// </summary>
        public static string InfectedMvpTitle {
            get {
                return ResourceManager.GetString("InfectedMvpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected My Boom Stick Description.
        /// </summary>
        public static string InfectedMyBoomStickDescription {
            get {
                return ResourceManager.GetString("InfectedMyBoomStickDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected My Boom Stick Title.
        /// </summary>
        public static string InfectedMyBoomStickTitle {
            get {
                return ResourceManager.GetString("InfectedMyBoomStickTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Patient Zero Description.
        /// </summary>
        public static string InfectedPatientZeroDescription {
            get {
                return ResourceManager.GetString("InfectedPatientZeroDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Patient Zero Title.
        /// </summary>
        public static string InfectedPatientZeroTitle {
            get {
                return ResourceManager.GetString("InfectedPatientZeroTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected The End Is Nigh Description.
        /// </summary>
        public static string InfectedTheEndIsNighDescription {
            get {
                return ResourceManager.GetString("InfectedTheEndIsNighDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected The End Is Nigh Title.
        /// </summary>
        public static string InfectedTheEndIsNighTitle {
            get {
                return ResourceManager.GetString("InfectedTheEndIsNighTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected This Is My Crew Description.
        /// </summary>
        public static string InfectedThisIsMyCrewDescription {
            get {
                return ResourceManager.GetString("InfectedThisIsMyCrewDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected This Is My Crew Title.
        /// </summary>
        public static string InfectedThisIsMyCrewTitle {
            get {
                return ResourceManager.GetString("InfectedThisIsMyCrewTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Veteran Description.
        /// </summary>
        public static string InfectedVeteranDescription {
            get {
                return ResourceManager.GetString("InfectedVeteranDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Veteran Title.
        /// </summary>
        public static string InfectedVeteranTitle {
            get {
                return ResourceManager.GetString("InfectedVeteranTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Victory Description.
        /// </summary>
        public static string InfectedVictoryDescription {
            get {
                return ResourceManager.GetString("InfectedVictoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Infected Victory Title.
        /// </summary>
        public static string InfectedVictoryTitle {
            get {
                return ResourceManager.GetString("InfectedVictoryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In Game.
        /// </summary>
        public static string InGame {
            get {
                return ResourceManager.GetString("InGame", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inital Cost.
        /// </summary>
        public static string InitalCost {
            get {
                return ResourceManager.GetString("InitalCost", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inital Length.
        /// </summary>
        public static string InitalLength {
            get {
                return ResourceManager.GetString("InitalLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initializing.
        /// </summary>
        public static string Initializing {
            get {
                return ResourceManager.GetString("Initializing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internal Notes.
        /// </summary>
        public static string InternalNotes {
            get {
                return ResourceManager.GetString("InternalNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internet Search.
        /// </summary>
        public static string InternetSearch {
            get {
                return ResourceManager.GetString("InternetSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Manager Code.
        /// </summary>
        public static string InvalidManagerCode {
            get {
                return ResourceManager.GetString("InvalidManagerCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Username Password.
        /// </summary>
        public static string InvalidUsernamePassword {
            get {
                return ResourceManager.GetString("InvalidUsernamePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invictus.
        /// </summary>
        public static string Invictus {
            get {
                return ResourceManager.GetString("Invictus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir Bandolier.
        /// </summary>
        public static string irBandolier {
            get {
                return ResourceManager.GetString("irBandolier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir Gaming Pistol.
        /// </summary>
        public static string irGamingPistol {
            get {
                return ResourceManager.GetString("irGamingPistol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir Gernade.
        /// </summary>
        public static string irGernade {
            get {
                return ResourceManager.GetString("irGernade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir Grenade.
        /// </summary>
        public static string irGrenade {
            get {
                return ResourceManager.GetString("irGrenade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir Headband.
        /// </summary>
        public static string irHeadband {
            get {
                return ResourceManager.GetString("irHeadband", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir M4.
        /// </summary>
        public static string irM4 {
            get {
                return ResourceManager.GetString("irM4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IRM4 785 nm.
        /// </summary>
        public static string IRM4_785nm {
            get {
                return ResourceManager.GetString("IRM4_785nm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir M4 Gen 2.
        /// </summary>
        public static string irM4Gen2 {
            get {
                return ResourceManager.GetString("irM4Gen2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir Pistol.
        /// </summary>
        public static string irPistol {
            get {
                return ResourceManager.GetString("irPistol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir Pistol 785 nm.
        /// </summary>
        public static string irPistol_785nm {
            get {
                return ResourceManager.GetString("irPistol_785nm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir Pistol Gaming 785 nm.
        /// </summary>
        public static string irPistolGaming_785nm {
            get {
                return ResourceManager.GetString("irPistolGaming_785nm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IRSAW.
        /// </summary>
        public static string IRSAW {
            get {
                return ResourceManager.GetString("IRSAW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IR Shotgun.
        /// </summary>
        public static string IRShotgun {
            get {
                return ResourceManager.GetString("IRShotgun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IRSMG.
        /// </summary>
        public static string IRSMG {
            get {
                return ResourceManager.GetString("IRSMG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ir Tactical.
        /// </summary>
        public static string IrTactical {
            get {
                return ResourceManager.GetString("IrTactical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IR Target Wired.
        /// </summary>
        public static string IRTargetWired {
            get {
                return ResourceManager.GetString("IRTargetWired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ir Vest.
        /// </summary>
        public static string irVest {
            get {
                return ResourceManager.GetString("irVest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Coupon Allowed.
        /// </summary>
        public static string IsCouponAllowed {
            get {
                return ResourceManager.GetString("IsCouponAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Google Tracking Enabled.
        /// </summary>
        public static string IsGoogleTrackingEnabled {
            get {
                return ResourceManager.GetString("IsGoogleTrackingEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Meta Tracking Enabled.
        /// </summary>
        public static string IsMetaTrackingEnabled {
            get {
                return ResourceManager.GetString("IsMetaTrackingEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Online Allowed.
        /// </summary>
        public static string IsOnlineAllowed {
            get {
                return ResourceManager.GetString("IsOnlineAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break.
        /// </summary>
        public static string JailBreak {
            get {
                return ResourceManager.GetString("JailBreak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Brawl In The Yard Description.
        /// </summary>
        public static string JailBreakBrawlInTheYardDescription {
            get {
                return ResourceManager.GetString("JailBreakBrawlInTheYardDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Brawl In The Yard Title.
        /// </summary>
        public static string JailBreakBrawlInTheYardTitle {
            get {
                return ResourceManager.GetString("JailBreakBrawlInTheYardTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Busted Description.
        /// </summary>
        public static string JailBreakBustedDescription {
            get {
                return ResourceManager.GetString("JailBreakBustedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Busted Title.
        /// </summary>
        public static string JailBreakBustedTitle {
            get {
                return ResourceManager.GetString("JailBreakBustedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Description.
        /// </summary>
        public static string JailBreakDescription {
            get {
                return ResourceManager.GetString("JailBreakDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jailbreak Escape.
        /// </summary>
        public static string JailbreakEscape {
            get {
                return ResourceManager.GetString("JailbreakEscape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Hill Tower Description.
        /// </summary>
        public static string JailBreakHillTowerDescription {
            get {
                return ResourceManager.GetString("JailBreakHillTowerDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Hill Tower Title.
        /// </summary>
        public static string JailBreakHillTowerTitle {
            get {
                return ResourceManager.GetString("JailBreakHillTowerTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Mvp Description.
        /// </summary>
        public static string JailBreakMvpDescription {
            get {
                return ResourceManager.GetString("JailBreakMvpDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Mvp Title.
        /// </summary>
        public static string JailBreakMvpTitle {
            get {
                return ResourceManager.GetString("JailBreakMvpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break One Phone Call Description.
        /// </summary>
        public static string JailBreakOnePhoneCallDescription {
            get {
                return ResourceManager.GetString("JailBreakOnePhoneCallDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break One Phone Call Title.
        /// </summary>
        public static string JailBreakOnePhoneCallTitle {
            get {
                return ResourceManager.GetString("JailBreakOnePhoneCallTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Prisoners Activated.
        /// </summary>
        public static string JailBreakPrisonersActivated {
            get {
                return ResourceManager.GetString("JailBreakPrisonersActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Shanker Mc Stabbins Description.
        /// </summary>
        public static string JailBreakShankerMcStabbinsDescription {
            get {
                return ResourceManager.GetString("JailBreakShankerMcStabbinsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Shanker Mc Stabbins Title.
        /// </summary>
        public static string JailBreakShankerMcStabbinsTitle {
            get {
                return ResourceManager.GetString("JailBreakShankerMcStabbinsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Throw The Switch Description.
        /// </summary>
        public static string JailBreakThrowTheSwitchDescription {
            get {
                return ResourceManager.GetString("JailBreakThrowTheSwitchDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Throw The Switch Title.
        /// </summary>
        public static string JailBreakThrowTheSwitchTitle {
            get {
                return ResourceManager.GetString("JailBreakThrowTheSwitchTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Top Bunk Description.
        /// </summary>
        public static string JailBreakTopBunkDescription {
            get {
                return ResourceManager.GetString("JailBreakTopBunkDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Top Bunk Title.
        /// </summary>
        public static string JailBreakTopBunkTitle {
            get {
                return ResourceManager.GetString("JailBreakTopBunkTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Veteran Description.
        /// </summary>
        public static string JailBreakVeteranDescription {
            get {
                return ResourceManager.GetString("JailBreakVeteranDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Veteran Title.
        /// </summary>
        public static string JailBreakVeteranTitle {
            get {
                return ResourceManager.GetString("JailBreakVeteranTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Victory Description.
        /// </summary>
        public static string JailBreakVictoryDescription {
            get {
                return ResourceManager.GetString("JailBreakVictoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Victory Title.
        /// </summary>
        public static string JailBreakVictoryTitle {
            get {
                return ResourceManager.GetString("JailBreakVictoryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Warden Description.
        /// </summary>
        public static string JailBreakWardenDescription {
            get {
                return ResourceManager.GetString("JailBreakWardenDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jail Break Warden Title.
        /// </summary>
        public static string JailBreakWardenTitle {
            get {
                return ResourceManager.GetString("JailBreakWardenTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to January.
        /// </summary>
        public static string January {
            get {
                return ResourceManager.GetString("January", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd.
        /// </summary>
        public static string JudgeDredd {
            get {
                return ResourceManager.GetString("JudgeDredd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Activated.
        /// </summary>
        public static string JudgeDreddActivated {
            get {
                return ResourceManager.GetString("JudgeDreddActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Description.
        /// </summary>
        public static string JudgeDreddDescription {
            get {
                return ResourceManager.GetString("JudgeDreddDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Im The Law Description.
        /// </summary>
        public static string JudgeDreddImTheLawDescription {
            get {
                return ResourceManager.GetString("JudgeDreddImTheLawDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Im The Law Title.
        /// </summary>
        public static string JudgeDreddImTheLawTitle {
            get {
                return ResourceManager.GetString("JudgeDreddImTheLawTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Judge Jury Exe Description.
        /// </summary>
        public static string JudgeDreddJudgeJuryExeDescription {
            get {
                return ResourceManager.GetString("JudgeDreddJudgeJuryExeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Judge Jury Exe Title.
        /// </summary>
        public static string JudgeDreddJudgeJuryExeTitle {
            get {
                return ResourceManager.GetString("JudgeDreddJudgeJuryExeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Mission Drave Zo Description.
        /// </summary>
        public static string JudgeDreddMissionDraveZoDescription {
            get {
                return ResourceManager.GetString("JudgeDreddMissionDraveZoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Mvp Description.
        /// </summary>
        public static string JudgeDreddMvpDescription {
            get {
                return ResourceManager.GetString("JudgeDreddMvpDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Mvp Title.
        /// </summary>
        public static string JudgeDreddMvpTitle {
            get {
                return ResourceManager.GetString("JudgeDreddMvpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Prepare To Be Judged Description.
        /// </summary>
        public static string JudgeDreddPrepareToBeJudgedDescription {
            get {
                return ResourceManager.GetString("JudgeDreddPrepareToBeJudgedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Prepare To Be Judged Title.
        /// </summary>
        public static string JudgeDreddPrepareToBeJudgedTitle {
            get {
                return ResourceManager.GetString("JudgeDreddPrepareToBeJudgedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Veteran Description.
        /// </summary>
        public static string JudgeDreddVeteranDescription {
            get {
                return ResourceManager.GetString("JudgeDreddVeteranDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Veteran Title.
        /// </summary>
        public static string JudgeDreddVeteranTitle {
            get {
                return ResourceManager.GetString("JudgeDreddVeteranTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Victory Description.
        /// </summary>
        public static string JudgeDreddVictoryDescription {
            get {
                return ResourceManager.GetString("JudgeDreddVictoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Judge Dredd Victory Title.
        /// </summary>
        public static string JudgeDreddVictoryTitle {
            get {
                return ResourceManager.GetString("JudgeDreddVictoryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut.
        /// </summary>
        public static string Juggernaut {
            get {
                return ResourceManager.GetString("Juggernaut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Activated.
        /// </summary>
        public static string JuggernautActivated {
            get {
                return ResourceManager.GetString("JuggernautActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Description.
        /// </summary>
        public static string JuggernautDescription {
            get {
                return ResourceManager.GetString("JuggernautDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Hit.
        /// </summary>
        public static string JuggernautHit {
            get {
                return ResourceManager.GetString("JuggernautHit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Mission Drave Zo Description.
        /// </summary>
        public static string JuggernautMissionDraveZoDescription {
            get {
                return ResourceManager.GetString("JuggernautMissionDraveZoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Mvp Description.
        /// </summary>
        public static string JuggernautMvpDescription {
            get {
                return ResourceManager.GetString("JuggernautMvpDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Mvp Title.
        /// </summary>
        public static string JuggernautMvpTitle {
            get {
                return ResourceManager.GetString("JuggernautMvpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Unmasked Description.
        /// </summary>
        public static string JuggernautUnmaskedDescription {
            get {
                return ResourceManager.GetString("JuggernautUnmaskedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Unmasked Title.
        /// </summary>
        public static string JuggernautUnmaskedTitle {
            get {
                return ResourceManager.GetString("JuggernautUnmaskedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Veteran Description.
        /// </summary>
        public static string JuggernautVeteranDescription {
            get {
                return ResourceManager.GetString("JuggernautVeteranDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Veteran Title.
        /// </summary>
        public static string JuggernautVeteranTitle {
            get {
                return ResourceManager.GetString("JuggernautVeteranTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Victory Description.
        /// </summary>
        public static string JuggernautVictoryDescription {
            get {
                return ResourceManager.GetString("JuggernautVictoryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Victory Title.
        /// </summary>
        public static string JuggernautVictoryTitle {
            get {
                return ResourceManager.GetString("JuggernautVictoryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Zerg Rush Description.
        /// </summary>
        public static string JuggernautZergRushDescription {
            get {
                return ResourceManager.GetString("JuggernautZergRushDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Juggernaut Zerg Rush Title.
        /// </summary>
        public static string JuggernautZergRushTitle {
            get {
                return ResourceManager.GetString("JuggernautZergRushTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to July.
        /// </summary>
        public static string July {
            get {
                return ResourceManager.GetString("July", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to June.
        /// </summary>
        public static string June {
            get {
                return ResourceManager.GetString("June", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to KBR.
        /// </summary>
        public static string KBR {
            get {
                return ResourceManager.GetString("KBR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to KDR.
        /// </summary>
        public static string KDR {
            get {
                return ResourceManager.GetString("KDR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kill.
        /// </summary>
        public static string Kill {
            get {
                return ResourceManager.GetString("Kill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Killed.
        /// </summary>
        public static string Killed {
            get {
                return ResourceManager.GetString("Killed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kill Flag Carrier.
        /// </summary>
        public static string KillFlagCarrier {
            get {
                return ResourceManager.GetString("KillFlagCarrier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kills.
        /// </summary>
        public static string Kills {
            get {
                return ResourceManager.GetString("Kills", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kills Over Min.
        /// </summary>
        public static string KillsOverMin {
            get {
                return ResourceManager.GetString("KillsOverMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kills Over Session.
        /// </summary>
        public static string KillsOverSession {
            get {
                return ResourceManager.GetString("KillsOverSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kill Streak.
        /// </summary>
        public static string KillStreak {
            get {
                return ResourceManager.GetString("KillStreak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kiosk.
        /// </summary>
        public static string Kiosk {
            get {
                return ResourceManager.GetString("Kiosk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kiosk Default No Card.
        /// </summary>
        public static string KioskDefaultNoCard {
            get {
                return ResourceManager.GetString("KioskDefaultNoCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kiosk Mode.
        /// </summary>
        public static string KioskMode {
            get {
                return ResourceManager.GetString("KioskMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Kiosk Show Swipe Message.
        /// </summary>
        public static string KioskShowSwipeMessage {
            get {
                return ResourceManager.GetString("KioskShowSwipeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lane 1.
        /// </summary>
        public static string Lane1 {
            get {
                return ResourceManager.GetString("Lane1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lane 2.
        /// </summary>
        public static string Lane2 {
            get {
                return ResourceManager.GetString("Lane2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lane 3.
        /// </summary>
        public static string Lane3 {
            get {
                return ResourceManager.GetString("Lane3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lane 4.
        /// </summary>
        public static string Lane4 {
            get {
                return ResourceManager.GetString("Lane4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Largest Kill Streak.
        /// </summary>
        public static string LargestKillStreak {
            get {
                return ResourceManager.GetString("LargestKillStreak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laser.
        /// </summary>
        public static string Laser {
            get {
                return ResourceManager.GetString("Laser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laser Module 785.
        /// </summary>
        public static string LaserModule785 {
            get {
                return ResourceManager.GetString("LaserModule785", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Laser Module 980.
        /// </summary>
        public static string LaserModule980 {
            get {
                return ResourceManager.GetString("LaserModule980", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last 24 Hours.
        /// </summary>
        public static string Last24Hours {
            get {
                return ResourceManager.GetString("Last24Hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last 30 Days.
        /// </summary>
        public static string Last30Days {
            get {
                return ResourceManager.GetString("Last30Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last 7 Days.
        /// </summary>
        public static string Last7Days {
            get {
                return ResourceManager.GetString("Last7Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Man Standing.
        /// </summary>
        public static string LastManStanding {
            get {
                return ResourceManager.GetString("LastManStanding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Name.
        /// </summary>
        public static string LastName {
            get {
                return ResourceManager.GetString("LastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Session.
        /// </summary>
        public static string LastSession {
            get {
                return ResourceManager.GetString("LastSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Team Standing.
        /// </summary>
        public static string LastTeamStanding {
            get {
                return ResourceManager.GetString("LastTeamStanding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last X Days.
        /// </summary>
        public static string LastXDays {
            get {
                return ResourceManager.GetString("LastXDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Launcher Restart Message.
        /// </summary>
        public static string LauncherRestartMessage {
            get {
                return ResourceManager.GetString("LauncherRestartMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Launcher Version Display {0}.
        /// </summary>
        public static string LauncherVersionDisplay {
            get {
                return ResourceManager.GetString("LauncherVersionDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Leaderboard.
        /// </summary>
        public static string Leaderboard {
            get {
                return ResourceManager.GetString("Leaderboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legacy Pg Upgrade Instructions Display.
        /// </summary>
        public static string LegacyPgUpgradeInstructionsDisplay {
            get {
                return ResourceManager.GetString("LegacyPgUpgradeInstructionsDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legal Content Html.
        /// </summary>
        public static string LegalContentHtml {
            get {
                return ResourceManager.GetString("LegalContentHtml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legendary.
        /// </summary>
        public static string Legendary {
            get {
                return ResourceManager.GetString("Legendary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Legendary Description.
        /// </summary>
        public static string LegendaryDescription {
            get {
                return ResourceManager.GetString("LegendaryDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Letter.
        /// </summary>
        public static string Letter {
            get {
                return ResourceManager.GetString("Letter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Level 1.
        /// </summary>
        public static string Level1 {
            get {
                return ResourceManager.GetString("Level1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Level 2.
        /// </summary>
        public static string Level2 {
            get {
                return ResourceManager.GetString("Level2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Level 3.
        /// </summary>
        public static string Level3 {
            get {
                return ResourceManager.GetString("Level3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Level 4.
        /// </summary>
        public static string Level4 {
            get {
                return ResourceManager.GetString("Level4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Level 5.
        /// </summary>
        public static string Level5 {
            get {
                return ResourceManager.GetString("Level5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LFL Super Vest Message.
        /// </summary>
        public static string LFLSuperVestMessage {
            get {
                return ResourceManager.GetString("LFLSuperVestMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LFM Super Vest Message.
        /// </summary>
        public static string LFMSuperVestMessage {
            get {
                return ResourceManager.GetString("LFMSuperVestMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Id.
        /// </summary>
        public static string LicenseId {
            get {
                return ResourceManager.GetString("LicenseId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Payment.
        /// </summary>
        public static string LicensePayment {
            get {
                return ResourceManager.GetString("LicensePayment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lighting.
        /// </summary>
        public static string Lighting {
            get {
                return ResourceManager.GetString("Lighting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lives Stat {0}.
        /// </summary>
        public static string LivesStat {
            get {
                return ResourceManager.GetString("LivesStat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading.
        /// </summary>
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Complete.
        /// </summary>
        public static string LoadingComplete {
            get {
                return ResourceManager.GetString("LoadingComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading From Database.
        /// </summary>
        public static string LoadingFromDatabase {
            get {
                return ResourceManager.GetString("LoadingFromDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Game Devices.
        /// </summary>
        public static string LoadingGameDevices {
            get {
                return ResourceManager.GetString("LoadingGameDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Game Information.
        /// </summary>
        public static string LoadingGameInformation {
            get {
                return ResourceManager.GetString("LoadingGameInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local Id Range 1.
        /// </summary>
        public static string LocalIdRange1 {
            get {
                return ResourceManager.GetString("LocalIdRange1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local Id Range 2.
        /// </summary>
        public static string LocalIdRange2 {
            get {
                return ResourceManager.GetString("LocalIdRange2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local Id Range 3.
        /// </summary>
        public static string LocalIdRange3 {
            get {
                return ResourceManager.GetString("LocalIdRange3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Local Id Range 4.
        /// </summary>
        public static string LocalIdRange4 {
            get {
                return ResourceManager.GetString("LocalIdRange4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location Add.
        /// </summary>
        public static string LocationAdd {
            get {
                return ResourceManager.GetString("LocationAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location Data.
        /// </summary>
        public static string LocationData {
            get {
                return ResourceManager.GetString("LocationData", resourceCulture);
            }
        }
    }
}
