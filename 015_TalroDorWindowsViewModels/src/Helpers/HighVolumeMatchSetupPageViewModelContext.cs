/*
 * Carries the setup context for loading one or more devices, optionally with caller-chosen bounds
 * on status refresh time and a local cancel flag. The four constructors all funnel into the one
 * that stores the device list. Only the two taking rate arguments fill the nullable bounds, so the
 * other two leave both refresh getters deferring to the base. Cancel sets a flag that
 * CancellationPending reports alongside the base's own pending state.
 */
using System.Collections.Generic;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class HighVolumeMatchSetupPageViewModelContext : MatchSetupPageViewModelContext
    {
        /// <summary>
        /// Null unless a rate-taking constructor was used; null means the matching getter falls
        /// back to the base value.
        /// </summary>
        private readonly short? _minimumStatusRateMilliseconds;
        private readonly short? _maximumStatusRateMilliseconds;

        /// <summary>
        /// Set only by Cancel and never cleared, so once cancelled this context stays cancelled.
        /// </summary>
        private bool _cancel;

        public HighVolumeMatchSetupPageViewModelContext(MatchSetupPageViewModel matchSetupPageViewModel, ILoadableDevice loadableDevice, short minimumStatusRateMilliseconds, short maximumStatusRateMilliseconds)
            : this(matchSetupPageViewModel, new[] { loadableDevice }, minimumStatusRateMilliseconds, maximumStatusRateMilliseconds)
        {
        }

        public HighVolumeMatchSetupPageViewModelContext(MatchSetupPageViewModel matchSetupPageViewModel, IEnumerable<ILoadableDevice> loadableDevice, short minimumStatusRateMilliseconds, short maximumStatusRateMilliseconds)
            : this(matchSetupPageViewModel, loadableDevice)
        {
            _minimumStatusRateMilliseconds = minimumStatusRateMilliseconds;
            _maximumStatusRateMilliseconds = maximumStatusRateMilliseconds;
        }

        public HighVolumeMatchSetupPageViewModelContext(MatchSetupPageViewModel matchSetupPageViewModel, ILoadableDevice loadableDevice)
            : this(matchSetupPageViewModel, new[] { loadableDevice })
        {
        }

        public HighVolumeMatchSetupPageViewModelContext(MatchSetupPageViewModel matchSetupPageViewModel, IEnumerable<ILoadableDevice> loadableDevices)
            : base(matchSetupPageViewModel)
        {
            AllLoadableDevices = loadableDevices;
        }

        /// <summary>
        /// Sealed so that no subclass can override the property the constructor assigns.
        /// </summary>
        public sealed override IEnumerable<ILoadableDevice> AllLoadableDevices { get; set; }
        
        public override bool CancellationPending
        {
            get { return _cancel || base.CancellationPending; }
        }

        /// <summary>
        /// Example: built with minimum 100 and maximum 500 this returns 500; built without rates it
        /// returns whatever the base returns.
        /// </summary>
        public override short GetMaximumRefreshTime()
        {
            if (!_maximumStatusRateMilliseconds.HasValue)
            {
                return base.GetMaximumRefreshTime();
            }

            return _maximumStatusRateMilliseconds.Value;
        }

        public override short GetMinimumRefreshTime()
        {
            if (!_minimumStatusRateMilliseconds.HasValue)
            {
                return base.GetMinimumRefreshTime();
            }

            return _minimumStatusRateMilliseconds.Value;
        }

        public void Cancel()
        {
            _cancel = true;
        }
    }
}
