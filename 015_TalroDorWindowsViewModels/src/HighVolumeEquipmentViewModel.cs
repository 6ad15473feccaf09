/*
 * Represents one piece of armory equipment tied to a host device and drives it over Zigbee with a
 * beep on PingCommand, a status request and a stop-game command. Status replies land in
 * InternalConnectionStatus, through the IPingableDevice property or SetDeviceConnectionStatus, and
 * are passed on to the public ConnectionStatus with filtering. Every change to ConnectionStatus
 * runs StopGameIfNotSyncedToPlayer, which can send a stop and write InternalConnectionStatus
 * again, so the two properties feed each other. ForceConnectionStatus bypasses the filter, and
 * UpdateVersion fills Version from either kind of status response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Extensions;
using System.Windows.Input;
using PelbeNo.Windows.Commands;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
   public class HighVolumeEquipmentViewModel:BaseViewModel<HighVolumeEquipmentViewModel>, IReservationDevice, IPingableDevice, IArmoryDeviceStatusIndicatorModel
   {
      /// <summary>
      /// Address, name and type are copied from the armory device once; later changes on that
      /// device are not followed here. The ping command ignores its parameter.
      /// </summary>
      public HighVolumeEquipmentViewModel(IArmoryDevice armoryDevice, HostDeviceViewModel hostDevice, bool isNonPlayerEquipment, TeamColor color)
      {
         IsNonPlayEquipment = isNonPlayerEquipment;
         RfidAddress = armoryDevice.RfidAddress;
         ZigbeeAddress = armoryDevice.ZigbeeAddress;
         DeviceName = armoryDevice.DeviceName;
         DeviceType = armoryDevice.DeviceType;
         Color = color;

         HostDevice = hostDevice;

         PingCommand = new RelayCommand(
            p =>
            {
               Ping();
            });
      }

      public string RfidAddress
      {
         get { return GetValue( c => c.RfidAddress ); }
         set { SetValue( c => c.RfidAddress, value ); }
      }

      public string ZigbeeAddress
      {
         get { return GetValue( c => c.ZigbeeAddress ); }
         set { SetValue( c => c.ZigbeeAddress, value ); }
      }

      public string DeviceName
      {
         get { return GetValue( c => c.DeviceName ); }
         set { SetValue( c => c.DeviceName, value ); }
      }

      public DeviceType DeviceType
      {
         get { return GetValue( c => c.DeviceType ); }
         set { SetValue( c => c.DeviceType, value ); }
      }
      
      public HostDeviceViewModel HostDevice
      {
         get { return GetValue( c => c.HostDevice ); }
         set { SetValue( c => c.HostDevice, value ); }
      }

      public bool SyncedToPlayer
      {
         get { return GetValue( c => c.SyncedToPlayer ); }
         set { SetValue( c => c.SyncedToPlayer, value ); }
      }

      public bool IsNonPlayEquipment
      {
         get { return GetValue( c => c.IsNonPlayEquipment ); }
         set { SetValue( c => c.IsNonPlayEquipment, value ); }
      }

      public string DeviceTypeName
      {
         get { return DeviceType.ToName(); }
      }

      public ICommand PingCommand
      {
         get { return GetValue( c => c.PingCommand ); }
         set { SetValue( c => c.PingCommand, value ); }
      }

      /// <summary>
      /// The setter is private, so outside code reaches it only through InternalConnectionStatus or
      /// ForceConnectionStatus. Each set runs the stop-game check right after the new value is
      /// stored, so the check sees the new status.
      /// </summary>
      public DeviceConnectionStatus ConnectionStatus
      {
         get { return GetValue( c => c.ConnectionStatus ); }
         private set
         {
            SetValue( c => c.ConnectionStatus, value );
            StopGameIfNotSyncedToPlayer();
         }
      }

      public DeviceConnectionStatus InternalConnectionStatus
      {
         get { return GetValue( c => c.InternalConnectionStatus ); }
         set
         {
            SetValue( c => c.InternalConnectionStatus, value );
            // PoweredOff (no status reply) never reaches ConnectionStatus, and nothing here reaches it while
            // ConnectionStatus is InQueue; only ForceConnectionStatus moves it out of InQueue.
            if( value != DeviceConnectionStatus.PoweredOff && ConnectionStatus != DeviceConnectionStatus.InQueue )
            {
               ConnectionStatus = value;
            }
         }
      }

      public string Version
      {
         get { return GetValue( c => c.Version ); }
         set { SetValue( c => c.Version, value ); }
      }

      public TeamColor Color
      {
         get { return GetValue( c => c.Color ); }
         set { SetValue( c => c.Color, value ); }
      }

      /// <summary>
      /// Bound through PingCommand; the device is addressed by the ZigbeeAddress current at the
      /// time of the call.
      /// </summary>
      private void Ping()
      {
         new ServerBeep( ZigbeeAddress ).Send();
      }

      public void SendStatusRequest()
      {
         new ServerStatusRequest( ZigbeeAddress, StatusRequestFlags.All ).Send();
      }

      public void UpdateVersion( ClientStatusResponse message )
      {
         Version = message.VersionString;
      }

      /// <summary>
      /// The version comes from the status entry of the device that sent the message.
      /// </summary>
      public void UpdateVersion( ClientHostSyncedStatusResponse message, List<IArmoryDevice> armoryDevices = null )
      {
         // If several entries claim to be the sender, the last one wins; with none, Version keeps
         // its old value.
         var sender = message.DeviceStatuses.OfType<ClientHostSyncedStatusResponse.DeviceStatus>().LastOrDefault( x => x.IsSender );
         if( sender != null )
            Version = sender.VersionString;
      }

      string IPingableDevice.CurrentZigbeeAddress => ZigbeeAddress;

      DeviceConnectionStatus IPingableDevice.DeviceConnectionStatus
      {
         get { return InternalConnectionStatus; }
         set { InternalConnectionStatus = value; }
      }

      /// <summary>
      /// Kept as a plain auto-property, not stored through GetValue/SetValue like the other
      /// properties.
      /// </summary>
      public bool WaitingOnStatus { get; set; }

      public void SetDeviceConnectionStatus( DeviceConnectionStatus status )
      {
         InternalConnectionStatus = status;
      }

      /// <summary>
      /// Null when no host device is set.
      /// </summary>
      string IReservationDevice.GroupName => HostDevice?.GroupName;

      public bool IsSelected
      {
         get { return GetValue( c => c.IsSelected ); }
         set { SetValue( c => c.IsSelected, value ); }
      }
      /// <summary>
      /// Sets both properties so the public status changes even when it is InQueue or the new value
      /// is PoweredOff.
      /// </summary>
      public void ForceConnectionStatus( DeviceConnectionStatus connectionStatus )
      {
         InternalConnectionStatus = connectionStatus;
         ConnectionStatus = connectionStatus;
      }

      /// <summary>
      /// Only player equipment that is in a game while SyncedToPlayer is false gets stopped.
      /// Example: SyncedToPlayer false and ConnectionStatus set to SyncedAndInGame, so
      /// ServerStopGame is sent and InternalConnectionStatus becomes SyncedAndReady, which (unless
      /// InQueue) sets ConnectionStatus again; that second pass sees SyncedAndReady and does
      /// nothing, so the recursion ends after one step.
      /// </summary>
      public void StopGameIfNotSyncedToPlayer()
      {
         if( !SyncedToPlayer && ConnectionStatus == DeviceConnectionStatus.SyncedAndInGame && !IsNonPlayEquipment )
         {
            new ServerStopGame( ZigbeeAddress ).Send();
            InternalConnectionStatus = DeviceConnectionStatus.SyncedAndReady;
         }
      }
   }
}
