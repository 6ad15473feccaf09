using System;
using System.Web;



namespace TalroDor.Web.Common.Interfaces {
    /// <summary>
    /// One unit of work in a TalroDorService. It raises Done when it finishes.
    /// </summary>
    public interface TalroDorServiceDetail {
        event EventHandler<EventArguments.CombatServiceDetailEventArgs> CurrentProgressChanged;
        event EventHandler Done;

        int CurrentProgress { get; }
        Guid Id {  get; }
        bool IsProcessCompleted {  get; }
        bool IsRunning { get; }
        string Name { get; }
        int TotalProgress { get; }
        HttpContext HttpContext { get; }
        bool RequiresHttpContext { get; }


        /// <summary>
        /// The context is passed as object. RequiresHttpContext tells whether one is needed.
        /// </summary>
        void BeginProcessing(object httpcontext);

        void Cancel();
    }
}
