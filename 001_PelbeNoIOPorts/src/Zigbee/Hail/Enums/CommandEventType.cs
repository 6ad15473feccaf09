/*
 * Twelve event kinds, numbered 0 to 11, in a 16-bit value. The aliases after SyncChanged reuse
 * those numbers, so GameEnded and MatchEnded both equal EndGame, 1.
 */
namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum CommandEventType : short
    {
        StartGame = 0,
        EndGame = 1,
        HitDamaged = 2,
        HitKilled = 3,
        HitHealed = 4,
        Respawned = 5,
        ServerKilled = 6,
        ServerRespawn = 7,
        ServerDamage = 8,
        ServerHeal = 9,
        ServerShock = 10,
        SyncChanged = 11,

        // The peer report's names for the events above.
        GameEnded = EndGame,
        MatchEnded = EndGame,
        Shot = HitDamaged,
        Killed = HitKilled,
        Report = HitHealed
    }
}
