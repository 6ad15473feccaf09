/*
 * Holds one session reservation, built from a transport model, and tracks which host device it is
 * synced to. A reservation counts as synced exactly when HostDeviceAddress is non-empty;
 * MarkSynced and CopyDeviceSync fill the host fields and ClearSync empties them. Syncing in
 * progress is a separate flag: StartSyncing only tests whether a sync may begin, while MarkSynced
 * and StopSyncing clear it. AddToTeam turns the reservation into a match host device by writing
 * the player's data onto the equipment's host device and adding the result to a team.
 */
using System;
using System.Windows.Media;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using TalroDor.Windows.ViewModels.Interfaces;
using System.Windows.Input;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
   public class HighVolumeReservationViewModel:BaseViewModel<HighVolumeReservationViewModel>, IReservation
   {
      /// <summary>
      /// HostDeviceTypeId is cast straight to DeviceType, with no check that the number is a
      /// defined member.
      /// </summary>
      public HighVolumeReservationViewModel( FacilitySessionReservationTransportModel model, ICommand startManualSyncCommand )
      {
         FacilitySessionReservationId = model.FacilitySessionReservationId;
         CardId = model.CardId;

         HostDeviceAddress = model.HostAddress;
         HostDeviceName = model.HostDeviceName;
         HostDeviceType = (DeviceType)model.HostDeviceTypeId;

         UserId = model.UserId;
         UserName = model.UserName;
         UserLevel = model.UserLevel;
         FirstName = model.UserFirstName;
         StartManualSyncCommand = startManualSyncCommand;
      }

      public Guid FacilitySessionReservationId
      {
         get { return GetValue( c => c.FacilitySessionReservationId ); }
         set { SetValue( c => c.FacilitySessionReservationId, value ); }
      }

      public string CardId
      {
         get { return GetValue( c => c.CardId ); }
         set { SetValue( c => c.CardId, value ); }
      }

      public string HostDeviceAddress
      {
         get { return GetValue( c => c.HostDeviceAddress ); }
         // IsSynced is passed along with the address because it is computed from it and has no
         // setter of its own.
         set { SetValue( c => c.HostDeviceAddress, value, c => c.IsSynced ); }
      }

      public string HostDeviceName
      {
         get { return GetValue( c => c.HostDeviceName ); }
         set { SetValue( c => c.HostDeviceName, value ); }
      }

      public DeviceType HostDeviceType
      {
         get { return GetValue( c => c.HostDeviceType ); }
         set { SetValue( c => c.HostDeviceType, value ); }
      }

      public Brush HostDeviceBrush
      {
         get { return GetValue( c => c.HostDeviceBrush ); }
         set { SetValue( c => c.HostDeviceBrush, value ); }
      }

      public string UserName
      {
         get { return GetValue( c => c.UserName ); }
         set { SetValue( c => c.UserName, value ); }
      }

      public int UserId
      {
         get { return GetValue( c => c.UserId ); }
         set { SetValue( c => c.UserId, value ); }
      }

      public int UserLevel
      {
         get { return GetValue( c => c.UserLevel ); }
         set { SetValue( c => c.UserLevel, value ); }
      }

      public string FirstName
      {
         get { return GetValue( c => c.FirstName ); }
         set { SetValue( c => c.FirstName, value ); }
      }

      public bool IsSynced
      {
         get { return !string.IsNullOrEmpty( HostDeviceAddress ); }
      }

      public bool IsSyncing
      {
         get { return GetValue( c => c.IsSyncing ); }
         set { SetValue( c => c.IsSyncing, value ); }
      }

      public ICommand StartManualSyncCommand
      {
         get { return GetValue( c => c.StartManualSyncCommand ); }
         set { SetValue( c => c.StartManualSyncCommand, value ); }
      }

      public bool IsCardMatch( string cardId )
      {
         // Plain ordinal equality: case matters, and a null card id matches a reservation whose
         // CardId is null.
         return cardId == CardId;
      }

      /// <summary>
      /// Afterwards IsSynced is false; HostDeviceBrush and IsSyncing are left as they are.
      /// </summary>
      public void ClearSync()
      {
         HostDeviceAddress = null;
         HostDeviceName = null;
         HostDeviceType = default(DeviceType);
      }

      public void MarkSynced( string zigbeeAddress, Brush deviceBrush, DeviceType deviceType, string deviceName )
      {
         MarkSynced(zigbeeAddress, deviceBrush, deviceType, deviceName, true);
      }

      /// <summary>
      /// The beep, when asked for, goes to the newly stored address.
      /// </summary>
      public void MarkSynced( string zigbeeAddress, Brush deviceBrush, DeviceType deviceType, string deviceName, bool beepDevice )
      {
         HostDeviceAddress = zigbeeAddress;
         HostDeviceType = deviceType;
         HostDeviceBrush = deviceBrush;
         HostDeviceName = deviceName;

         IsSyncing = false;

         if (beepDevice)
         {
         new ServerBeep( zigbeeAddress ).Send();
      }
      }

      /// <summary>
      /// Copies without beeping. If toCopy is itself not synced, its null or empty address is
      /// copied too, leaving this reservation unsynced.
      /// </summary>
      public void CopyDeviceSync( HighVolumeReservationViewModel toCopy )
      {
         if (toCopy == null)
         {
            return;
         }

         MarkSynced(toCopy.HostDeviceAddress, toCopy.HostDeviceBrush, toCopy.HostDeviceType, toCopy.HostDeviceName, false);
      }

      /// <summary>
      /// Only reports whether a sync may start; it does not set IsSyncing itself. Returns false if
      /// already synced or a sync is running.
      /// </summary>
      public bool StartSyncing()
      {
         return !IsSynced && !IsSyncing;
      }

      public void StopSyncing()
      {
         IsSyncing = false;
      }

      /// <summary>
      /// A reservation gets its team only when it is added to one, and this program sends no preload.
      /// </summary>
      TeamColor IReservation.TeamColor => TeamColor.None;

      void IReservation.SendActivePreloadInformation(bool sendBeep) { }

      /// <summary>
      /// Player id, name and level are written onto the passed host device object itself, not a
      /// copy, so every holder of that object sees them; it is then wrapped with status
      /// Initializing.
      /// </summary>
      private MatchHostDeviceViewModel ToMatchHostDevice( MatchTeamViewModel team, HostDeviceViewModel hostDevice)
      {
         hostDevice.RankedPlayerId = UserId;
         hostDevice.PlayerName = UserName;
         hostDevice.Level = UserLevel;

         var retVal = new MatchHostDeviceViewModel(hostDevice, team)
         {
            MatchDeviceStatus = TalroDor.Common.Enums.MatchDeviceStatus.Initializing
         };

         return retVal;
      }

      /// <summary>
      /// The equipment's HostDevice must be non-null, or writing the player data throws. The new
      /// entry is added to the team's list through AddOnUi and also returned.
      /// </summary>
      public MatchHostDeviceViewModel AddToTeam( MatchTeamViewModel team, HighVolumeEquipmentViewModel equipment )
      {
         var retVal = ToMatchHostDevice( team, equipment.HostDevice );
         team.MatchHostDevices.AddOnUi( retVal );
         return retVal;
      }
   }
}
