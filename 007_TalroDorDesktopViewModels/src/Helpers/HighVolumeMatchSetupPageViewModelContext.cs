/*
 * Match setup context for a fixed set of loadable devices, with optional status refresh limits and
 * its own cancellation flag. The four-argument constructors store the limits. The other
 * constructors leave them null so the base values apply. Every constructor chains to the one that
 * stores the device set.
 */
using System.Collections.Generic;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class HighVolumeMatchSetupPageViewModelContext : MatchSetupPageViewModelContext
    {
        private short? _minimumStatusRateMilliseconds;
        private short? _maximumStatusRateMilliseconds;

        public HighVolumeMatchSetupPageViewModelContext(
            MatchSetupViewModel matchSetupPageViewModel,
            ILoadableDevice loadableDevice, 
            short minimumStatusRateMilliseconds,
            short maximumStatusRateMilliseconds) : this(matchSetupPageViewModel, new[] { loadableDevice }, minimumStatusRateMilliseconds, maximumStatusRateMilliseconds)
        {
        }

        public HighVolumeMatchSetupPageViewModelContext(
            MatchSetupViewModel matchSetupPageViewModel,
            IEnumerable<ILoadableDevice> loadableDevice,
            short minimumStatusRateMilliseconds,
            short maximumStatusRateMilliseconds) : this(matchSetupPageViewModel, loadableDevice)
        {
            _minimumStatusRateMilliseconds = minimumStatusRateMilliseconds;
            _maximumStatusRateMilliseconds = maximumStatusRateMilliseconds;
        }

        public HighVolumeMatchSetupPageViewModelContext(MatchSetupViewModel matchSetupPageViewModel, ILoadableDevice loadableDevice) : this(matchSetupPageViewModel, new[] { loadableDevice })
        {
        }

        /// <summary>
        /// One-way flag: once Cancel sets it, CancellationPending stays true, because nothing
        /// clears it.
        /// </summary>
        private bool _cancel = false;

        public HighVolumeMatchSetupPageViewModelContext(MatchSetupViewModel matchSetupPageViewModel, IEnumerable<ILoadableDevice> loadableDevices) : base(matchSetupPageViewModel)
        {
            AllLoadableDevices = loadableDevices;
        }

        public sealed override IEnumerable<ILoadableDevice> AllLoadableDevices { get; }

        /// <summary>
        /// True when this context was cancelled or the base reports a pending cancellation.
        /// </summary>
        public override bool CancellationPending
        {
            get
            {
                return _cancel || base.CancellationPending;
            }
        }

        /// <summary>
        /// Built with a maximum of 1000, this returns 1000; built without limits, it returns the
        /// base value.
        /// </summary>
        public override short GetMaximumRefreshTime()
        {
            return _maximumStatusRateMilliseconds ?? base.GetMaximumRefreshTime();
        }

        public override short GetMinimumRefreshTime()
        {
            return _minimumStatusRateMilliseconds ?? base.GetMinimumRefreshTime();
        }

        public void Cancel()
        {
            _cancel = true;
        }
    }
}
