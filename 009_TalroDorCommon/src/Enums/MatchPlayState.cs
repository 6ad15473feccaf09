/*
 * Stages a match passes through, from awaiting start to completion.
 */
namespace TalroDor.Common.Enums
{
    public enum MatchPlayState
    {
        WaitingOnStart,
        Countdown,
        Running,
        Stopping,
        Completed
    }
}
