/*
 * Reads a command center module's Zigbee channel when the view is refreshed, and writes it back
 * when a new channel is selected, over either a serial or a TCP communicator. Each step runs on a
 * thread-pool thread: it sends one command, then blocks on an AutoResetEvent until the matching
 * acknowledgement handler signals it or a timeout expires. On success the step queues the next
 * one; on timeout it sets the status to Failed and the chain stops. Both chains enter command
 * mode, then request or write the channel, then exit. CurrentSettingStatus is Idle while a chain
 * is running, which disables refresh and makes the channel setter skip a write.
 */
using System;
using System.Linq;
using System.Threading;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Helpers;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using TalroDor.Common.Helpers;

namespace TalroDor.Windows.ViewModels
{
    public class ConfigurableCommandCenterModuleViewModel : ConfigurableDeviceViewModel
    {
        /// <summary>
        /// Pause taken before every enter-command-mode send; the four wait constants below are
        /// timeouts for the matching acknowledgements.
        /// </summary>
        private const int ResponseWaitMilliseconds = 1600;
        /// <summary>
        /// The enter wait (8 s) is the longest of the timeouts, and the channel request wait (100
        /// ms) is the shortest.
        /// </summary>
        private const int EnterCommandModeWaitMilliseconds = 8000;
        private const int WriteZigbeeChannelWaitMilliseconds = 200;
        private const int RequestZigbeeChannelWaitMilliseconds = 100;
        private const int ExitCommandModeWaitMilliseconds = 2000;

        /// <summary>
        /// Signalled by the enter, the request/write and the exit acknowledgement handlers.
        /// Auto-reset means each Set releases one wait, and a Set that arrives before WaitOne still
        /// lets that wait return at once.
        /// </summary>
        private readonly AutoResetEvent _enterAutoResetEvent;
        private readonly AutoResetEvent _executeAutoResetEvent;
        private readonly AutoResetEvent _exitAutoResetEvent;

        /// <summary>
        /// Rebuilt by SetMessageFactory at the start of each chain; SendCommand goes through it, so
        /// it must be set before any send.
        /// </summary>
        private ISerialMessageCommandBasedFactory _messageFactory;

        public ConfigurableCommandCenterModuleViewModel(
            IDeviceSoftwareInformation deviceSoftware, ISerialPortCommunicator serialPortCommunicator)
            : base(deviceSoftware, serialPortCommunicator)
        {
            // All three events start unsignalled, so each wait blocks until its acknowledgement
            // arrives or its timeout expires.
            _enterAutoResetEvent = new AutoResetEvent(false);
            _executeAutoResetEvent = new AutoResetEvent(false);
            _exitAutoResetEvent = new AutoResetEvent(false);
        }

        public ConfigurableCommandCenterModuleViewModel(
            IDeviceSoftwareInformation deviceSoftwareInformation, ITcpCommunicator tcpCommunicator)
            : base(deviceSoftwareInformation, tcpCommunicator)
        {
            _enterAutoResetEvent = new AutoResetEvent(false);
            _executeAutoResetEvent = new AutoResetEvent(false);
            _exitAutoResetEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Refresh is allowed only when no chain is running: each chain sets Idle at its start and
        /// Success or Failed at its end.
        /// </summary>
        public override bool CanRefresh => CurrentSettingStatus != SettingStatus.Idle;

        public override bool IsVisible => true;

        public string SelectedZigbeeChannel
        {
            get => GetValue<ConfigurableCommandCenterModuleViewModel, string>(c => c.SelectedZigbeeChannel);
            // Every assignment triggers SaveZigbeeChannel, including the one made when the module
            // reports its channel; that method returns early while the status is Idle.
            set
            {
                SetValue<ConfigurableCommandCenterModuleViewModel, string>(c => c.SelectedZigbeeChannel, value);
                
                SaveZigbeeChannel();
            }
        }

        /// <summary>
        /// Starts the read chain: enter command mode, request the channel, then exit.
        /// </summary>
        protected override void RefreshDevice()
        { 
            // Idle comes first, so CanRefresh turns false and a channel reported during this chain
            // is not written back.
            CurrentSettingStatus = SettingStatus.Idle;
            SetMessageFactory();

            // The chain runs off the calling thread because its steps sleep and wait for up to
            // several seconds.
            ThreadPool.QueueUserWorkItem(x =>
            {
                EventHubBinder<ClientAcknowledgeCommandModuleSettings>.Bind(
                    SendEnterCommandForRequestZigbeeChannelCommand, 
                    OnClientAcknowledgeCommandModuleSettingsEnter);
            });
            
            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Read-chain step one: after a 1.6 s pause it sends enter and waits up to 8 s for
        /// OnClientAcknowledgeCommandModuleSettingsEnter. On success it queues the channel request;
        /// otherwise it marks Failed.
        /// </summary>
        private void SendEnterCommandForRequestZigbeeChannelCommand()
        {
            Thread.Sleep(ResponseWaitMilliseconds);
            SendCommand(new ServerEnterCommandModuleSettings(Communicator));

            if (_enterAutoResetEvent.WaitOne(EnterCommandModeWaitMilliseconds))
            {
                ThreadPool.QueueUserWorkItem(x =>
                {
                    EventHubBinder<ClientAcknowledgeCommandModuleZigbeeChannel>.Bind(
                        SendRequestZigbeeChannelCommand, 
                        OnClientAcknowledgeCommandModuleZigbeeChannel);
                });
            }
            else
            {
                CurrentSettingStatus = SettingStatus.Failed;
            }

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Step two waits only 100 ms for the channel reply handler. Exit is sent only if the reply
        /// arrived in time.
        /// </summary>
        private void SendRequestZigbeeChannelCommand()
        {
            SendCommand(new ServerRequestZigbeeChannel(Communicator));

            if (_executeAutoResetEvent.WaitOne(RequestZigbeeChannelWaitMilliseconds))
            {
                ThreadPool.QueueUserWorkItem(x =>
                {
                    EventHubBinder<ClientAcknowledgeCommandModuleSettings>.Bind(
                        SendExitCommand,
                        OnClientAcknowledgeCommandModuleSettingsExit);
                });
            }
            else
            {
                CurrentSettingStatus = SettingStatus.Failed;
            }
            
            RelayCommand.FireCanExecuteChanged();
        }

        private void OnClientAcknowledgeCommandModuleZigbeeChannel(ClientAcknowledgeCommandModuleZigbeeChannel obj)
        {
            if (!IsComPortMatch(obj.ComPort)) return;

            // Idle is set before the channel is assigned, so the setter's SaveZigbeeChannel
            // returns early instead of starting a write chain.
            CurrentSettingStatus = SettingStatus.Idle;
            // Picks the first known channel whose text contains the reply, or null when none
            // matches.
            SelectedZigbeeChannel = ZigbeeChannels.FirstOrDefault(z => z.Contains(obj.GetMessage()));
            EventHub.Publish(new CCMConnectionChangedEventArgs(true, DeviceInformation, SelectedZigbeeChannel));

            // This Success is provisional: SendExitCommand overwrites it with Success or Failed
            // once the exit wait ends.
            CurrentSettingStatus = SettingStatus.Success;
            
            // Signalled last, so the waiting request step goes on only after the channel and the
            // status are updated.
            _executeAutoResetEvent.Set();
        }

        private void SaveZigbeeChannel()
        {
            // Idle means a chain is already running, including the read chain's own assignment, so
            // nothing is written.
            if (CurrentSettingStatus == SettingStatus.Idle)
            {
                return;
            }

            // A null or empty selection fails at once, without contacting the module.
            if (string.IsNullOrEmpty(SelectedZigbeeChannel))
            {
                CurrentSettingStatus = SettingStatus.Failed;
            }
            else
            {
                CurrentSettingStatus = SettingStatus.Idle;
                // The new channel is published before the module has confirmed the write.
                EventHub.Publish(new CCMConnectionChangedEventArgs(true, DeviceInformation, SelectedZigbeeChannel));
                SetMessageFactory();
                
                ThreadPool.QueueUserWorkItem(x =>
                {
                    EventHubBinder<ClientAcknowledgeCommandModuleSettings>.Bind(
                        SendEnterComandForWriteZigbeeChannelCommand, 
                        OnClientAcknowledgeCommandModuleSettingsEnter);
                });
                
                RelayCommand.FireCanExecuteChanged();
            }
        }

        /// <summary>
        /// Write-chain step one: the same pause, enter send and 8 s wait as the read chain, but on
        /// success it queues the write step.
        /// </summary>
        private void SendEnterComandForWriteZigbeeChannelCommand()
        {
            Thread.Sleep(ResponseWaitMilliseconds);
            SendCommand(new ServerEnterCommandModuleSettings(Communicator));

            if (_enterAutoResetEvent.WaitOne(EnterCommandModeWaitMilliseconds))
            {
                ThreadPool.QueueUserWorkItem(x =>
                {
                    EventHubBinder<ClientAcknowledgeCommandModuleSettings>.Bind(
                        SendWriteCommand, 
                        OnClientAcknowledgeCommandModuleSettingsWrite);
                });
            }
            else
            {
                CurrentSettingStatus = SettingStatus.Failed;
            }

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Sends the selected channel, then waits 200 ms for
        /// OnClientAcknowledgeCommandModuleSettingsWrite before queuing exit.
        /// </summary>
        private void SendWriteCommand()
        {
            SendCommand(new ServerWriteZigbeeChannel(Communicator, SelectedZigbeeChannel));

            if (_executeAutoResetEvent.WaitOne(WriteZigbeeChannelWaitMilliseconds))
            {
                ThreadPool.QueueUserWorkItem(x =>
                {
                    EventHubBinder<ClientAcknowledgeCommandModuleSettings>.Bind(
                        SendExitCommand, 
                        OnClientAcknowledgeCommandModuleSettingsExit);

                });
            }
            else
            {
                CurrentSettingStatus = SettingStatus.Failed;
            }

            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// Final step of both chains: the 2 s exit wait alone decides the final Success or Failed.
        /// </summary>
        private void SendExitCommand()
        {
            SendCommand(new ServerExitCommandModuleSettings(Communicator));
            CurrentSettingStatus = _exitAutoResetEvent.WaitOne(ExitCommandModeWaitMilliseconds)
                ? SettingStatus.Success
                : SettingStatus.Failed;

            RelayCommand.FireCanExecuteChanged();
        }

        private void OnClientAcknowledgeCommandModuleSettingsEnter(ClientAcknowledgeCommandModuleSettings obj)
        {
            // The port check keeps acknowledgements from other ports from releasing this
            // instance's waits.
            if (!IsComPortMatch(obj.ComPort)) return;
            _enterAutoResetEvent.Set();
        }

        private void OnClientAcknowledgeCommandModuleSettingsExit(ClientAcknowledgeCommandModuleSettings obj)
        {
            if (!IsComPortMatch(obj.ComPort)) return;
            _exitAutoResetEvent.Set();
        }

        private void OnClientAcknowledgeCommandModuleSettingsWrite(ClientAcknowledgeCommandModuleSettings obj)
        {
            if (!IsComPortMatch(obj.ComPort)) return;
            _executeAutoResetEvent.Set();
        }

        /// <summary>
        /// Builds a CcmMessageFactory over whichever communicator exists, preferring serial, and
        /// installs it on that same communicator.
        /// </summary>
        private void SetMessageFactory()
        {
            _messageFactory = new CcmMessageFactory(SerialPortCommunicator ?? (IFentetroCommunicator)TcpCommunicator);
            if (SerialPortCommunicator != null)
            {
                ((IFentetroCommunicator)SerialPortCommunicator).ChangeMessageFactory(_messageFactory);
            }
            else if (TcpCommunicator != null)
            {
                ((IFentetroCommunicator) TcpCommunicator).ChangeMessageFactory(_messageFactory);
            }
        }

        private void SendCommand(DeviceCommand command)
        {
            _messageFactory.SendCommand(command);
        }

        protected override void Dispose(bool disposing)
        {
            // The lock and the Disposed check stop a second call from disposing the events again.
            // The events are released only when disposing is true, before the base class cleans
            // up.
            lock (this)
            {
                if (Disposed) return;

                if (disposing)
                {
                    _enterAutoResetEvent.Dispose();
                    _executeAutoResetEvent.Dispose();
                    _exitAutoResetEvent.Dispose();
                }

                base.Dispose(disposing);
            }
        }
    }
}
