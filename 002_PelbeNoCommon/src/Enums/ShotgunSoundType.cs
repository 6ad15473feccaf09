namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies different shotgun sounds.
    /// </summary>
    public enum ShotgunSoundType : short
    {
        /// <summary>
        /// Specifies a gun shot sound.
        /// </summary>
        GunShot = 0,

        /// <summary>
        /// Specifies an alert beep.
        /// </summary>
        Beep,

        /// <summary>
        /// Specifies a reload sound.
        /// </summary>
        Reload,

        /// <summary>
        /// Specifies a no ammo sound.
        /// </summary>
        NoAmmo,

        /// <summary>
        /// Specifies a damage sound.
        /// </summary>
        Damage,

        /// <summary>
        /// Specifies a kill sound.
        /// </summary>
        Kill,

        /// <summary>
        /// Specifies a heal sound.
        /// </summary>
        Heal,

        /// <summary>
        /// Specifies a respawn sound.
        /// </summary>
        Respawn,

        /// <summary>
        /// Specifies a game stop sound.
        /// </summary>
        GameStop,

        /// <summary>
        /// Specifies a countdown beep.
        /// </summary>
        CountdownBeep,

        /// <summary>
        /// Specifies a sync host success sound.
        /// </summary>
        SyncHostSuccess,

        /// <summary>
        /// Specifies an un-sync host sound.
        /// </summary>
        UnsyncHost,

        /// <summary>
        /// Specifies a sync device sound.
        /// </summary>
        SyncDeviceSuccess,

        /// <summary>
        /// Specifies an un-sync device success sound.
        /// </summary>
        UnsyncDevice,

        /// <summary>
        /// Specifies a shot chambered sound.
        /// </summary>
        ShellChambered,

        /// <summary>
        /// Specifies a load shell sound.
        /// </summary>
        LoadShell,

        /// <summary>
        /// Specifies a fling unspent shell sound.
        /// </summary>
        FlungUnspentShell,

        /// <summary>
        /// Specifies a fling spent shell sound.
        /// </summary>
        FlungSpentShell,

        /// <summary>
        /// Specifies a kill streak sound.
        /// </summary>
        KillStreak,

        /// <summary>
        /// Specifies a first blood sound.
        /// </summary>
        FirstBlood,

        /// <summary>
        /// Specifies a level up sound.
        /// </summary>
        LevelUp,

        /// <summary>
        /// Specifies a rampage sound.
        /// </summary>
        Rampage,

        /// <summary>
        /// Specifies a dominating sound.
        /// </summary>
        Dominating,

        /// <summary>
        /// Specifies an unstoppable sound.
        /// </summary>
        Unstoppable,

        /// <summary>
        /// Specifies a godlike sound.
        /// </summary>
        Godlike,
    }
}
