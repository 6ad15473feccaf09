/*
 * Keeps host view models keyed by ZigbeeAddress and respawns each one repeatedly. Adding a model
 * starts a thread-pool work item that calls Respawn, waits 50 ms and repeats for as long as the
 * address stays in the dictionary. RemoveFromQueue ends the loop for one address; Stop clears the
 * dictionary and so ends them all. Each running loop occupies a pool thread, because it blocks in
 * Thread.Sleep.
 */
using System.Collections.Concurrent;
using System.Threading;
using TalroDor.Windows.ViewModels.Helpers;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class MatchHostDeviceViewModelRespawnQueue
    {
        private const int MillisecondWaitBetweenServerKill = 50;
        private readonly ConcurrentDictionary<string, MatchHostDeviceViewModel> _matchHostDeviceViewModels = new ConcurrentDictionary<string, MatchHostDeviceViewModel>();

        public void AddToQueue(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // When the address is already queued, the call returns before starting another loop.
            if (_matchHostDeviceViewModels.ContainsKey(matchHostDeviceViewModel.ZigbeeAddress))
                return;

            _matchHostDeviceViewModels.TryAdd(matchHostDeviceViewModel.ZigbeeAddress, matchHostDeviceViewModel);
            RespawnWhileInQueueThread(matchHostDeviceViewModel);
        }

        public void RemoveFromQueue(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            MatchHostDeviceViewModel viewModel;
            _matchHostDeviceViewModels.TryRemove(matchHostDeviceViewModel.ZigbeeAddress, out viewModel);
        }

        public void Stop()
        {
            _matchHostDeviceViewModels.Clear();
        }

        #region Private Methods

        private bool RespawnInQueue(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            matchHostDeviceViewModel.Respawn(null);
            // Paces the respawns 50 ms apart. Membership is checked only after the sleep, so a
            // removal can still let the respawn already in progress finish first.
            Thread.Sleep(MillisecondWaitBetweenServerKill);

            return MatchHostDeviceViewModelsInQueue(matchHostDeviceViewModel.ZigbeeAddress);
        }

        private void RespawnWhileInQueue(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Checked before the first respawn, so a removal between AddToQueue and the start of
            // the work item means no respawn happens.
            var keepRespawning = MatchHostDeviceViewModelsInQueue(matchHostDeviceViewModel.ZigbeeAddress);

            while (keepRespawning)
            {
                keepRespawning = RespawnInQueue(matchHostDeviceViewModel);
            }
        }

        private void RespawnWhileInQueueThread(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // ReSharper disable once AccessToModifiedClosure
            ThreadPool.QueueUserWorkItem(x => RespawnWhileInQueue(matchHostDeviceViewModel));
        }

        private bool MatchHostDeviceViewModelsInQueue(string zigbeeAddress)
        {
            return _matchHostDeviceViewModels.ContainsKey(zigbeeAddress);
        }

        #endregion
    }
}
