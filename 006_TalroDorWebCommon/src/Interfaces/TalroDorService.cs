/*
 * A named service, identified by a Guid, that holds TalroDorServiceDetail units and raises events
 * when units are added or removed, when progress changes and when its own status changes.
 */
using TalroDor.Web.Common.Enums;
using System;



namespace TalroDor.Web.Common.Interfaces {
    public interface TalroDorService {
        event EventHandler<EventArguments.AddedCombatServiceDetailEventArgs> AddedCombatServiceDetail;
        event EventHandler<EventArguments.CombatServiceStatusEventArgs> CombatServiceStatusChanged;
        event EventHandler<EventArguments.CombatServiceDetailEventArgs> CurrentProgressChanged;
        event EventHandler<EventArguments.RemovedCombatServiceDetailEventArgs> RemovedCombatServiceDetailEvent;

        TalroDorServiceDetail[] CombatServiceDetails { get; }
        /// <summary>
        /// Changes are raised through CombatServiceStatusChanged. The values are Ready, Running,
        /// Stopping and Stopped.
        /// </summary>
        CombatServiceStatus CombatServiceStatus { get; }
        Guid Id { get; }
        string Name { get; }

        void Execute();

        void ForceStop();

        void Start();

        void Stop();
    }


}
