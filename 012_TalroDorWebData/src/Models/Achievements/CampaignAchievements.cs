/*
 * Defines campaign achievements that complete when a reservation is made at one particular
 * facility. BaseCampaignAchievement holds a facility id and passes the Campaign category, the
 * value 10 and the session mode to ReservationAchievement. Each subclass supplies only its own
 * static facility Guid, description resource and achievement type. Every subclass picks its type
 * by the same rule: Tactical session mode selects the plain type, and any other mode selects the
 * _NT variant. CheckComplete is shared, so every campaign is judged by one equality test on the
 * reservation's facility id.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public abstract class BaseCampaignAchievement : ReservationAchievement
    {
        /// <summary>
        /// Set once in the constructor and never changed, so an instance always matches exactly one
        /// facility.
        /// </summary>
        private readonly Guid _facilityId;

        /// <summary>
        /// Protected so only subclasses build it. They forward their own type, description and id,
        /// and the category is fixed to Campaign here rather than passed in.
        /// </summary>
        protected BaseCampaignAchievement(AchievementType type, string description, Guid facilityId, Enums.SessionMode sessionMode) 
            : base(type, AchievementCategoryType.Campaign, description, 10, sessionMode: sessionMode)
        {
            _facilityId = facilityId;
        }

        /// <summary>
        /// Returns true only when the reservation's FacilityId equals the stored id. The gameMode
        /// argument is ignored, so the game mode never affects whether a campaign completes.
        /// </summary>
        public override bool CheckComplete(TransferModels.ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            return value.FacilityId == _facilityId;
        }
    }

    public class CampaignSellaVik : BaseCampaignAchievement
    {
        /// <summary>
        /// Static and readonly, so the Guid is parsed once per type and shared by every instance,
        /// whether it was built for Tactical or non-Tactical mode.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("D01A7B70-FB91-4A97-A362-A75933DA9EA4");
        /// <summary>
        /// A Tactical session gives AchievementType.CampaignSellaVik, and every other session mode
        /// gives CampaignSellaVik_NT. Both variants check the same facility.
        /// </summary>
        public CampaignSellaVik(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignSellaVik : AchievementType.CampaignSellaVik_NT,
            DisplayResources.CampaignSellaVikDescription, FacilityId, sessionMode){ }
    }

    public class CampaignZenriLix : BaseCampaignAchievement
    {
        /// <summary>
        /// Only this value ties the achievement to a facility. Changing it moves completion to
        /// reservations at a different facility without touching anything else in the class.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("AA73CB7F-DA48-44B6-9B80-05169667EAA0");
        public CampaignZenriLix(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignZenriLix : AchievementType.CampaignZenriLix_NT,
            DisplayResources.CampaignZenriLixDescription, FacilityId, sessionMode){ }
    }

    /// <summary>
    /// Uses the same facility id as CampaignRaldeLio, so one reservation there completes both.
    /// </summary>
    public class CampaignEllaFen : BaseCampaignAchievement
    {
        /// <summary>
        /// Guids are compared by value in CheckComplete, so the identical string parsed separately
        /// in CampaignRaldeLio yields an equal Guid.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("078C60CE-828D-4506-93B0-87313DF01938");
        public CampaignEllaFen(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignEllaFen : AchievementType.CampaignEllaFen_NT,
            DisplayResources.CampaignEllaFenDescription, FacilityId, sessionMode){ }
    }

    public class CampaignAurora : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("D02AFA69-B9CF-4495-AE8A-75374FA16060");
        /// <summary>
        /// As in the other subclasses, sessionMode is used twice: once to choose between
        /// CampaignAurora and CampaignAurora_NT, and again forwarded unchanged to the base.
        /// </summary>
        public CampaignAurora(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignAurora : AchievementType.CampaignAurora_NT,
            DisplayResources.CampaignAuroraDescription, FacilityId, sessionMode){ }
    }

    public class CampaignRallaNia : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("AD9FC16C-C1BF-47F0-93DD-83F0011C7EB6");
        public CampaignRallaNia(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignRallaNia : AchievementType.CampaignRallaNia_NT,
            DisplayResources.CampaignRallaNiaDescription, FacilityId, sessionMode){ }
    }

    public class CampaignTalsaZoBordeaux : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("BD73D611-83DC-495B-B42C-9351606C50B8");
        /// <summary>
        /// The three TalsaZo classes each carry a different facility id, so they are separate
        /// achievements that need separate reservations.
        /// </summary>
        public CampaignTalsaZoBordeaux(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignTalsaZoBordeaux : AchievementType.CampaignTalsaZoBordeaux_NT,
            DisplayResources.CampaignTalsaZoBordeauxDescription, FacilityId, sessionMode){ }
    }

    public class CampaignTalsaZoTarbes : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("B4C3719E-7BF1-4440-864F-F06139C4102B");
        public CampaignTalsaZoTarbes(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignTalsaZoTarbes : AchievementType.CampaignTalsaZoTarbes_NT,
            DisplayResources.CampaignTalsaZoTarbesDescription, FacilityId, sessionMode){ }
    }

    public class CampaignTalsaZoToulouse : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("BED91195-E5CD-46F5-8CC9-720A1D6F1CE8");
        public CampaignTalsaZoToulouse(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignTalsaZoToulouse : AchievementType.CampaignTalsaZoToulouse_NT,
            DisplayResources.CampaignTalsaZoToulouseDescription, FacilityId, sessionMode){}
    }

    public class CampaignMadison : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("0B5311AE-C44D-42A9-90B9-A1526EBFE756");
        public CampaignMadison(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignMadison : AchievementType.CampaignMadison_NT,
            DisplayResources.CampaignMadisonDescription, FacilityId, sessionMode){ }
    }

    public class CampaignMinneapolis : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("22441DA8-AD56-46C1-BAED-FDA19E01D2AD");
        public CampaignMinneapolis(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignMinneapolis : AchievementType.CampaignMinneapolis_NT,
            DisplayResources.CampaignMinneapolisDescription, FacilityId, sessionMode){ }
    }

    public class CampaignBrateVio : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("F4A036FF-61B0-417E-8F2E-81E02ACDD0D1");
        public CampaignBrateVio(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignBrateVio : AchievementType.CampaignBrateVio_NT,
            DisplayResources.CampaignBrateVioDescription, FacilityId, sessionMode){ }
    }

    public class CampaignFenreLix : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("B5920345-FDD4-44A5-82EC-D348DEDC1D1B");
        public CampaignFenreLix(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignFenreLix : AchievementType.CampaignFenreLix_NT,
            DisplayResources.CampaignFenreLixDescription, FacilityId, sessionMode){ }
    }

    public class CampaignMelraRa : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("F9CD5282-EC46-4011-A25A-02E0E6E20EE2");
        public CampaignMelraRa(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignMelraRa : AchievementType.CampaignMelraRa_NT,
            DisplayResources.CampaignMelraRaDescription, FacilityId, sessionMode){ }
    }

    /// <summary>
    /// Shares its facility id with CampaignEllaFen, so these two always complete together.
    /// </summary>
    public class CampaignRaldeLio : BaseCampaignAchievement
    {
        /// <summary>
        /// The two ids must stay identical for the shared completion to hold; editing one of them
        /// alone separates the two achievements.
        /// </summary>
        private static readonly Guid FacilityId = new Guid("078C60CE-828D-4506-93B0-87313DF01938");
        public CampaignRaldeLio(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignRaldeLio : AchievementType.CampaignRaldeLio_NT,
            DisplayResources.CampaignRaldeLioDescription, FacilityId, sessionMode){ }
    }

    public class CampaignSolrotra : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("59AC5EA4-1578-421A-81B5-3896850E190E");
        public CampaignSolrotra(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignSolrotra : AchievementType.CampaignSolrotra_NT,
            DisplayResources.CampaignSolrotraDescription, FacilityId, sessionMode){}
    }

    public class CampaignSyriVo : BaseCampaignAchievement
    {
        private static readonly Guid FacilityId = new Guid("C884230B-3D31-4DEE-883D-8E9C8F863E1E");
        /// <summary>
        /// Follows the same pattern as the other subclasses. A new campaign is added by copying it
        /// with a new facility Guid, description and pair of AchievementType values.
        /// </summary>
        public CampaignSyriVo(Enums.SessionMode sessionMode) : base(sessionMode == Enums.SessionMode.Tactical ? AchievementType.CampaignSyriVo : AchievementType.CampaignSyriVo_NT,
            DisplayResources.CampaignSyriVoDecription, FacilityId, sessionMode){ }
    }
}
