using System.Collections.ObjectModel;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// A group of host devices that is dragged as one onto a team or a team role.
    /// </summary>
    public class HostDeviceGroupViewModel : BaseViewModel<HostDeviceGroupViewModel>
    {
        public HostDeviceGroupViewModel()
        {
            HostDevices = new ObservableCollection<HostDeviceViewModel>();
        }

        public ObservableCollection<HostDeviceViewModel> HostDevices
        {
            get { return GetValue(c => c.HostDevices); }
            private set { SetValue(c => c.HostDevices, value); }
        }
    }
}
