/*
 * Names the Smg sound cues, stored as short; values run from 0 in declared order, so inserting a
 * member shifts every later number.
 */
namespace PelbeNo.Common.Enums
{
    public enum SmgSoundType : short
    {
        GunShot,
        Beep,
        Reload,
        NoAmmo,
        Damage,
        Kill,
        Heal,
        FailReload,
        Respawn,
        GameStop,
        CountdownBeep,
        SyncHostSuccess,
        UnsyncHostSuccess,
        SyncDeviceSuccess,
        UnsyncDeviceSuccess,
        LowPowerBeep,
        PlugIntoIce,
        PullChargeHandle,
        MagDrop,
        KillStreak,
        FirstBlood,
        LevelUp,
        Rampage,
        Dominating,
        Unstoppable,
        Godlike
    }
}
