namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specfies the different saw sound effects.
    /// </summary>
    public enum SawSoundType : short
    {
        /// <summary>
        /// Specifies a gun shot noise.
        /// </summary>
        GunShot = 0,

        /// <summary>
        /// Specifies an alert beep.
        /// </summary>
        Beep,

        /// <summary>
        /// Specifies a reload noise.
        /// </summary>
        Reload,

        /// <summary>
        /// Specifies a no ammo noise.
        /// </summary>
        NoAmmo,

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
        /// Specifies a fail reload noise.
        /// </summary>
        FailReload,

        /// <summary>
        /// Specifies a respawn noise.
        /// </summary>
        Respawn,

        /// <summary>
        /// Specifies a game stop noise.
        /// </summary>
        GameStop,

        /// <summary>
        /// Specifies a countdown beep noise.
        /// </summary>
        CountdownBeep,

        /// <summary>
        /// Specifies a sync host success noise.
        /// </summary>
        SyncHostSuccess,

        /// <summary>
        /// Specifies an un-sync host noise.
        /// </summary>
        UnsyncHostSuccess,

        /// <summary>
        /// Specifies a sync device noise.
        /// </summary>
        SyncDeviceSuccess,

        /// <summary>
        /// Specifies an un-sync device success noise.
        /// </summary>
        UnsyncDeviceSuccess,

        /// <summary>
        /// Specifies a low power beep noise.
        /// </summary>
        LowPowerBeep,

        /// <summary>
        /// Specifies a plug into ice noise.
        /// </summary>
        PlugIntoIce,

        /// <summary>
        /// Specifies a pull charge handle noise.
        /// </summary>
        PullChargeHandle,

        /// <summary>
        /// Specifies a mag drop noise.
        /// </summary>
        MagDrop,

        /// <summary>
        /// Specifies a kill streak noise.
        /// </summary>
        KillStreak = 14,

        /// <summary>
        /// Specifies a first blood noise.
        /// </summary>
        FirstBlood,

        /// <summary>
        /// Specifies a level up noise.
        /// </summary>
        LevelUp,

        /// <summary>
        /// Specifies a rampage noise.
        /// </summary>
        Rampage,

        /// <summary>
        /// Specifies a dominating noise.
        /// </summary>
        Dominating,

        /// <summary>
        /// Specifies an unstoppable noise.
        /// </summary>
        Unstoppable,

        /// <summary>
        /// Specifies a godlike noise.
        /// </summary>
        Godlike,
    }
}
