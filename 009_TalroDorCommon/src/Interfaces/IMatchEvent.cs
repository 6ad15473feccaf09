using System;

namespace TalroDor.Common.Interfaces
{
    public interface IMatchEvent
    {
        /// <summary>
        /// Every event is assigned a Guid. At the same time, it is also assigned an EventIndex, which is
        /// a short (much shorter than a guid--2 bytes vs. 16 bytes), starting at 0 and incrementing for every subsequent
        /// event in the match. The reason both exist is that when the ICE is communicating with hail devices (targets, etc.), the messages need to be as short as possible
        /// because they are sent over the radio, whereas when the ICE is communicating with the server, we should
        /// not be concerned with message length.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Two-byte index starting at 0 and rising by one per event in a match, used in place of
        /// the Guid over the radio.
        /// </summary>
        short EventIndex { get; }

        Guid MatchHostDeviceId { get; }

        bool Executed { get; set; }

        short SecondsFromStart { get; }

        /// <summary>
        /// Marks events that happened before a reload.
        /// </summary>
        bool EventOccuredBeforeReload { get; set; }

        string HostDeviceAddress { get; }
    }
}
