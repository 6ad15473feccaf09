/*
 * Wraps a transaction for point-of-sale use, optionally with the facility, an expiry date and a
 * token.
 */
using System;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class PosTransactionTransportModel
    {
        public PosTransactionTransportModel()
        {
        }

        /// <summary>
        /// Leaves FacilityId as Guid.Empty and both ExpirationDate and Token as null.
        /// </summary>
        public PosTransactionTransportModel(Transaction transaction)
        {
            Transaction = transaction;
        }

        public PosTransactionTransportModel(Transaction transaction, Guid facilityId, DateTime? expirationDate, string token)
        {
            Transaction = transaction;
            FacilityId = facilityId;
            ExpirationDate = expirationDate;
            Token = token;
        }

        public Transaction Transaction { get; set; }
        public Guid FacilityId { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public string Token { get; set; }
    }
}
