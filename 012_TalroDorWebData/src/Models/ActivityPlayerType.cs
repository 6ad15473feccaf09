namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// How a session's players are entered for an activity: campaign missions enter them as Special,
    /// every other game as Casual. It travels as its short value (ActivityPlayerTypeId).
    /// </summary>
    public enum ActivityPlayerType
    {
        Casual,
        Special
    }
}
