using System;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.MatchEvents
{
    /// <summary>
    /// Match Event Report Status PG
    /// </summary>
    public class MatchEventReportStatusPG : MatchEventBase, IMatchEventReportStatusPG
    {
        #region Constructors

        /// <summary>
        /// Status reports are never recorded, whichever constructor builds them.
        /// </summary>
        public MatchEventReportStatusPG()
        {
            ShouldRecordEvent = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchEventReportStatusPG"/> class.
        /// </summary>
        /// <param name="match">The match.</param>
        /// <param name="secondsFromStart">The seconds elapsed since the start of the match.</param>
        /// <param name="hostDevice">The host device.</param>
        /// <param name="currentAmmo">The current ammo.</param>
        /// <param name="totalShotCount">The total shot count.</param>
        public MatchEventReportStatusPG(MatchPageViewModel match, Int16 secondsFromStart, MatchHostDeviceViewModel hostDevice, Int16 currentAmmo, Int16 totalShotCount)
            : base(hostDevice, match, 0, secondsFromStart, false)
        {
            CurrentAmmo = currentAmmo;
            TotalShotCount = totalShotCount;
            ShouldRecordEvent = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public override String Message
        {
            // No message text is shown for a status report.
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the current ammo.
        /// </summary>
        /// <value>
        /// The current ammo.
        /// </value>
        public Int16 CurrentAmmo
        {
            get { return GetValue<MatchEventReportStatusPG, Int16>(c => c.CurrentAmmo); }
            set { SetValue<MatchEventReportStatusPG, Int16>(c => c.CurrentAmmo, value); }
        }

        /// <summary>
        /// Gets or sets the total shot count.
        /// </summary>
        /// <value>
        /// The total shot count.
        /// </value>
        public Int16 TotalShotCount
        {
            get { return GetValue<MatchEventReportStatusPG, Int16>(c => c.TotalShotCount); }
            set { SetValue<MatchEventReportStatusPG, Int16>(c => c.TotalShotCount, value); }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Executes the action.
        /// </summary>
        protected override void ExecuteAction()
        {
            // Running the event only pushes the ammo and shot count onto the host device's
            // display.
            HostDevice.UpdateStatus(this);
        }

        /// <summary>
        /// Indicates whether the event is a match event that was previously recorded
        /// </summary>
        /// <param name="matchEvent">The match event.</param>
        /// <returns></returns>
        public override Boolean IsMatchingExecutedEvent(IMatchEvent matchEvent)
        {
            // Never matches, because status events are not stored and so can't be replayed.
            return false;
        }

        /// <summary>
        /// Converts to matchevent.
        /// </summary>
        /// <returns>
        /// A match event object
        /// </returns>
        public override MatchEvent ToMatchEvent()
        {
            // Returns null because the event is never turned into a stored match event; callers
            // must allow for that.
            return null;
        }

        #endregion
    }
}
