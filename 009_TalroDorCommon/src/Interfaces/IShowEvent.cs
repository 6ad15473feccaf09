/*
 * One show event. EventType is a plain int here; the data class returns its ShowEventType cast to
 * int.
 */
using System;

namespace TalroDor.Common.Interfaces
{
    public interface IShowEvent
    {
        Guid Id { get; }
        Guid ShowId { get; }
        int EventType { get; }
        string ParameterValue { get; }
        string LightingCommand { get; }
        string SoundFilePath { get; }
        bool ShouldSoundRepeat { get; }
    }
}
