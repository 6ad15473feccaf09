/*
 * Adds match timing and rule values to the session-id context. Times are in milliseconds: signed
 * ints for match, inflated match and countdown lengths, and unsigned ints for the invulnerability
 * and respawn delays. The hidden team number is a single byte.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IGameInformationFactoryContext : ISuperBaseContext
    {
        uint GetAfterDamageInvulnerabilityMilliseconds();

        IEnumerable<DominationBucketColor> GetDominationBucketColors();

        bool GetFriendlyFire();

        int GetMatchDurationInflatedMilliseconds();

        int GetMatchDurationMilliseconds();

        uint GetRespawnDelayMilliseconds();

        int GetMatchCountdownMilliseconds();

        byte GetHiddenTeamNumber();

        bool HasEntities();
    }
}
