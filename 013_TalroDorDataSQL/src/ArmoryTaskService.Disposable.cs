/*
 * Holds the shared state of the armory task service (its dependencies, the in-memory task queue,
 * the wait handle the background worker blocks on, and the connection and sync flags) and its
 * disposal. Disposing signals the handle so a waiting worker wakes; once it sees the disposed
 * flag, it leaves its loop.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using TalroDor.Common;
using TalroDor.Common.Enums;
using TalroDor.Common.Services;
using TalroDor.Data.Services;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;
using PelbeNo.Common.Utility;
using TalroDor.Data.SQL.Helpers;

namespace TalroDor.Data.SQL
{
    public partial class ArmoryTaskService
    {
        #region Instance Variables

        private readonly IWebApiService _webApiService;
        private readonly IArmoryService _armoryService;
        private readonly ILicenseProvider _licenseProvider;
        private readonly IEventHub _eventHub;

        /// <summary>
        /// Starts unsignalled, so the worker thread blocks until a task is queued, stored tasks are
        /// requeued, or disposal signals it.
        /// </summary>
        private readonly ManualResetEvent _taskQueueHandle = new ManualResetEvent(false);
        private readonly ConcurrentQueue<ArmoryDeviceTaskBase> _tasksQueue = new ConcurrentQueue<ArmoryDeviceTaskBase>();
        private readonly NetUtility _netUtility;

        /// <summary>
        /// While false, new tasks are only persisted through the armory service and not put in the
        /// in-memory queue.
        /// </summary>
        private bool _isConnectedToIceApi;
        private BarracksSyncState _barracksSyncState;

        private bool _disposed;
        private bool _disposing;

        #endregion

        #region Methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The lock and the _disposed check make repeated calls do nothing; only the explicit
        /// Dispose path signals the worker.
        /// </summary>
        private void Dispose(bool disposing)
        {
            lock (this)
            {
                if (_disposed) return;

                if (disposing)
                {
                    _disposing = true;
                    _taskQueueHandle.Set();
                    _disposing = false;
                }

                _disposed = true;
            }
        }

        #endregion
    }
}
