namespace TalroDor.Common.Enums
{
    /// <summary>
    /// Readiness of a Battle Quest armory item, from offline through in game.
    /// </summary>
    public enum BattleQuestArmoryItemStatus
    {
        Offline,
        NeedsPreload,
        Ready,
        InGame
    }
}
