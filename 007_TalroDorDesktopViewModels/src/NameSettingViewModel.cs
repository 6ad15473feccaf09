/*
 * Reads a device's name over the serial port service and writes it back. Editing Name goes through
 * the base class's write-status handling. Request and WriteThread set SettingStatus from each
 * reply.
 */
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.Services;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class NameSettingViewModel : BaseDeviceSettingViewModel
    {
        public NameSettingViewModel(ISerialPortService serialPortService) : base(serialPortService)
        {
            SerialPortService = serialPortService;
        }
        #region Properties
        public ClientNameResponse ClientNameResponse
        {
            get => GetValue<NameSettingViewModel, ClientNameResponse>(c => c.ClientNameResponse);
            set => SetValue<NameSettingViewModel, ClientNameResponse>(c => c.ClientNameResponse, value);
        }
        public string Name
        {
            get => GetValue<NameSettingViewModel, string>(c => c.Name);
            set
            {
                // An unchanged value returns early, so setting the same name again changes no
                // status and starts no write.
                if (value == Name)
                    return;
                WriteIfToggledStatusToProcessing();
                SetValue<NameSettingViewModel, string>(c => c.Name, value);
            }
        }
        #endregion
        public override void Request()
        {
            var response = SerialPortService.SendServerNameRequest();
            // A null reply throws before anything is stored, so Name and SettingStatus stay
            // unchanged on that path.
            ClientNameResponse = response ?? throw new Helpers.CombatDesktopException("UNABLE TO GET ClientNameResponse");
            // This assignment goes through the Name setter above, so a new name also calls
            // WriteIfToggledStatusToProcessing. SettingStatus is set on the next line, so that is
            // the last status this method writes.
            Name = response.Name;
            SettingStatus = response.IsError ? SettingStatus.ErrorWhenGetting : SettingStatus.ValueReceived;
        }
        protected override void WriteThread(object state)
        {
            var response = SerialPortService.SendServerWriteName(Name);
            // A null reply counts as an error through the ?? true fallback. That path and IsError
            // both set ErrorWhenGetting, even though this is a write.
            SettingStatus = response?.IsError ?? true ? SettingStatus.ErrorWhenGetting : SettingStatus.ValueReceived;
        }
    }
}
