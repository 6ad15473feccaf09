/*
 * Holds one player's reservation for a facility session as an entity whose foreign key ids sit
 * beside their navigation properties. It has optional team and reservation code links and the host
 * device details used for the booking. The constructor gives each new instance its own Guid.
 * CopyFrom copies another reservation's scalar values and key ids into this one and clears every
 * navigation property, so after a copy only the ids describe the relations.
 */
using TalroDor.Web.Common.Attributes;
using System;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class FacilitySessionReservation : IFacilitySessionReservation
    {
        #region Constructors

        /// <summary>
        /// Id still holds Guid.Empty when the constructor body runs, so every new instance gets a
        /// fresh Guid here; assigning Id afterwards, as CopyFrom does, replaces it.
        /// </summary>
        public FacilitySessionReservation()
        {
            if (Id.Equals(Guid.Empty))
                Id = Guid.NewGuid();
        }

        #endregion Constructors

        #region Properties

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [RequiredLocalized]
        [ForeignKey("FacilitySession")]
        public Guid FacilitySessionId { get; set; }
        public virtual FacilitySession FacilitySession { get; set; }

        /// <summary>
        /// Nullable, so a reservation can exist without being placed on a session team.
        /// </summary>
        [ForeignKey("FacilitySessionTeam")]
        public Guid? FacilitySessionTeamId { get; set; }
        public virtual FacilitySessionTeam FacilitySessionTeam { get; set; }

        [ForeignKey("OrderItem")]
        public Guid OrderItemId { get; set; }
        public virtual OrderItem OrderItem { get; set; }

        [RequiredLocalized]
        [ForeignKey("Player")]
        public int PlayerId { get; set; }
        public virtual Player Player { get; set; }

        [ForeignKey("ReservationCode")]
        public Guid? ReservationCodeId { get; set; }
        public ReservationCode ReservationCode { get; set; }

        public string GroupName { get; set; }

        public string HostAddress { get; set; }

        public string HostDeviceName { get; set; }

        public Int16 HostDeviceTypeId { get; set; }

        [DataType(DataType.Date)]
        public DateTime SessionDate { get; set; }

        [DataType(DataType.DateTime)]
        public DateTime ReservedOnDateTime { get; set; }

        public bool HasPlayed { get; set; }

        public DifficultyFlag DifficultyFlag { get; set; }

        public bool HasSentSessionSummary { get; set; }

        public bool DisableHandicap { get; set; }

        public bool EnableSmgEasyReload { get; set; }

        public virtual System.Collections.Generic.ICollection<MailMessageLog> MailMessageLogs { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Copies key ids and values from the given reservation, including its Id, and sets each
        /// navigation property to null so that only the copied ids define the links. HasPlayed,
        /// HasSentSessionSummary, DisableHandicap and MailMessageLogs are not assigned and keep
        /// this instance's values.
        /// </summary>
        public void CopyFrom(FacilitySessionReservation facilitySessionReservation)
        {
            Id = facilitySessionReservation.Id;

            FacilitySessionId = facilitySessionReservation.FacilitySessionId;
            FacilitySession = null;
            FacilitySessionTeamId = facilitySessionReservation.FacilitySessionTeamId;
            FacilitySessionTeam = null;
            // When the source's OrderItemId is Guid.Empty, the id is read from its OrderItem
            // navigation instead, so in that case the source must carry a loaded OrderItem.
            OrderItemId = facilitySessionReservation.OrderItemId == Guid.Empty ? facilitySessionReservation.OrderItem.Id : facilitySessionReservation.OrderItemId;
            OrderItem = null;
            PlayerId = facilitySessionReservation.PlayerId;
            Player = null;
            ReservationCodeId = facilitySessionReservation.ReservationCodeId;
            ReservationCode = null;

            GroupName = facilitySessionReservation.GroupName;
            HostAddress = facilitySessionReservation.HostAddress;
            HostDeviceName = facilitySessionReservation.HostDeviceName;
            HostDeviceTypeId = facilitySessionReservation.HostDeviceTypeId;
            SessionDate = facilitySessionReservation.SessionDate;
            ReservedOnDateTime = facilitySessionReservation.ReservedOnDateTime;

            DifficultyFlag = facilitySessionReservation.DifficultyFlag;

            EnableSmgEasyReload = facilitySessionReservation.EnableSmgEasyReload;
        }

        #endregion Methods
    }
}
