/*
 * Match event that, when executed once through the base class, tells the affected player view
 * model it has respawned.
 */
namespace TalroDor.Desktop.ViewModels.MatchEventsBq {
    public class MatchEventBqRespawn : MatchEventBqBase {
        public MatchEventBqRespawn(BattleQuestMatchPageViewModel match, BattleQuestMatchPlayerViewModel affectedPlayer, int eventIndex, int secondsFromStart)
            : base(match, affectedPlayer, eventIndex, secondsFromStart) {
        }

        protected override void ExecuteEvent() {
            AffectedPlayer.Respawned();
        }
    }
}
