/*
 * Runs a sequence of chain links in the order they were added and stops at the first one that
 * fails. Unless OverrideAndDisableBenchmark is set, each link is wrapped in a benchmark step.
 * Benchmark events are subscribed before the first link, and they are unsubscribed and the load is
 * completed only after all links succeed. Disposing unsubscribes again and disposes every link.
 */
using TalroDor.Desktop.ViewModels.Mobile.Services;
using TalroDor.Mobile.Common.Data;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class GameLoader : IDisposable
    {
        /// <summary>
        /// Keys come from an ever-increasing counter, so the sorted order is the insertion order.
        /// </summary>
        private readonly SortedList<int, BaseChainLink> _links = new SortedList<int, BaseChainLink>();
        private int _nextIndex = 0;
        private readonly IMobilePushService _mobilePushService = Container.GetObject<IMobilePushService>();

        public bool OverrideAndDisableBenchmark { get; set; } = false;

        public void Add(BaseChainLink link)
        {
            _links.Add(_nextIndex++, link);
        }

        public bool Execute()
        {
            if (!OverrideAndDisableBenchmark)
                BenchmarkUtility.SubscribeToEvents();

            foreach (var link in _links)
            {
                if (!OverrideAndDisableBenchmark)
                    BenchmarkUtility.StartBenchmarkStep(link.Value);
                var successful = link.Value.Execute();
                // On failure the open step is left unclosed, and events stay subscribed until
                // Dispose.
                if (!successful)
                    return false;
                if (!OverrideAndDisableBenchmark)
                    BenchmarkUtility.CloseBenchmarkStep();
            }

            if (!OverrideAndDisableBenchmark)
            {
                BenchmarkUtility.UnsubscribeEvents();
                BenchmarkUtility.CompleteLoad();
            }

            return true;
        }

        /// <summary>
        /// Update the device errors in the Mobile API
        /// </summary>
        private void OnDeviceErrorsChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            // Pushes only when the service is the concrete MobilePushService. The sender must be
            // an ObservableCollection of ILoadableDevice, or the cast throws.
            if (_mobilePushService is MobilePushService)
            {
                var devices = ((System.Collections.ObjectModel.ObservableCollection<ILoadableDevice>) sender)
                    .Select(x => new LoadableMobileDevice(x)).ToList();
                _mobilePushService.UpdateDeviceErrors(devices);
            }
        }

        private void ReleaseUnmanagedResources()
        {
            foreach (var link in _links)
            {
                link.Value.Dispose();
            }
        }

        public void Dispose()
        {
            BenchmarkUtility.UnsubscribeEvents();
            ReleaseUnmanagedResources();
            // The links are already disposed at this point, so the finalizer is skipped to avoid
            // disposing them a second time.
            GC.SuppressFinalize(this);
        }

        ~GameLoader()
        {
            ReleaseUnmanagedResources();
        }

    }
}
