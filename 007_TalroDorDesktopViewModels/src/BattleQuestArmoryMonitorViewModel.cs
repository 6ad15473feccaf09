/*
 * Monitors every armory device by polling its status over the serial module and classifying each
 * reply. The constructor loads the device groups and starts a thread-pool loop that blocks on a
 * gate; PageLoaded subscribes to concise status responses and opens the gate, and PageUnloaded
 * closes it and unsubscribes. Each ping cycle clears the per-device reply flags, sends requests to
 * devices that have not replied up to three times, then marks silent devices Offline. The response
 * handler sets those flags, resets the miss counters and picks a status from the reported preload
 * hashes and sync state, resending any preloads that don't match.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

using TalroDor.Data.Services;

using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using BattleQuestArmoryItemStatus = TalroDor.Common.Enums.BattleQuestArmoryItemStatus;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestArmoryMonitorViewModel : BattleQuestBaseSubPageViewModel<BattleQuestArmoryMonitorViewModel>
    {
        public readonly BattleQuestPlayPageViewModel Parent;

        /// <summary>
        /// Read by the polling thread between sends; when false, the thread leaves the current
        /// cycle early.
        /// </summary>
        private bool _runDevicePinger;
        private const int RetryAttemptsPerCycle = 3;
        /// <summary>
        /// With a value of 1, a single cycle without any reply marks a device Offline.
        /// </summary>
        private const int CyclesBeforeOffline = 1;
        private readonly IArmoryService _armoryService = Container.GetObject<IArmoryService>();
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
        /// <summary>
        /// Starts closed, so the polling thread waits until StartPinger opens it.
        /// </summary>
        private readonly ManualResetEvent _pingGate = new ManualResetEvent(false);

        public BattleQuestArmoryMonitorViewModel(BattleQuestPlayPageViewModel parent)
        {
            Parent = parent;
            LoadArmory();
            // The loop runs on a pool thread for the life of the view model but sends nothing
            // until the gate is opened.
            System.Threading.ThreadPool.QueueUserWorkItem(c => PingingThread());
        }

        public ObservableCollection<BattleQuestArmoryGroupViewModel> Groups
        {
            get { return GetValue<ObservableCollection<BattleQuestArmoryGroupViewModel>>(c => Groups); }
            set { SetValue(c => Groups, value); }
        }

        /// <summary>
        /// Evaluated again on every read, so it reflects the current Groups collection.
        /// </summary>
        public IEnumerable<BattleQuestArmoryItemViewModel> AllItems
        {
            get { return Groups.SelectMany(x => x.Items); }
        }

        private void LoadArmory()
        {
            var newGroups =
                _armoryService.GetArmoryDeviceGroups(
                    GetFacilityId(),
                    ArmoryGroupType.Any)
                    .Select(x => new BattleQuestArmoryGroupViewModel(x));
            Groups = new ObservableCollection<BattleQuestArmoryGroupViewModel>(newGroups);
        }

        public override void PageLoaded()
        {
            base.PageLoaded();
            // Subscribes before starting the pinger so that replies to the first requests are not
            // missed.
            ChangeSubscription(true);
            StartPinger();
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();
            // Stops the pinger before unsubscribing, which is the reverse of the order in
            // PageLoaded.
            StopPinger();
            ChangeSubscription(false);
        }
        
        public void StartPinger()
        {
            // Ignored while the page is not loaded.
            if (!IsPageLoaded)
            {
                return;
            }

            _runDevicePinger = true;
            _pingGate.Set();
        }
        
        public void StopPinger()
        {
            // Closing the gate first makes the next WaitOne block; clearing the flag makes the
            // running cycle stop at its next check.
            _pingGate.Reset();
            _runDevicePinger = false;
        }

        private void ChangeSubscription(bool subscribe)
        {
            _eventHub.ChangeSubscription<ClientStatusResponseV3Concise>(OnStatusResponseConcise, subscribe);
        }

        private void PingingThread()
        {
            while (!Disposed)
            {
                // Cycles run back to back while the gate is open and the flag is set; the only
                // pauses are the 50 ms waits after each attempt.
                while (_pingGate.WaitOne() && _runDevicePinger)
                {
                    AllItems.ForEach(x => x.StatusRequestReceivedThisCycle = false);

                    // Send out status requests, up to three times, or until all responded.
                    var attempt = 0;
                    while (attempt++ < RetryAttemptsPerCycle && _runDevicePinger)
                    {
                        // Rebuilt on each attempt so that devices that answered since the last
                        // attempt are not asked again.
                        var noResponse = AllItems.Where(x => x.StatusRequestReceivedThisCycle == false).ToList();
                        if (noResponse.Any() == false)
                        {
                            break;
                        }
        
                        // Continue to send status requests.
                        foreach (var device in noResponse)
                        {
                            if (_runDevicePinger == false)
                            {
                                break;
                            }
                            
                            // A reply can arrive while this list is being sent, so devices that
                            // answered in the meantime are skipped.
                            if (device.StatusRequestReceivedThisCycle)
                            {
                                continue;
                            }
        
                            new ServerStatusRequestV3(device.HostAddress, true, false).Send();
                        }
                        
                        // Waits for the serial queue to empty so that the 50 ms wait begins after
                        // the requests have left the queue.
                        SerialCommandCenterModuleManager.Instance.WaitForQueueToEmpty();
        
                        // Wait a bit for all responses to come in.
                        System.Threading.Thread.Sleep(50);
                    }
                    
                    // Mark those who didn't respond as having no response.
                    if (_runDevicePinger == false)
                    {
                        // Leaving here skips the offline marking, so stopping mid-cycle does not
                        // mark devices that had no full chance to answer.
                        break;
                    }
                    
                    // The counter is incremented only for devices that did not answer, because &&
                    // short-circuits.
                    AllItems
                        .Where(x => x.StatusRequestReceivedThisCycle == false && ++x.RecentStatusRequestCyclesWithoutResponse >= CyclesBeforeOffline)
                        .ForEach(x => x.Status = BattleQuestArmoryItemStatus.Offline);
                }
            }
        }

        private void OnStatusResponseConcise(ClientStatusResponseV3Concise status)
        {
            // Matches the reply to a device by its address; replies from unknown addresses are
            // ignored.
            var device = AllItems.FirstOrDefault(x => x.HostAddress == status.SourceAddress);
            if (device == null)
            {
                return;
            }
            
            // Only process one response per cycle.
            if (device.StatusRequestReceivedThisCycle)
            {
                return;
            }

            device.StatusRequestReceivedThisCycle = true;

            device.RecentStatusRequestCyclesWithoutResponse = 0;

            // A device that reports it is in a game gets OfflineIsInGame, and its preloads and
            // battery are not checked.
            if (status.InGame)
            {
                device.Status = BattleQuestArmoryItemStatus.OfflineIsInGame;
            }
            else
            {
                // Each hash the device reports is compared with the one held by the parent's
                // options.
                var hasRightColorPreload = status.ColorPreloadHash == Parent.Options.ColorPreloadHash;
                var hasRightRolesPreload0 = status.RolesSet0PreloadHash == Parent.Options.RolesSet0PreloadHash;
                var hasRightRolesPreload1 = status.RolesSet1PreloadHash == Parent.Options.RolesSet1PreloadHash;
                if (!hasRightColorPreload || !hasRightRolesPreload0 || !hasRightRolesPreload1)
                {
                    device.Status = BattleQuestArmoryItemStatus.PreloadIssue;
                    if (!hasRightRolesPreload0 || !hasRightRolesPreload1)
                    {
                        // A mismatch in either roles set resends all role preload commands for
                        // this device; only the kinds that mismatch are resent.
                        SendRolesPreload(device);
                    }
                    if (!hasRightColorPreload)
                    {
                        SendColorPreload(device);
                    }
                }
                else if (status.IsSynced == false)
                {
                    // Matching hashes without sync still count as a preload issue, but nothing is
                    // resent.
                    device.Status = BattleQuestArmoryItemStatus.PreloadIssue;
                }
                else
                {
                    device.Status = BattleQuestArmoryItemStatus.Ready;
                }
        
                // Marked low battery if any reported device issue says so.
                device.IsLowBattery = status.DeviceIssues.Any(x => x.IsLowBattery);
            }
        }

        private void SendRolesPreload(BattleQuestArmoryItemViewModel device)
        {
            foreach (var command in Parent.Options.GetRolesPreload(device.HostAddress))
            {
                command.Send();
            }
        }
        
        private void SendColorPreload(BattleQuestArmoryItemViewModel device)
        {
            Parent.Options.GetColorPreload(device.HostAddress).Send();
        }
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Clears the flag and opens the gate so the polling thread wakes from WaitOne, leaves
            // the inner loop and can check Disposed again.
            _runDevicePinger = false;
            _pingGate.Set();
        }
    }
}
