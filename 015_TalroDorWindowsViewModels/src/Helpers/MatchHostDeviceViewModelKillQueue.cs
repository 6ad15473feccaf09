/*
 * Keeps re-sending a kill to each queued device until that device leaves the queue. AddToQueue
 * keys devices by ZigbeeAddress, ignores an address that is already present, and starts a
 * thread-pool loop. The loop calls Kill with one shared command sender, waits 50 ms, and checks
 * the address again. RemoveFromQueue or Stop ends a loop by removing its address, and the loop
 * exits at its next check.
 */
using System.Collections.Concurrent;
using System.Threading;
using PelbeNo.Common.Helpers;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class MatchHostDeviceViewModelKillQueue
    {
        private readonly ConcurrentDictionary<string, MatchHostDeviceViewModel> _matchHostDeviceViewModels = new ConcurrentDictionary<string, MatchHostDeviceViewModel>();
        /// <summary>
        /// One sender is shared by every loop, so concurrent loops all issue their kills through
        /// it.
        /// </summary>
        private readonly ZigbeeCommandSender _zigbeeCommandSender = new ZigbeeCommandSender(20, 5);

        public void AddToQueue(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // A queued address already has a loop running, so adding it again does nothing.
            if (_matchHostDeviceViewModels.ContainsKey(matchHostDeviceViewModel.ZigbeeAddress))
                return;

            _matchHostDeviceViewModels.TryAdd(matchHostDeviceViewModel.ZigbeeAddress, matchHostDeviceViewModel);
            KillWhileInQueueThread(matchHostDeviceViewModel);
        }

        public void RemoveFromQueue(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            MatchHostDeviceViewModel dummy;
            _matchHostDeviceViewModels.TryRemove(matchHostDeviceViewModel.ZigbeeAddress, out dummy);
        }

        public void Stop()
        {
            // Emptying the dictionary makes every running loop stop at its next membership check.
            _matchHostDeviceViewModels.Clear();
        }

        private const int MillisecondWaitBetweenServerKill = 50;

        private bool KillInQueue(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            matchHostDeviceViewModel.Kill(_zigbeeCommandSender);
            // The pause sets the pace of repeated kills for one device. Without it, the loop would
            // send commands back to back.
            Thread.Sleep(MillisecondWaitBetweenServerKill);

            return MatchHostDeviceViewModelsInQueue(matchHostDeviceViewModel.ZigbeeAddress);
        }

        private void KillWhileInQueue(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            while (MatchHostDeviceViewModelsInQueue(matchHostDeviceViewModel.ZigbeeAddress))
            {
                KillInQueue(matchHostDeviceViewModel);
            }
        }

        private void KillWhileInQueueThread(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Running on the thread pool keeps AddToQueue from blocking while the loop repeats.
            ThreadPool.QueueUserWorkItem(x =>
            {
                KillWhileInQueue(matchHostDeviceViewModel);
            });
        }

        private bool MatchHostDeviceViewModelsInQueue(string zigbeeAddress)
        {
            return _matchHostDeviceViewModels.ContainsKey(zigbeeAddress);
        }
    }
}
