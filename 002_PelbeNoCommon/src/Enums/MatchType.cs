namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies known match types.
    /// </summary>
    public enum MatchType : short
    {
        /// <summary>
        /// Specifies an unknown match type.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Specifies a tactical match type.
        /// </summary>
        Tactical = 1,

        /// <summary>
        /// Specifies a dravezo match type.
        /// </summary>
        DraveZo = 2,

        /// <summary>
        /// Specifies a tactical ranked match type.
        /// </summary>
        TacticalRanked = 3,

        /// <summary>
        /// Specifies a apocalypse match type.
        /// </summary>
        Apocalypse = 4,

        /// <summary>
        /// Specifies a dravezo ranked match type.
        /// </summary>
        DraveZoRanked = 5,

        /// <summary>
        /// Specifies a shooting gallery match type.
        /// </summary>
        ShootingGallery = 6,

        /// <summary>
        /// Specifies a apocalypse template match type.
        /// </summary>
        ApocalypseTemplate = 7,

        /// <summary>
        /// Specifies a target match type.
        /// </summary>
        Targets = 8,

        /// <summary>
        /// Specifies a traditional match type.
        /// </summary>
        Traditional = 9,
    }
}
