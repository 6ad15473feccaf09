/*
 * Option groups for a battle quest, valued 0 to 3 in declared order.
 */
namespace TalroDor.Common.Enums
{
    public enum BattleQuestOptionCategories
    {
        General,
        Teams,
        Roles,
        Scoring
    }
}
