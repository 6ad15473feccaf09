namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies known invictus sound effects.
    /// </summary>
    public enum InvictusSoundType : short
    {
        /// <summary>
        /// Specifies a gun shot noise.
        /// </summary>
        GunShot,

        /// <summary>
        /// Specifies a start up noise.
        /// </summary>
        StartUp,

        /// <summary>
        /// Specifies a shut down noise.
        /// </summary>
        ShutDown,

        /// <summary>
        /// Specifies a key click noise.
        /// </summary>
        KeyClick,

        /// <summary>
        /// Specifies a notification pop up noise.
        /// </summary>
        NotificationPopup,

        /// <summary>
        /// Specifies a clear sync noise.
        /// </summary>
        ClearSync,

        /// <summary>
        /// Specifies a confirm sync noise.
        /// </summary>
        ConfirmSync,

        /// <summary>
        /// Specifies a start sync noise.
        /// </summary>
        StartSync,

        /// <summary>
        /// Specifies a reload noise.
        /// </summary>
        Reload,

        /// <summary>
        /// Specifies a machine gun fire noise.
        /// </summary>
        MachineGunFire,

        /// <summary>
        /// Specifies a machine gun overheat noise.
        /// </summary>
        MachineGunOverheat,

        /// <summary>
        /// Specifies a machine gun unavailable noise.
        /// </summary>
        MachineGunUnavailable,

        /// <summary>
        /// Specifies a titan charge noise.
        /// </summary>
        TitanCharge,

        /// <summary>
        /// Specifies a titan charge noise. (loop)
        /// </summary>
        TitanChargeLoop,

        /// <summary>
        /// Specifies a titan blast noise.
        /// </summary>
        TitanBlast,

        /// <summary>
        /// Specifies a medic loop noise.
        /// </summary>
        MedicLoop,

        /// <summary>
        /// Specifies a damage noise.
        /// </summary>
        Damage,

        /// <summary>
        /// Specifies a kill noise.
        /// </summary>
        Kill,

        /// <summary>
        /// Specifies a heal noise.
        /// </summary>
        Heal,

        /// <summary>
        /// Specifies a deflected noise.
        /// </summary>
        Deflected,

        /// <summary>
        /// Specifies a shield activated noise.
        /// </summary>
        ShieldActivated,

        /// <summary>
        /// Specifies a shield active noise. (loop)
        /// </summary>
        ShieldActiveLoop,

        /// <summary>
        /// Specifies a shield depleated noise.
        /// </summary>
        ShieldDepleated,

        /// <summary>
        /// Specifies a language noise.
        /// </summary>
        LanguageEnglish,

        /// <summary>
        /// Specifies a red team noise.
        /// </summary>
        RedTeam,

        /// <summary>
        /// Specifies a green team noise.
        /// </summary>
        GreenTeam,

        /// <summary>
        /// Specifies a purple team noise.
        /// </summary>
        PurpleTeam,

        /// <summary>
        /// Specifies a blue team noise.
        /// </summary>
        BlueTeam,

        /// <summary>
        /// Specifies a free for all noise.
        /// </summary>
        FreeForAll,

        /// <summary>
        /// Specifies a team match noise.
        /// </summary>
        TeamMatch,

        /// <summary>
        /// Specifies a domination match noise.
        /// </summary>
        DominationMatch,

        /// <summary>
        /// Specifies a countdown start noise.
        /// </summary>
        CountdownStart,

        /// <summary>
        /// Specifies a countdown five noise.
        /// </summary>
        CountdownFive,

        /// <summary>
        /// Specifies a countdown four noise.
        /// </summary>
        CountdownFour,

        /// <summary>
        /// Specifies a countdown three noise.
        /// </summary>
        CountdownThree,

        /// <summary>
        /// Specifies a countdown two noise.
        /// </summary>
        CounddownTwo,

        /// <summary>
        /// Specifies a countdown one noise.
        /// </summary>
        CountdownOne,

        /// <summary>
        /// Specifies a match start noise.
        /// </summary>
        MatchStart,

        /// <summary>
        /// Specifies a match end noise.
        /// </summary>
        MatchEnd,

        /// <summary>
        /// Specifies a machien gun noise.
        /// </summary>
        ClassMachineGun,

        /// <summary>
        /// Specifies a titan class noise.
        /// </summary>
        ClassTitan,

        /// <summary>
        /// Specifies a medic class noise.
        /// </summary>
        ClassMedic,

        /// <summary>
        /// Specifies a shield available noise.
        /// </summary>
        ShieldAvailable,

        /// <summary>
        /// Specifies a kill streak available noise.
        /// </summary>
        KillStreak,

        /// <summary>
        /// Specifies a first blood noise.
        /// </summary>
        FirstBlood,

        /// <summary>
        /// Specifies a level up noise.
        /// </summary>
        LevelUp,
    }
}
