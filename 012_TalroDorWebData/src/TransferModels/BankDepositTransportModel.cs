/*
 * Carries the shift ids to deposit together with the owner's id.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class BankDepositTransportModel
    {
        public IEnumerable<Guid> ShiftIds { get; set; }
        public int OwnerId { get; set; }
    }
}
