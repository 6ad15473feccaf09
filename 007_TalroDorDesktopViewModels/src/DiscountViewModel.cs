/*
 * Wraps a discount record for the UI. The constructor copies the model's fields and collections,
 * keeps the select command the caller passes in and creates its own delete command. Only
 * IsSelected, UserHasAccessToDiscount and the two commands go through GetValue/SetValue; the other
 * members are plain auto-properties. Equality and hashing use Id alone, so two view models built
 * from the same discount count as equal in collections and lookups.
 */
using TalroDor.Data;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using System.Linq.Expressions;

namespace TalroDor.Desktop.ViewModels
{
    public class DiscountViewModel : BaseViewModel<DiscountViewModel>
    {
        /// <summary>
        /// Leaves every property at its default and both commands null.
        /// </summary>
        public DiscountViewModel() { }
        /// <summary>
        /// The model must not be null, because the first member access would throw.
        /// </summary>
        public DiscountViewModel(Discount model, ICommand selectDiscountCommand)
        {
            Id = model.Id;
            Name = model.Name;
            Value = model.Value;
            Type = model.Type;
            IsCompanyWide = model.IsCompanyWide;
            DayOfWeek = model.DayOfWeek;
            StartDateTime = model.StartDateTime;
            EndDateTime = model.EndDateTime;
            CreatedDateTime = model.CreatedDateTime;
            RequiresManager = model.RequiresManager;
            // The collections are assigned by reference, so the model and this view model share
            // the same collection objects.
            DiscountInventoryItems = model.DiscountInventoryItems;
            DiscountFacilities = model.DiscountFacilities;
            DiscountInventoryCategories = model.DiscountInventoryCategories;
            SelectDiscountCommand = selectDiscountCommand;
            // Deleting only clears IsSelected; neither the model nor any list is changed here.
            DeleteDiscountCommand = new RelayCommand(_ => OnDeleteDiscount());
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public double Value { get; set; }
        public DiscountType Type { get; set; }
        public bool IsCompanyWide { get; set; }
        public DayOfWeekFlag DayOfWeek { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public bool RequiresManager { get; set; }
        public bool IsSelected { get => GetValue(c => c.IsSelected); set => SetValue(c => c.IsSelected, value); }
        public bool UserHasAccessToDiscount { get => GetValue(c => c.UserHasAccessToDiscount); set => SetValue(c => c.UserHasAccessToDiscount, value); }
        public ICommand SelectDiscountCommand { get => GetValue(c => c.SelectDiscountCommand); set => SetValue(c => c.SelectDiscountCommand, value); }
        public ICommand DeleteDiscountCommand { get => GetValue(c => c.DeleteDiscountCommand); set => SetValue(c => c.DeleteDiscountCommand, value); }
        public ICollection<DiscountInventoryItem> DiscountInventoryItems { get; set; }
        public ICollection<DiscountInventoryCategory> DiscountInventoryCategories { get; set; }
        public ICollection<DiscountFacility> DiscountFacilities { get; set; }

        /// <summary>
        /// Sets IsSelected without consulting UserHasAccessToDiscount; no access check is made
        /// here.
        /// </summary>
        public void AuthorizeSelectedDiscount()
        {
            IsSelected = true;
        }

        private void OnDeleteDiscount()
        {
            IsSelected = false;
        }

        /// <summary>
        /// Compares Id only. other must not be null, which the public Equals guarantees before it
        /// casts.
        /// </summary>
        protected bool Equals(DiscountViewModel other)
        {
            return Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a subclass instance never equals a
            // DiscountViewModel with the same Id.
            if (obj.GetType() != GetType()) return false;
            return Equals((DiscountViewModel) obj);
        }

        /// <summary>
        /// Hashes Id alone to match Equals. Id is settable, so changing it after the object is
        /// stored in a hash set or used as a dictionary key makes the entry unreachable.
        /// </summary>
        public override int GetHashCode() => Id.GetHashCode();
    }
}
