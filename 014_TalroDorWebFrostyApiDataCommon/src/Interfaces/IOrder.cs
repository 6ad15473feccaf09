/*
 * A point-of-sale order at a facility: number, status, origin, money amounts, tax exemption
 * details, manager override and refund record.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IOrder
    {
        Guid Id { get; set; }

        Guid FacilityId { get; set; }
        
        int OwnerId { get; set; }

        int OrderNumber { get; set; }

        OrderStatus Status { get; set; }

        OrderOrigin Origin { get; set; }

        DateTime DateTime { get; set; }
        
        decimal SubTotal { get; set; }
        decimal Tax { get; set; }
        decimal DiscountAmount { get; set; }
        
        int? ManagerOverrideUserId { get; set; }
        
        string TaxExemptId { get; set; }

        string TaxExemptOrganizationName { get; set; }

        string RefundReason { get; set; }
        
        int? RefundedByUserId { get; set; }
        DateTime? RefundedDateTime { get; set; }
        /// <summary>
        /// Get-only local counterparts to DateTime and RefundedDateTime; the refund one stays
        /// nullable.
        /// </summary>
        DateTime DateTimeLocal { get; }
        
        DateTime? RefundedDateTimeLocal { get; }
        
        /// <summary>
        /// Get-only; SubTotal, Tax and DiscountAmount are the settable money parts.
        /// </summary>
        decimal Total { get; }

        List<TransactionPaymentSource> GetPaymentMethods();

        /// <summary>
        /// Returns one source while GetPaymentMethods returns a list, so an order's payments may
        /// span several sources.
        /// </summary>
        TransactionPaymentSource GetPrimaryPaymentSource();

        TransactionType GetPrimaryTransactionType();

        string GetLastFourCreditCardDigits();

        /// <summary>
        /// Takes a reason and a user id, the same kinds of values as RefundReason and
        /// RefundedByUserId.
        /// </summary>
        void Refund(string reason, int userId);
    }
}
