/*
 * Updates firmware on a list of wired targets strictly one after another. Update takes the next
 * target and starts a device update; its completion handler records the new version, publishes a
 * device-changed event on the shared event hub, raises Completed and calls Update again. The chain
 * is therefore driven by completion callbacks until the list is exhausted and Finished is raised.
 */
using System;
using TalroDor.Desktop.ViewModels.EventArguments;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
using PelbeNo.IO.Ports.UsbDevice.Utility;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class WiredTargetUpdater
    {
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
        private readonly TargetWiredViewModel[] _targetWiredViewModels;
        /// <summary>
        /// Starts at -1 so the first advance selects index 0; it is never reset, so a finished
        /// updater stays finished.
        /// </summary>
        private int _index = -1;
        private TargetWiredViewModel _targetWiredViewModel;

        #region Constructors

        public WiredTargetUpdater(TargetWiredViewModel[] targetWiredViewModels)
        {
            _targetWiredViewModels = targetWiredViewModels;
        }

        public event EventHandler Completed;

        public event EventHandler Finished;

        public event EventHandler<TargetUpdateProgressChangedEventArgs> Progressing;

        #endregion

        public void Update()
        {
            GetNextTargetWiredViewModel();

            if (_targetWiredViewModel == null)
            {
                // Also the path for an empty array, where Finished is raised on the first call
                // without any update. With two targets the events are Completed, Completed,
                // Finished.
                Finished?.Invoke(this, EventArgs.Empty);
                return;
            }

            var updateTargetDevice = new UpdateTargetDevice(_targetWiredViewModel.Address, _targetWiredViewModel.Version);
            updateTargetDevice.UpdateComplete += UpdateTargetDeviceOnUpdateComplete;
            updateTargetDevice.UpdateProgressChanged += UpdateTargetDeviceOnUpdateProgressChanged;
            updateTargetDevice.Update();
        }

        private void GetNextTargetWiredViewModel()
        {
            // Past the end every further call yields null, because the index keeps rising.
            _targetWiredViewModel = ++_index >= _targetWiredViewModels.Length ? null : _targetWiredViewModels[_index];
        }

        private void UpdateTargetDeviceOnUpdateComplete(object sender, TargetUpdateCompleteEventArgs e)
        {
            _targetWiredViewModel.Version = e.CurrentVersion;
            var armoryDeviceChangedEventArgs = new ArmoryDeviceChangedEventArgs.Builder(this).SetId(_targetWiredViewModel.Id)
                                                                                             .SetSoftwareVersion(e.CurrentVersion.ToStringWithModifier())
                                                                                             .Build();
            _eventHub.Publish(armoryDeviceChangedEventArgs);
            Completed?.Invoke(this, EventArgs.Empty);
            // Calling Update here starts the next target only after the previous one reports
            // completion.
            Update();
        }

        private void UpdateTargetDeviceOnUpdateProgressChanged(object sender, TargetUpdateProgressChangedEventArgs e)
        {
            Progressing?.Invoke(this, e);
        }
    }
}
