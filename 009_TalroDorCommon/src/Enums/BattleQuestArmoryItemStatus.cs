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
        InGame,

        /// <summary>
        /// States the callers use that the members above do not cover.
        /// </summary>
        Assigned = 4,

        /// <summary>
        /// The names the callers use for the states above.
        /// </summary>
        PreloadIssue = NeedsPreload,
        OfflineIsInGame = InGame,
        Connected = Ready,
        Idle = Ready
    }
}
