/*
 * Holds one player's reservation in a session as a bindable view model, filled either from a
 * facility reservation transport model or from an unranked session group player. Every property is
 * stored through the base class GetValue/SetValue, and setters name the computed properties whose
 * change notices must fire with them. Two converters map the state back into either model shape.
 * The ping command beeps the host device only once it counts as synced. Setting OrderStatus
 * through its property also posts the status to the web API.
 */
using TalroDor.Common.Enums;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public abstract class BaseReservationViewModel : BaseViewModel<BaseReservationViewModel>
    {
        #region Backing Fields

        private string _hostDeviceNumber;

        #endregion

        #region Ctor/Init

        /// <summary>
        /// Both protected constructors chain here first, so WebApiService and PingCommand exist
        /// before any model data is copied in.
        /// </summary>
        private BaseReservationViewModel()
        {
            WebApiService = Container.GetObject<IWebApiService>();
            PingCommand = new RelayCommand(p => Ping());
        }

        protected BaseReservationViewModel(FacilitySessionReservationTransportModel model) : this()
        {
            LoadModel(model);
        }

        /// <summary>
        /// Copies Name into both UserName and UserFirstName. It hides the group name for
        /// single-player groups. Card, device, sync and payment properties are not assigned here.
        /// </summary>
        protected BaseReservationViewModel(UnrankedSessionGroupPlayer model) : this()
        {
            Id = model.Id;
            FacilitySessionId = model.UnrankedSessionGroup.UnrankedSessionId;
            FacilitySessionTeamId = model.UnrankedSessionTeamId;
            UserName = model.Name;
            UserFirstName = model.Name;
            GroupName = model.UnrankedSessionGroup.IsSinglePlayer ? string.Empty : model.UnrankedSessionGroup.Name;
            GroupId = model.UnrankedSessionGroupId;
        }

        #endregion

        #region Virtuals (Overridables)

        /// <summary>
        /// Detaches the reservation from its team by nulling the team id; derived classes may
        /// override to do more.
        /// </summary>
        public virtual void ClearTeam()
        {
            FacilitySessionTeamId = null;
        }

        #endregion

        #region Private/Internal Methods

        /// <summary>
        /// Copies every transport field into the bindable properties; called only from the
        /// transport-model constructor.
        /// </summary>
        private void LoadModel(FacilitySessionReservationTransportModel model)
        {
            CardId = model.CardId;
            UserFirstName = model.UserFirstName;
            UserId = model.UserId;
            UserName = model.UserName;
            UserLevel = model.UserLevel;
            SkillLevel = model.SkillLevel;
            GroupName = model.GroupName;
            Id = model.FacilitySessionReservationId;
            FacilitySessionId = model.FacilitySessionId;
            ReservationCodeId = model.ReservationCodeId;
            HasPlayed = model.HasPlayed;
            PrimaryPaymentSource = model.TransactionPaymentSource;
            PrimaryTransactionType = model.TransactionType;
            HostDeviceAddress = model.HostAddress;
            // The stored short id is cast back to DeviceType. Going through the setter also
            // recomputes CanEnableSmgEasyReload.
            HostDeviceType = (DeviceType)model.HostDeviceTypeId;
            HostDeviceName = model.HostDeviceName;
            // Must run after HostDeviceAddress and HostDeviceType are set, because it reads them.
            // An empty address or an Undefined type gives NotSynced; for example, a null address
            // with a valid type is still NotSynced.
            SyncStatus = string.IsNullOrEmpty(HostDeviceAddress) || HostDeviceType == DeviceType.Undefined
                ? SyncStatus.NotSynced
                : SyncStatus.Synced;
            ReservedOnDateTime = model.ReservedOnDateTime;
            PictureDateTime = model.PictureDateTime;
            DifficultyFlag = model.DifficultyFlag;
            IsMember = model.IsMember;
            IsRankedPlayer = model.IsRankedPlayer;
            FreePlay = model.IsFreeManagerOverride;
            FullyPaidWithCoupon = model.IsFreeFromCoupon;
            // Writes through SetValue directly instead of the OrderStatus setter, so loading a
            // reservation does not post its status back to the web API.
            SetValue(c => c.OrderStatus, model.OrderStatus);
        }

        /// <summary>
        /// Backs PingCommand: does nothing unless SyncStatus is Synced, otherwise sends a
        /// ServerBeep addressed to HostDeviceAddress.
        /// </summary>
        private void Ping()
        {
            if (SyncStatus != SyncStatus.Synced)
                return;

            var serverBeep = new ServerBeep(HostDeviceAddress);
            serverBeep.Send();
        }

        /// <summary>
        /// SyncStatus shrinks to a single flag that is true only for Synced, and HostDeviceType
        /// goes back to its short id. LoadModel does not read the team id, DisabledHandicap or
        /// SmgEasyReloadEnabled, so those carry whatever was set after construction.
        /// </summary>
        internal FacilitySessionReservationTransportModel ToFacilitySessionReservationTransportModel()
        {
            //Converts BaseReservationViewModel to FacilitySessionReservationTransportModel

            return new FacilitySessionReservationTransportModel(
                FacilitySessionId, Id, FacilitySessionTeamId, ReservationCodeId, UserFirstName, UserId, UserLevel,
                SkillLevel, CardId, UserName, GroupName, HostDeviceAddress, (short)HostDeviceType,
                SyncStatus == SyncStatus.Synced, HasPlayed, HostDeviceName, PrimaryTransactionType,
                PrimaryPaymentSource, OrderStatus, ReservedOnDateTime, PictureDateTime, DifficultyFlag,
                FullyPaidWithCoupon, FreePlay, DisabledHandicap, SmgEasyReloadEnabled, IsMember);
        }

        /// <summary>
        /// A null GroupId or team id becomes Guid.Empty. OrderNumber is always 0, and the name
        /// comes from UserName.
        /// </summary>
        internal UnrankedSessionGroupPlayer ToUnrankedSessionGroupPlayer()
        {
            //Converts BaseReservationViewModel to UnrankedSessionGroupPlayer

            return new UnrankedSessionGroupPlayer
            {
                EnableSmgEasyReload = SmgEasyReloadEnabled,
                HostAddress = HostDeviceAddress,
                HostDeviceName = HostDeviceName,
                HostDeviceTypeId = (short)HostDeviceType,
                Id = Id,
                Name = UserName,
                UnrankedSessionGroupId = GroupId ?? Guid.Empty,
                UnrankedSessionTeamId = FacilitySessionTeamId ?? Guid.Empty,
                OrderNumber = 0
            };
        }

        #endregion

        #region Public/External Properties

        /// <summary>
        /// Set only by the constructors: the reservation id from the transport model or the player
        /// id from the unranked model.
        /// </summary>
        internal Guid Id { get; private set; }

        /// <summary>
        /// Resolved from the container in the private constructor; the OrderStatus setter uses it
        /// to post status changes.
        /// </summary>
        protected IWebApiService WebApiService { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Like the rest of the properties here, the value lives in the base class store keyed by
        /// the property expression, not in a backing field.
        /// </summary>
        public string CardId
        {
            get => GetValue(c => c.CardId);
            set => SetValue(c => c.CardId, value);
        }

        public string UserFirstName
        {
            get => GetValue(c => c.UserFirstName);
            set => SetValue(c => c.UserFirstName, value);
        }

        public int UserId
        {
            get => GetValue(c => c.UserId);
            private set => SetValue(c => c.UserId, value);
        }

        public int UserLevel
        {
            get => GetValue(c => c.UserLevel);
            private set => SetValue(c => c.UserLevel, value);
        }

        public double SkillLevel
        {
            get => GetValue(c => c.SkillLevel);
            set => SetValue(c => c.SkillLevel, value);
        }

        public Guid? GroupId
        {
            get => GetValue(c => c.GroupId);
            set => SetValue(c => c.GroupId, value);
        }

        public string GroupName
        {
            get => GetValue(c => c.GroupName);
            set => SetValue(c => c.GroupName, value);
        }

        public string HostDeviceName
        {
            get => GetValue(c => c.HostDeviceName);
            // HostDeviceNumber and HasHostDeviceNumber are computed from this name, so their
            // change notices are raised with it.
            protected set => SetValue(c => c.HostDeviceName, value, c => c.HostDeviceNumber, c => c.HasHostDeviceNumber);
        }

        /// <summary>
        /// Joins every digit in the name in order: "Gun 12" gives "12" and "A1B2" gives "12". A
        /// null name, or one with no digits, gives null.
        /// </summary>
        public string HostDeviceNumber => HostDeviceName == null || !HostDeviceName.Any(char.IsDigit)
            ? null
            : new string(HostDeviceName.Where(char.IsDigit).ToArray());

        /// <summary>
        /// True when the device name contains at least one digit.
        /// </summary>
        public bool HasHostDeviceNumber => !string.IsNullOrEmpty(HostDeviceNumber);

        public DeviceType HostDeviceType
        {
            get => GetValue(c => c.HostDeviceType);
            protected set
            {
                SetValue(c => c.HostDeviceType, value);
                // Only a MobileApp host allows easy reload. This updates the permission but leaves
                // SmgEasyReloadEnabled unchanged.
                CanEnableSmgEasyReload = value == DeviceType.MobileApp;
            }
        }

        /// <summary>
        /// PaidInFull, Reconciled and FreeFromCoupon count as paid; any other status does not.
        /// </summary>
        public bool HasPaid =>
            OrderStatus == OrderStatus.PaidInFull
            || OrderStatus == OrderStatus.Reconciled
            || OrderStatus == OrderStatus.FreeFromCoupon;

        public bool HasPlayed
        {
            get => GetValue(c => c.HasPlayed);
            set => SetValue(c => c.HasPlayed, value);
        }

        public Guid FacilitySessionId
        {
            get => GetValue(c => c.FacilitySessionId);
            private set => SetValue(c => c.FacilitySessionId, value);
        }

        public Guid? ReservationCodeId
        {
            get => GetValue(c => c.ReservationCodeId);
            private set => SetValue(c => c.ReservationCodeId, value);
        }

        /// <summary>
        /// Virtual so derived classes can extend it. ClearTeam sets it to null, and the unranked
        /// converter maps null to Guid.Empty.
        /// </summary>
        public virtual Guid? FacilitySessionTeamId
        {
            get => GetValue(c => c.FacilitySessionTeamId);
            internal set => SetValue(c => c.FacilitySessionTeamId, value);
        }

        public SyncStatus SyncStatus
        {
            get => GetValue(c => c.SyncStatus);
            // IsSyncing and IsSynced are computed from this status, so their change notices are
            // raised with it.
            internal set => SetValue(c => c.SyncStatus, value, c => c.IsSyncing, c => c.IsSynced);
        }

        /// <summary>
        /// True only while SyncStatus is Syncing; IsSynced below follows the same pattern for
        /// Synced.
        /// </summary>
        public bool IsSyncing => SyncStatus == SyncStatus.Syncing;

        public bool IsSynced => SyncStatus == SyncStatus.Synced;

        /// <summary>
        /// Created in the private constructor to call Ping, though callers may replace it.
        /// </summary>
        public ICommand PingCommand
        {
            get => GetValue(c => c.PingCommand);
            set => SetValue(c => c.PingCommand, value);
        }

        public DateTime ReservedOnDateTime
        {
            get => GetValue(c => c.ReservedOnDateTime);
            set => SetValue(c => c.ReservedOnDateTime, value);
        }

        public DateTime? PictureDateTime
        {
            get => GetValue(c => c.PictureDateTime);
            set => SetValue(c => c.PictureDateTime, value);
        }

        public TransactionPaymentSource PrimaryPaymentSource
        {
            get => GetValue(c => c.PrimaryPaymentSource);
            set => SetValue(c => c.PrimaryPaymentSource, value);
        }

        public TransactionType PrimaryTransactionType
        {
            get => GetValue(c => c.PrimaryTransactionType);
            set => SetValue(c => c.PrimaryTransactionType, value);
        }

        public OrderStatus OrderStatus
        {
            get => GetValue<SessionManagementReservationViewModel, OrderStatus>(c => c.OrderStatus);
            set
            {
                // Stores the status and raises change notices for HasPaid and CanToggleMarkPaid.
                SetValue<SessionManagementReservationViewModel, OrderStatus>(
                    c => c.OrderStatus, value, c => c.HasPaid, c => c.CanToggleMarkPaid);

                //Update DB with status
                WebApiService.PostReservationAsPaid(Id, OrderStatus, TransactionPaymentSource.Cash);
            }
        }

        public string UserName
        {
            get => GetValue(c => c.UserName);
            private set => SetValue(c => c.UserName, value);
        }

        public string HostDeviceAddress
        {
            get => GetValue(c => c.HostDeviceAddress);
            protected set => SetValue(c => c.HostDeviceAddress, value);
        }

        /// <summary>
        /// Not assigned anywhere in this class; it is left for callers to fill in for display.
        /// </summary>
        public Brush HostDeviceBrush
        {
            get => GetValue(c => c.HostDeviceBrush);
            set => SetValue(c => c.HostDeviceBrush, value);
        }

        public DifficultyFlag DifficultyFlag
        {
            get => GetValue(c => c.DifficultyFlag);
            set => SetValue(c => c.DifficultyFlag, value);
        }

        public bool IsMember
        {
            get => GetValue(c => c.IsMember);
            set => SetValue(c => c.IsMember, value);
        }

        public bool IsRankedPlayer
        {
            get => GetValue(c => c.IsRankedPlayer);
            set => SetValue(c => c.IsRankedPlayer, value);
        }

        public bool FullyPaidWithCoupon
        {
            get => GetValue(c => c.FullyPaidWithCoupon);
            set => SetValue(c => c.FullyPaidWithCoupon, value);
        }

        public bool FreePlay
        {
            get => GetValue(c => c.FreePlay);
            set => SetValue(c => c.FreePlay, value);
        }

        public bool DisabledHandicap
        {
            get => GetValue(c => c.DisabledHandicap);
            set => SetValue(c => c.DisabledHandicap, value);
        }

        /// <summary>
        /// Written out by both converters; neither constructor sets it.
        /// </summary>
        public bool SmgEasyReloadEnabled
        {
            get => GetValue(c => c.SmgEasyReloadEnabled);
            set => SetValue(c => c.SmgEasyReloadEnabled, value);
        }

        /// <summary>
        /// Set to true or false each time HostDeviceType is assigned, but this public setter can
        /// override it afterwards.
        /// </summary>
        public bool CanEnableSmgEasyReload
        {
            get => GetValue(c => c.CanEnableSmgEasyReload);
            set => SetValue(c => c.CanEnableSmgEasyReload, value);
        }

        #endregion
    }
}
