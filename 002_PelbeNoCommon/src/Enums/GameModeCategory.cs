/*
 * Numbers game mode categories from 0 to 60 with no gaps or aliases, giving several of them
 * localized names through Display attributes keyed into DisplayResources. Categories sharing a
 * resource key show the same text: TacticalCustom, TacticalGameMode and Tactical all read from the
 * Tactical key, and the DraveZo and Traditional groups work the same way.
 */
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Languages;

namespace PelbeNo.Common.Enums
{
    //
    // NOTE: We should keep the numbering of these categories static and synchronized with the Core console
    //
    public enum GameModeCategory
    {
        [Display(Name = nameof(DisplayResources.Tactical), ResourceType = typeof(DisplayResources))]
        TacticalCustom = 0,

        [Display(Name = nameof(DisplayResources.Tactical), ResourceType = typeof(DisplayResources))]
        TacticalGameMode = 1,

        /// <summary>
        /// HighVolume shows the Apocalypse resource text, not a HighVolume one, and
        /// NormalHighVolumeGame (28) carries no Display attribute at all.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Apocalypse), ResourceType = typeof(DisplayResources))]
        HighVolume = 2,

        [Display(Name = nameof(DisplayResources.DraveZo), ResourceType = typeof(DisplayResources))]
        DraveZoCustom = 3,

        [Display(Name = nameof(DisplayResources.DraveZo), ResourceType = typeof(DisplayResources))]
        DraveZoGameMode = 4,

        [Display(Name = nameof(DisplayResources.Targets), ResourceType = typeof(DisplayResources))]
        Targets = 5,

        [Display(Name = nameof(DisplayResources.ShootingGallery), ResourceType = typeof(DisplayResources))]
        ShootingGallery = 6,

        [Display(Name = nameof(DisplayResources.Traditional), ResourceType = typeof(DisplayResources))]
        TraditionalCustom = 7,

        [Display(Name = nameof(DisplayResources.Traditional), ResourceType = typeof(DisplayResources))]
        TraditionalGameMode = 8,

        // Members the other parts use; numbers after those already given.
        Assault = 9,
        /// <summary>
        /// From Assault (9) through Custom (42) no member has a Display attribute, so reflection
        /// finds no resource key for them.
        /// </summary>
        Battle = 10,
        Commando = 11,
        CustomArenaGame = 12,
        CustomEpicGame = 13,
        CustomTacticalGame = 14,
        Dinosaur = 15,
        Elimination = 16,
        EndGame = 17,
        FreePlay = 18,
        Fun = 19,
        Headhunter = 20,
        Hero = 21,
        Hostage = 22,
        LiveMission = 23,
        Medic = 24,
        MilSim = 25,
        NormalArenaGame = 26,
        NormalEpicGame = 27,
        NormalHighVolumeGame = 28,
        NormalTacticalGame = 29,
        Production = 30,
        ShareTheLoad = 31,
        Sniper = 32,
        Special = 33,
        Speed = 34,
        Standard = 35,
        Support = 36,
        Tournament = 37,
        TrainingMission = 38,
        TrainingTournament = 39,
        Weapons = 40,
        Zombie = 41,
        Custom = 42,

        /// <summary>
        /// Tactical (43), DraveZo (44) and Traditional (45) are separate values from the Custom and
        /// GameMode pairs above, even though each group of three displays the same text, so
        /// comparisons must use the value.
        /// </summary>
        [Display(Name = nameof(DisplayResources.Tactical), ResourceType = typeof(DisplayResources))]
        Tactical = 43,

        [Display(Name = nameof(DisplayResources.DraveZo), ResourceType = typeof(DisplayResources))]
        DraveZo = 44,

        [Display(Name = nameof(DisplayResources.Traditional), ResourceType = typeof(DisplayResources))]
        Traditional = 45,

        [Display(Name = nameof(DisplayResources.MissionCard), ResourceType = typeof(DisplayResources))]
        MissionCard = 46,
        /// <summary>
        /// From Training (47) to Firefight (60) the members again lack Display attributes; Scenario
        /// (53) and Scenarios (54) are distinct values.
        /// </summary>
        Training = 47,
        Team = 48,
        NoTeam = 49,
        Solo = 50,
        Halloween = 51,
        Mission = 52,
        Scenario = 53,
        Scenarios = 54,
        Attack = 55,
        MeShoot = 56,
        Arcade = 57,
        PrideChase = 58,
        MirageM60 = 59,
        Firefight = 60,
    }
}
