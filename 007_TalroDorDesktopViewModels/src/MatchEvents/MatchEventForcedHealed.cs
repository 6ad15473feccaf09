/*
 * Holds a server-reported forced heal of one host device as a match event. Executing it applies
 * the healed amount to that device, and its status message is formatted from the same amount.
 */
using PelbeNo.Common.Languages;
using MatchEvent = TalroDor.Data.MatchEvent;
using MatchEventForcedHealedOption = TalroDor.Data.MatchEventForcedHealed;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    /// <summary>
    /// Operator-issued healing of one player, reported by the server.
    /// </summary>
    public class MatchEventForcedHealed : MatchEventBase, TalroDor.Common.Interfaces.IMatchEventForcedHealed
    {
        public MatchEventForcedHealed()
        {
            // Events built without arguments are marked to show on the status display.
            DisplayOnStatus = true;
        }

        public MatchEventForcedHealed(MatchPageViewModel match, short eventIndex, short secondsFromStart, short amountHealed, MatchHostDeviceViewModel hostDevice)
            : base(hostDevice, match, eventIndex, secondsFromStart, true)
        {
            // The amount that the message formats and that ExecuteAction applies.
            AmountHealed = amountHealed;
        }

        public short AmountHealed { get; set; }

        /// <summary>
        /// With no host device the message is null; otherwise the resource's format placeholder
        /// takes the amount, e.g. 25.
        /// </summary>
        public override string Message => HostDevice == null
            ? null
            : string.Format(DisplayResources.ControllerHealedSummaryMessage, AmountHealed);

        protected override void ExecuteAction()
        {
            // Relies on HostDevice being set, unlike Message, which checks it for null.
            HostDevice.MarkHealed(AmountHealed);
        }

        public override MatchEvent ToMatchEvent()
        {
            return new MatchEventForcedHealedOption(this);
        }
    }
}
