using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    public class FacilitySessionReservationViewModel :
        BaseViewModel<FacilitySessionReservationViewModel>,
        IReservation
    {
        /// <summary>
        /// Shared by every reservation, so a status picked from OrderStatuses is the same instance
        /// the constructor finds with FirstOrDefault. This lets a selector match the current item
        /// by reference. The order of entries here is the order offered for selection.
        /// </summary>
        private static readonly List<EnumDisplay<OrderStatus>> StaticOrderStatuses
            = new List<EnumDisplay<OrderStatus>>
            {
                new EnumDisplay<OrderStatus>(OrderStatus.PayNow, true),
                new EnumDisplay<OrderStatus>(OrderStatus.PayWhenFinished, true),
                new EnumDisplay<OrderStatus>(OrderStatus.NoCharge, false),
                new EnumDisplay<OrderStatus>(OrderStatus.CashPaid, false),
                new EnumDisplay<OrderStatus>(OrderStatus.CreditCardPaid, false),
                new EnumDisplay<OrderStatus>(OrderStatus.NotPaidYet, false),
            };

        /// <summary>
        /// Flag indicating that ViewModel is currently initializing, set to <c>false</c> once initialization is complete.
        /// </summary>
        private bool _initializing;

        /// <summary>
        /// Maps the transport model into bindable properties. Anything set while _initializing is
        /// true is taken as loaded from the server and is not posted back.
        /// </summary>
        /// <summary>
        /// The reservation as read; the values this page does not show go back to the server as they came.
        /// </summary>
        private readonly FacilitySessionReservationTransportModel _model;

        public FacilitySessionReservationViewModel(FacilitySessionReservationTransportModel model, ICommand deleteCommand)
        {
            _model = model;

            // "Initializing" events will include any event raised within the Constructor
            _initializing = true;

            // Obtain WebApi service for using web services during initialization and for reporting back to the server
            WebApiService = Container.GetObject<IWebApiService>();

            // Map simple properties from TransportModel to ViewModel
            CardId = model.CardId;
            UserFirstName = model.UserFirstName;
            UserId = model.UserId;
            UserName = model.UserName;
            UserLevel = model.UserLevel;
            SkillLevel = model.SkillLevel;
            GroupName = model.GroupName;
            Id = model.FacilitySessionReservationId;
            FacilitySessionId = model.FacilitySessionId;
            HasPlayed = model.HasPlayed;
            // If no entry matches model.OrderStatus, FirstOrDefault leaves this null. Because
            // _initializing is still true here, no payment update is sent to the server.
            SelectedOrderStatus =
                OrderStatuses.FirstOrDefault(x => x.Value == model.OrderStatus);
            PrimaryPaymentSource = model.TransactionPaymentSource;
            PrimaryTransactionType = model.TransactionType;
            HostDeviceAddress = model.HostAddress;
            HostDeviceType = (DeviceType) model.HostDeviceTypeId;
            HostDeviceName = model.HostDeviceName;
            // This must run after HostDeviceAddress and HostDeviceType are assigned, because it
            // reads them. A booking counts as Synced only when it has both a non-empty address and
            // a known device type. Otherwise it starts Unsynced, never Syncing.
            SyncStatus = String.IsNullOrEmpty(HostDeviceAddress) || HostDeviceType == DeviceType.Unknown
                ? SyncStatus.Unsynced
                : SyncStatus.Synced;
            ReservedOnDateTime = model.ReservedOnDateTime;
            PictureDateTime = model.PictureDateTime;
            DifficultyFlag = model.DifficultyFlag;

            // Generate commands (if needed)
            DeleteCommand = deleteCommand;
            // Ping is only available while the booking is Synced, which means a host address has
            // been recorded by the constructor or by MarkSynced.
            PingCommand = new RelayCommand(
                p => Ping(),
                p => SyncStatus == SyncStatus.Synced);

            // Initialization complete
            _initializing = false;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the DeleteCommand used to delete a reservation.
        /// </summary>
        public ICommand DeleteCommand
        {
            get { return GetValue<ICommand>(c => DeleteCommand); }
            set { SetValue(c => DeleteCommand, value); }
        }

        /// <summary>
        /// Gets or sets the ClearSyncCommand used to clear the sync information of the reservation.
        /// </summary>
        public ICommand ClearSyncCommand
        {
            get { return GetValue<ICommand>(c => ClearSyncCommand); }
            set { SetValue(c => ClearSyncCommand, value); }
        }

        /// <summary>
        /// Gets or sets the StartManualSyncCommand what will be used during a manual sync
        /// </summary>
        public ICommand StartManualSyncCommand
        {
            get { return GetValue<ICommand>(c => StartManualSyncCommand); }
            set { SetValue(c => StartManualSyncCommand, value); }
        }

        /// <summary>
        /// Gets or sets the CardId used by apps to search for RFID tags.
        /// </summary>
        public string CardId
        {
            get { return GetValue<string>(c => CardId); }
            set { SetValue(c => CardId, value); }
        }

        /// <summary>
        /// Gets or sets the user's first name.
        /// </summary>
        public string UserFirstName
        {
            get { return GetValue<string>(c => UserFirstName); }
            set { SetValue(c => UserFirstName, value); }
        }
        
        /// <summary>
        /// Gets or sets the reserved User's Id.
        /// </summary>
        public int UserId
        {
            get { return GetValue<int>(c => UserId); }
            private set { SetValue(c => UserId, value); }
        }

        /// <summary>
        /// Gets or sets the UserLevel
        /// </summary>
        public int UserLevel
        {
            get { return GetValue<int>(c => UserLevel); }
            private set { SetValue(c => UserLevel, value); }
        }

        /// <summary>
        /// Gets or sets the Skill Level
        /// </summary>
        public double SkillLevel
        {
            get { return GetValue<double>(c => SkillLevel); }
            set { SetValue(c => SkillLevel, value, c => SkillLevelDisplay); }
        }

        /// <summary>
        /// Gets the skill level as a formatted string
        /// </summary>
        public string SkillLevelDisplay
        {
            // Always two decimal places using the current culture; for example, 3.456 shows as
            // "3.46" and 4 shows as "4.00". The setter raises SkillLevelDisplay so the text
            // follows the value.
            get { return SkillLevel.ToString("F2"); }
        }

        /// <summary>
        /// Gets or sets the GroupName for displaying where this reservation will be placed when finded into a game.
        /// </summary>
        public string GroupName
        {
            get { return GetValue<string>(c => GroupName); }
            private set { SetValue(c => GroupName, value); }
        }

        /// <summary>
        /// Gets or sets the host device's name.
        /// </summary>
        public string HostDeviceName
        {
            get { return GetValue<string>(c => HostDeviceName); }
            private set { SetValue(c => HostDeviceName, value); }
        }

        /// <summary>
        /// Gets or sets the host device's type.
        /// </summary>
        public DeviceType HostDeviceType
        {
            get { return GetValue<DeviceType>(c => HostDeviceType); }
            private set { SetValue(c => HostDeviceType, value); }
        }

        /// <summary>
        /// Gets if the user has paid.
        /// </summary>
        public bool HasPaid
        {
            get
            {
                // CashPaid, NoCharge and PayWhenFinished count as paid. Every other status in
                // StaticOrderStatuses reads as not paid.
                return SelectedOrderStatus.Value == OrderStatus.CashPaid ||
                       SelectedOrderStatus.Value == OrderStatus.NoCharge ||
                       SelectedOrderStatus.Value == OrderStatus.PayWhenFinished;
            }
        }

        /// <summary>
        /// Gets if the user has played a session.
        /// </summary>
        public bool HasPlayed
        {
            get { return GetValue<bool>(c => HasPlayed); }
            set { SetValue(c => HasPlayed, value); }
        }

        /// <summary>
        /// Gets the FacilitySessionId.
        /// </summary>
        public Guid FacilitySessionId
        {
            get { return GetValue<Guid>(c => FacilitySessionId); }
            private set { SetValue(c => FacilitySessionId, value); }
        }

        /// <summary>
        /// Gets the FacilitySessionTeamId.
        /// </summary>
        public Guid? FacilitySessionTeamId
        {
            get { return GetValue<Guid?>(c => FacilitySessionTeamId); }
            // Not taken from the transport model, so it stays null until the team is assigned from
            // within this assembly.
            internal set { SetValue(c => FacilitySessionTeamId, value); }
        }

        /// <summary>
        /// Gets the SyncStatus.
        /// </summary>
        public SyncStatus SyncStatus
        {
            get { return GetValue<SyncStatus>(c => SyncStatus); }
            internal set { SetValue(c => SyncStatus, value); }
        }

        /// <summary>
        /// Gets the reservation's Id.
        /// </summary>
        internal Guid Id { get; private set; }

        /// <summary>
        /// Gets or sets the web service used for reporting back to the server.
        /// </summary>
        protected IWebApiService WebApiService { get; set; }

        /// <summary>
        /// Gets the Ping Command.
        /// </summary>
        public ICommand PingCommand
        {
            get { return GetValue<ICommand>(c => PingCommand); }
            set { SetValue(c => PingCommand, value); }
        }

        /// <summary>
        /// Gets the reservation DateTime.
        /// </summary>
        public DateTime ReservedOnDateTime
        {
            get { return GetValue<DateTime>(c => ReservedOnDateTime); }
            set { SetValue(c => ReservedOnDateTime, value); }
        }

        /// <summary>
        /// Gets the PictureDateTime.
        /// </summary>
        public DateTime? PictureDateTime
        {
            get { return GetValue<DateTime?>(c => PictureDateTime); }
            set { SetValue(c => PictureDateTime, value); }
        }

        /// <summary>
        /// Gets the RFID proceed message for the user.
        /// </summary>
        public string ProceedMessage
        {
            // DisplayResources.RfidProceedMessage is used as a format string with UserName as its
            // argument, which is why UserName's setter also raises ProceedMessage.
            get { return string.Format(DisplayResources.RfidProceedMessage, UserName); }
        }

        /// <summary>
        /// Gets if the payment source is enabled for the selected order status.
        /// </summary>
        public bool IsPaymentSourceEnabled
        {
            get
            {
                // The payment source can be chosen for PayNow, PayWhenFinished and NoCharge. It is
                // locked for the settled or unpaid statuses.
                return SelectedOrderStatus.Value == OrderStatus.PayNow ||
                       SelectedOrderStatus.Value == OrderStatus.PayWhenFinished ||
                       SelectedOrderStatus.Value == OrderStatus.NoCharge;
            }
        }

        /// <summary>
        /// Gets or sets the last known payment source.
        /// </summary>
        public TransactionPaymentSource PrimaryPaymentSource
        {
            get { return GetValue<TransactionPaymentSource>(c => PrimaryPaymentSource); }
            set { SetValue(c => PrimaryPaymentSource, value, c => PrimaryPaymentSourceDisplay); }
        }

        /// <summary>
        /// Gets a display equivalent of the last known payment source.
        /// </summary>
        public string PrimaryPaymentSourceDisplay
        {
            get
            {
                // Only these four sources have a display name. Any other value, such as Unknown,
                // shows as "--".
                switch (PrimaryPaymentSource)
                {
                    case TransactionPaymentSource.Card:
                    case TransactionPaymentSource.Cash:
                    case TransactionPaymentSource.Voucher:
                    case TransactionPaymentSource.StoredPaymentMethod:
                        return PrimaryPaymentSource.ToDisplayName();

                    default:
                        return "--";
                }
            }
        }

        /// <summary>
        /// Gets or sets the last known transaction type.
        /// </summary>
        public TransactionType PrimaryTransactionType
        {
            get { return GetValue<TransactionType>(c => PrimaryTransactionType); }
            set { SetValue(c => PrimaryTransactionType, value); }
        }

        /// <summary>
        /// Gets or sets which OrderStatus was selected.
        /// </summary>
        public EnumDisplay<OrderStatus> SelectedOrderStatus
        {
            get
            {
                return GetValue<EnumDisplay<OrderStatus>>(c => SelectedOrderStatus);
            }
            set
            {
                // Raising HasPaid and IsPaymentSourceEnabled here keeps both derived flags current
                // in the view, since neither has its own backing value.
                SetValue(c => SelectedOrderStatus, value, c => HasPaid, c => IsPaymentSourceEnabled);
                // Every change made after construction is reported to the server straight away
                // with an Unknown payment source. The constructor's own assignment is excluded by
                // the _initializing flag.
                if (!_initializing)
                {
                    WebApiService.PostReservationAsPaid(Id, SelectedOrderStatus.Value, TransactionPaymentSource.Unknown);
                }
            }
        }

        /// <summary>
        /// Gets the list of all possible order statuses.
        /// </summary>
        public IEnumerable<EnumDisplay<OrderStatus>> OrderStatuses
        {
            get { return StaticOrderStatuses; }
        }

        /// <summary>
        /// Gets the user's userName.
        /// </summary>
        public string UserName
        {
            get { return GetValue<string>(c => UserName); }
            private set { SetValue(c => UserName, value, c => ProceedMessage); }
        }

        /// <summary>
        /// Gets or sets the gun's ZigBee address.
        /// </summary>
        public string HostDeviceAddress
        {
            get { return GetValue<string>(c => HostDeviceAddress); }
            private set { SetValue(c => HostDeviceAddress, value); }
        }

        /// <summary>
        /// Gets or sets the host's device brush.
        /// </summary>
        public Brush HostDeviceBrush
        {
            get { return GetValue<Brush>(c => HostDeviceBrush); }
            set { SetValue(c => HostDeviceBrush, value); }
        }

        /// <summary>
        /// Gets/Sets the DifficultyFlag
        /// </summary>
        public DifficultyFlag DifficultyFlag
        {
            get { return GetValue<DifficultyFlag>(c => DifficultyFlag); }
            set { SetValue(c => DifficultyFlag, value); }
        }


        #endregion


        #region Public Methods

        /// <summary>
        /// Clears any previous sync information and marks the reservation as syncing.
        /// </summary>
        public bool StartSyncing()
        {
            //clear out any stale Sync Info
            ClearSync();
            // This must follow ClearSync, because ClearSync sets the status to Unsynced. Reversing
            // the two calls would leave the booking Unsynced instead of Syncing.
            SyncStatus = SyncStatus.Syncing;
            return true;
        }

        /// <summary>
        /// Marks the reservation as synced with the given host device.
        /// </summary>
        public void MarkSynced(string hostAddress, Brush hostDeviceBrush, DeviceType hostDeviceType, string hostDeviceName)
        {
            // The device details are stored before SyncStatus becomes Synced, so anything reacting
            // to the status change, such as the ping command's availability, sees the new address.
            // HostDeviceName is set last.
            HostDeviceAddress = hostAddress;
            HostDeviceBrush = hostDeviceBrush;
            HostDeviceType = hostDeviceType;
            SyncStatus = SyncStatus.Synced;
            HostDeviceName = hostDeviceName;
        }

        /// <summary>
        /// Marks the reservation as unsynced if it is still syncing.
        /// </summary>
        public void StopSyncing()
        {
            // Only a pending sync is cancelled. A booking that already reached Synced keeps its
            // device pairing.
            if (SyncStatus == SyncStatus.Syncing)
                SyncStatus = SyncStatus.Unsynced;
        }

        /// <summary>
        /// A reservation gets its team colour only as a host device on a team, and this program sends no preload.
        /// </summary>
        TeamColor IReservation.TeamColor => TeamColor.None;

        void IReservation.SendActivePreloadInformation(bool sendBeep) { }


        /// <summary>
        /// Checks to see if the CardId is a match for RFID searching.
        /// </summary>
        public bool IsCardMatch(string cardId)
        {
            // This is an exact, case-sensitive ordinal string comparison. Two null card ids also
            // count as a match.
            return CardId == cardId;
        }

        /// <summary>
        /// Clears out any sync information of the reservation.
        /// </summary>
        public void ClearSync()
        {
            // Resets every field that MarkSynced fills. The brush is set to Transparent rather
            // than null, so a bound colour shows nothing instead of having no value.
            HostDeviceAddress = null;
            HostDeviceBrush = System.Windows.Media.Brushes.Transparent;
            HostDeviceType = DeviceType.Unknown;
            SyncStatus = SyncStatus.Unsynced;
            HostDeviceName = null;
        }

        private void Ping()
        {
            // Sends a beep to the recorded host address. The command guard means this runs only
            // while the booking is Synced.
            new ServerBeep(HostDeviceAddress).Send();
        }

        /// <summary>
        /// Converts the reservation view model to the transport model.
        /// </summary>
        internal FacilitySessionReservationTransportModel ToFacilitySessionReservationTransportModel()
        {
            // The argument order must match the transport model's constructor. The device type is
            // narrowed to short, and the sync state is reduced to a flag that is true only for
            // Synced, so Syncing travels as false.
            return new FacilitySessionReservationTransportModel(
                FacilitySessionId,
                Id,
                FacilitySessionTeamId,
                _model.ReservationCodeId,
                UserFirstName,
                UserId,
                UserLevel,
                SkillLevel,
                CardId, 
                UserName, 
                GroupName, 
                HostDeviceAddress,
                (short)HostDeviceType,
                SyncStatus == SyncStatus.Synced,
                HasPlayed,
                HostDeviceName,
                PrimaryTransactionType,
                PrimaryPaymentSource,
                SelectedOrderStatus.Value,
                ReservedOnDateTime,
                PictureDateTime,
                DifficultyFlag,
                _model.IsFreeFromCoupon,
                _model.IsFreeManagerOverride,
                _model.DisableHandicap,
                _model.EnableSmgEasyReload,
                _model.IsMember);
        }

        /// <summary>
        /// Convert a reservation to a host device view model.
        /// </summary>
        public HostDeviceViewModel ToHostDevice(FacilitySessionTeamViewModel team)
        {
            // The group name and colour come from the given team, not from this booking's
            // GroupName. The device is built with a disabled command, and the player name cannot
            // be edited.
            return new HostDeviceViewModel(RelayCommand.DisabledCommand)
            {
                ZigbeeAddress = HostDeviceAddress,
                PlayerName = UserName,
                DeviceName = HostDeviceName,
                DeviceType = HostDeviceType,
                CanEditPlayerName = false,
                RankedPlayerId = UserId,
                Level = UserLevel,
                GroupName = team.Name,
                IsAccessory = false,
                Color = team.Color,
                PictureDateTime = PictureDateTime,
                SkillLevel = SkillLevel,
                DifficultyFlag = DifficultyFlag
            };
        }

        #endregion
    }
}
