/*
 * Supplies match settings for building game information: durations, countdown, respawn delay and
 * after-damage invulnerability in milliseconds, plus friendly fire, domination bucket colors, the
 * hidden team number and whether 10-bit ids are required.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IGameInformationFactoryContext : ISuperBaseContext
    {
        #region Methods

        uint GetAfterDamageInvulnerabilityMilliseconds();

        IEnumerable<DominationBucketColor> GetDominationBucketColors();

        bool GetFriendlyFire();

        int GetMatchDurationInflatedMilliseconds();

        int GetMatchDurationMilliseconds();

        uint GetRespawnDelayMilliseconds();

        int GetMatchCountdownMilliseconds();

        bool Are10BitIdsRequired();

        byte GetHiddenTeamNumber();

        #endregion Methods
    }
}
