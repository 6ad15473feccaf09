/*
 * Base for all match events. Each event has an index, a time offset in seconds from the match
 * start and the host device it concerns. Executed and EventOccuredBeforeReload are settable flags,
 * and the methods link the event to a match view model and compare it with executed events.
 */
using System;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IMatchEvent
    {
        #region Properties

        Guid Id { get; }

        Guid MatchHostDeviceId { get; }

        bool Executed { get; set; }

        short EventIndex { get; }

        short SecondsFromStart { get; }

        string HostDeviceAddress { get; }

        bool EventOccuredBeforeReload { get; set; }

        #endregion Properties

        #region Methods

        void SetMatchViewModel(MatchPageViewModel match);

        bool IsMatchingExecutedEvent(IMatchEvent matchEvent);

        void ScoreNotificationMessage(MatchHostDeviceViewModel matchHostDeviceViewModel);

        #endregion Methods
    }
}
