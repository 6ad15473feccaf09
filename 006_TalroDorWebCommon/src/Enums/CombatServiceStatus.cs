namespace TalroDor.Web.Common.Enums {
    /// <summary>
    /// Enumeration of status for combat service.
    /// </summary>
    public enum CombatServiceStatus {
        /// <summary>
        /// Ready is 0, so an unset status reads as Ready.
        /// </summary>
        Ready,
        Running,
        Stopping,
        Stopped
    }
}
