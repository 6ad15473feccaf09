using TalroDor.Desktop.ViewModels.Interfaces;
using System.Threading;
using PelbeNo.IO.Ports.Services;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// The base class to the write functionality of a deviceSettingViewModel.
    /// </summary>
    public abstract class BaseDeviceSettingViewModel : BaseViewModel<BaseDeviceSettingViewModel>, IDeviceSetting
    {
        #region Properties


        /// <summary>
        /// The data source that is passed in the constructor.
        /// </summary>
        protected ISerialPortService SerialPortService;

        /// <summary>
        /// Descendants issue their read of the device setting here.
        /// </summary>
        public abstract void Request();

        /// <summary>
        /// This is an incremental variable that decribes the order the setting will be executed in.
        /// </summary>
        public int ExecutionIndex { get; protected set; } = 2;

        #endregion

        #region Constructor

        /// <summary>
        /// This constructor is a compulsory inheritance to all user control constructors.
        /// </summary>
        /// <param name="serialPortService">The serial port service that is used across settings for any devices that use serial ports.</param>
        protected BaseDeviceSettingViewModel(ISerialPortService serialPortService)
        {
            SerialPortService = serialPortService;
            SettingStatus = SettingStatus.Sleep;
        }

        #endregion

        #region Bindings

        /// <summary>
        /// The setting status binding. This pertains to the state that the setting is currently in.
        /// </summary>
        public SettingStatus SettingStatus
        {
            get => GetValue<SettingStatus>(c => c.SettingStatus);
            set
            {
                SetValue(c => c.SettingStatus, value);
                // Every status change re-queries all relay commands so buttons bound to this
                // setting enable or disable immediately.
                PelbeNo.Windows.Commands.RelayCommand.FireCanExecuteChanged();
            }
        }

        #endregion

        #region Client Passthrough Methods

        /// <summary>
        /// The client passthrough method to set the setting status from the client to a descendant.
        /// </summary>
        /// <param name="settingStatus"></param>
        public void SetSettingStatus(SettingStatus settingStatus)
        {
            SettingStatus = settingStatus;
        }

        #endregion

        #region Service Connection Dependent Methods

        /// <summary>
        /// Acts as a guard against overlapping writes: returns false, changing nothing, if a write
        /// is already processing.
        /// </summary>
        protected bool DidToggleSettingStatusToProcessing()
        {
            if (SettingStatus == SettingStatus.Processing)
                return false;
            SetSettingStatus(SettingStatus.Processing);
            return true;
        }

        /// <summary>
        /// Toggles the setting status to process and queues a write thread.
        /// </summary>
        protected void WriteIfToggledStatusToProcessing()
        {
            // If the status was toggled to processing, queue the write thread.
            if (DidToggleSettingStatusToProcessing())
            {
                // The write runs on a pool thread, so WriteThread must not touch UI-bound state
                // without marshalling and is responsible for moving the status out of Processing
                // when done.
                ThreadPool.QueueUserWorkItem(WriteThread);
            }
        }

        /// <summary>
        /// The write thread that descendants override.
        /// </summary>
        /// <param name="state"></param>
        protected virtual void WriteThread(object state)
        {
        }
        #endregion
    }
}
