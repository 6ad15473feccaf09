/*
 * Holds a discount's settings: a Value read together with its DiscountType, ownership by company
 * and owner or company-wide scope, day-of-week flags, optional start and end times and a
 * manager-approval flag. The three collections link the discount to inventory items, categories
 * and facilities. There is no logic beyond assigning a new Guid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
    public class Discount
    {
        public Discount()
        {
            Id = Guid.NewGuid();
        }

        #region Public Properties

        /// <summary>
        /// ScaffoldColumn(false) keeps the key out of scaffolded editors.
        /// </summary>
        [Key, ScaffoldColumn(false)]
        public Guid Id { get; set; }
        public string Name { get; set; }
        public double Value { get; set; }
        public DiscountType Type { get; set; }
        public Guid CompanyId { get; set; }
        public int OwnerId { get; set; }
        public bool IsCompanyWide { get; set; }
        public DayOfWeekFlag DayOfWeek { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public bool RequiresManager { get; set; }
        #endregion

        #region Virtual properties

        public virtual ICollection<DiscountInventoryItem> DiscountInventoryItems { get; set; }
        public virtual ICollection<DiscountInventoryCategory> DiscountInventoryCategories { get; set; }
        public virtual ICollection<DiscountFacility> DiscountFacilities { get; set; }

        #endregion Virtual properties
    }
}
