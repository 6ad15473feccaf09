/*
 * Holds bank deposits and change-fund entries for a dashboard. The full constructor keeps only the
 * change funds created inside a time window, but it totals the amounts of all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.TransferModels
{
    [Serializable]
    public class BankDashboardTransportModel
    {
        public BankDashboardTransportModel()
        {
            // ChangeFunds stays null here. Only BankDeposits gets an empty list.
            BankDeposits = new List<BankDeposit>();
        }

        public BankDashboardTransportModel(List<BankDeposit> bankDeposits, List<ChangeFund> changeFunds, DateTime utcStart, DateTime utcEnd)
        {
            BankDeposits = bankDeposits;
            // Both bounds are inclusive, and they are compared against CreatedDateTime as stored.
            ChangeFunds = changeFunds.Where(x => x.CreatedDateTime >= utcStart && x.CreatedDateTime <= utcEnd).ToList();
            // Sums every fund, not just the filtered ones. For example, 100 created before
            // utcStart and -30 inside the window give ChangeFunds [-30] and
            // CurrentChangeFundAmount 70.
            CurrentChangeFundAmount = changeFunds.Sum(x => x.Amount);
        }
        public List<BankDeposit> BankDeposits { get; set; }
        public List<ChangeFund> ChangeFunds { get; set; }
        public decimal CurrentChangeFundAmount { get; set; }         
    }
}
