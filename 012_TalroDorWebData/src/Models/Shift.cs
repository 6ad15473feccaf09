/*
 * Describes one working shift on a facility computer. It holds who opened it and optionally who
 * closed it, the start and end times, the starting and ending amounts, an optional bank deposit
 * and the safe drops made during it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class Shift
    {
        /// <summary>
        /// The Guid key is assigned at construction.
        /// </summary>
        public Shift()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id
        {
            get;
            set;
        }

        [ForeignKey("FacilityComputer")]
        public Guid FacilityComputerId
        {
            get;
            set;
        }
        public virtual FacilityComputer FacilityComputer
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a shift need not be linked to a bank deposit.
        /// </summary>
        [ForeignKey("BankDeposit")]
        public Guid? BankDepositId
        {
            get;
            set;
        }
        public virtual BankDeposit BankDeposit
        {
            get;
            set;
        }

        [ForeignKey("StartOwner")]
        public int StartOwnerId
        {
            get;
            set;
        }

        public virtual User StartOwner
        {
            get;
            set;
        }

        /// <summary>
        /// EndOwnerId and EndDateTime are nullable and can stay unset while a shift has no end
        /// recorded. EndingAmount is not nullable and reads 0 until it is set.
        /// </summary>
        [ForeignKey("EndOwner")]
        public int? EndOwnerId
        {
            get;
            set;
        }
        public virtual User EndOwner
        {
            get;
            set;
        }

        public DateTime StartDateTime
        {
            get;
            set;
        }

        public DateTime? EndDateTime
        {
            get;
            set;
        }

        public decimal StartingAmount
        {
            get;
            set;
        }

        public decimal EndingAmount
        {
            get;
            set;
        }

        /// <summary>
        /// This is the inverse side of SafeDrop.Shift. The constructor does not create the
        /// collection, so it is null on a new Shift until it is assigned or loaded.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<SafeDrop> SafeDrops
        {
            get;
            set;
        }
    }
}
