/*
 * Base for timed events replayed onto a BattleQuest match view model; each records the affected
 * player, its index in the event sequence and the seconds since match start. Execute runs the
 * subclass's ExecuteEvent at most once, and subclasses post notifications to the match through the
 * protected helpers.
 */
using TalroDor.Common.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.MatchEventsBq {
    public abstract class MatchEventBqBase {
        protected MatchEventBqBase(BattleQuestMatchPageViewModel match, BattleQuestMatchPlayerViewModel affectedPlayer, int eventIndex, int secondsFromStart) {
            Match = match;
            AffectedPlayer = affectedPlayer;
            EventIndex = eventIndex;
            SecondsFromStart = secondsFromStart;
        }

        public BattleQuestMatchPageViewModel Match { get; }
        public BattleQuestMatchPlayerViewModel AffectedPlayer { get; }
        public int EventIndex { get; }
        public int SecondsFromStart { get; }
        public bool Executed { get; set; }
        public bool EventOccuredBeforeReload { get; set; }

        protected abstract void ExecuteEvent();

        protected void GenerateKilledNotification(BattleQuestMatchPlayerViewModel shooterPlayer, BattleQuestMatchPlayerViewModel affectedPlayer, DeviceType deviceType) {
            BattleQuestNotificationKillViewModel newMessage = new BattleQuestNotificationKillViewModel(shooterPlayer, affectedPlayer, deviceType);
            AddNotificationMessage(newMessage);
        }

        protected void AddNotificationMessage(INotificationMessage message) {
            Match.AddNotification(message);
        }

        public void Execute() {
            if (Executed)
                return;

            // The flag is set before ExecuteEvent runs, so a repeated or re-entrant call returns
            // early and the event stays marked executed even if the subclass throws.
            Executed = true;

            ExecuteEvent();
        }

        public virtual bool IsMatchingExecutedEvent(MatchEventBqBase otherEvent) {
            // Matches only when this event has run, was not flagged as occurring before a reload,
            // and both share the event index and the affected player's host address; index 7 from
            // the same host matches, index 7 from another host does not.
            return Executed && !EventOccuredBeforeReload && EventIndex == otherEvent.EventIndex && AffectedPlayer.AssignedEquipment.HostAddress == otherEvent.AffectedPlayer.AssignedEquipment.HostAddress;
        }
    }
}
