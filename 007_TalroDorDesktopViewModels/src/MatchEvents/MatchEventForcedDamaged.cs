/*
 * Built either empty for hydrating or from the server's event data. Both constructors set
 * DisplayOnStatus, so its log line always reaches the status pane. ExecuteAction applies the
 * damage to the player's device, and ToMatchEvent turns it into the stored data form.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using MatchEvent = TalroDor.Data.MatchEvent;
using MatchEventForcedDamageOption = TalroDor.Data.MatchEventForcedDamage;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    /// <summary>
    /// Operator-issued damage to one player, reported by the server; a damage that left the player
    /// dead counts as a forced kill.
    /// </summary>
    public class MatchEventForcedDamaged : MatchEventBase, TalroDor.Common.Interfaces.IMatchEventForcedDamage
    {
        public MatchEventForcedDamaged()
        {
            DisplayOnStatus = true;
        }

        public MatchEventForcedDamaged(MatchPageViewModel match, short eventIndex, short secondsFromStart, short amountDamaged, bool wasKilled, MatchHostDeviceViewModel hostDevice)
            : base(hostDevice, match, eventIndex, secondsFromStart, true)
        {
            AmountDamaged = amountDamaged;
            WasKilled = wasKilled;
        }

        public short AmountDamaged { get; set; }

        public bool WasKilled { get; set; }

        /// <summary>
        /// No message without a host device; a kill names the player, and a hit gives the damage
        /// amount.
        /// </summary>
        public override string Message => HostDevice == null
            ? null
            : WasKilled
                ? string.Format(DisplayResources.ControllerKilledSummaryMessage, HostDevice.PlayerName)
                : string.Format(DisplayResources.ControllerHitSummaryMessage, AmountDamaged);

        protected override void ExecuteAction()
        {
            // ExecuteAction needs HostDevice set. A hit only records the damage and raises no
            // notification.
            if (!WasKilled)
            {
                HostDevice.MarkHit(AmountDamaged);
                return;
            }

            HostDevice.MarkKilled();
            // A kill notification with no shooter, shown as coming from the hunt server.
            GenerateShotNotification(null, HostDevice, DeviceType.HuntServer);
        }

        public override MatchEvent ToMatchEvent()
        {
            return new MatchEventForcedDamageOption(this);
        }
    }
}
