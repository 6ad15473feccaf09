/*
 * Event data for a detail added to a service, carrying the service id plus the detail's id, name
 * and progress values.
 */
using TalroDor.Web.Common.Interfaces;
using System;

namespace TalroDor.Web.Common.EventArguments
{
    public class AddedCombatServiceDetailEventArgs : EventArgs
    {
        /// <summary>
        /// Copies Id, Name, CurrentProgress and TotalProgress from the detail into the field-wise
        /// constructor. The detail must not be null, since its members are read before this body
        /// runs.
        /// </summary>
        public AddedCombatServiceDetailEventArgs(Guid serviceId, TalroDorServiceDetail combatServiceDetail) : this(serviceId, combatServiceDetail.Id, combatServiceDetail.Name, combatServiceDetail.CurrentProgress, combatServiceDetail.TotalProgress)
        {
        }

        public AddedCombatServiceDetailEventArgs(Guid serviceId, Guid deatilId, string name, int currentProgress, int totalProgress)
        {
            ServiceId = serviceId;
            DetailId = deatilId;
            TotalProgress = totalProgress;
            CurrentProgress = currentProgress;
            Name = name;
        }

        public string Name { get; private set; }

        public Guid ServiceId { get; private set; }

        public int CurrentProgress { get; private set; }

        public int TotalProgress { get; private set; }

        public Guid DetailId { get; private set; }
    }
}
