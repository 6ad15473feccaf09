/*
 * Builds one session's category for the order screen: its name, its cost as Price, its automatic
 * discount, and one item for each unpaid reservation, sorted by name. For each reservation,
 * GetAutoDiscount chooses between the session's automatic discount and the membership discount.
 * The choice is passed to the item along with the membership discount's id and the add-to-order
 * command.
 */
namespace TalroDor.Desktop.ViewModels
{
    using Data;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Web.Data.Enums;
    using Web.FrostyApi.Data.Common.Enums;
    using Web.Data.TransferModels;
    using System;
    using System.Windows.Input;
    using PelbeNo.Windows.ViewModels;

    public class SessionCategoryViewModel : BaseViewModel<SessionCategoryViewModel>
    {
        public SessionCategoryViewModel(FacilitySessionDayTransportModel session, Discount autoDiscount, Discount membershipAutoDiscount, Guid facilityId, ICommand addToOrderCommand)
        {
            Name = session.Name;
            AutoDiscount = autoDiscount;
            // Price and AutoDiscount must be set before Items is built, because GetAutoDiscount
            // compares against AutoDiscountValue, which reads both.
            Price = session.Cost;

            Items = new ObservableCollection<InventoryItemViewModel>(session.UnpaidReservations
                .Select(x => new InventoryItemViewModel(x, facilityId, GetAutoDiscount(x, autoDiscount, membershipAutoDiscount), membershipAutoDiscount?.Id, addToOrderCommand))
                .OrderBy(x => x.Name));
        }

        public string Name
        {
            get { return GetValue( c => c.Name ); }
            set { SetValue( c => c.Name, value ); }
        }

        public decimal Price
        {
            get { return GetValue( c => c.Price ); }
            set { SetValue( c => c.Price, value ); }
        }

        public Discount AutoDiscount
        {
            get { return GetValue( c => c.AutoDiscount ); }
            set { SetValue( c => c.AutoDiscount, value ); }
        }

        public ObservableCollection<InventoryItemViewModel> Items
        {
            get { return GetValue( c => c.Items ); }
            set { SetValue( c => c.Items, value ); }
        }

        public decimal AutoDiscountValue => GetDiscountValue(AutoDiscount);
        /// <summary>
        /// A Fixed discount returns its Value as is. A Percentage discount returns Value times
        /// Price, so 0.25 on a price of 40 gives 10. A null discount or any other type gives 0.
        /// </summary>
        private decimal GetDiscountValue(Discount discount)
        {
            if (discount == null)
                return default(decimal);

            if (discount.Type == DiscountType.Fixed)
                return (decimal)discount.Value;

            if (discount.Type == DiscountType.Percentage)
                return (decimal)discount.Value * Price;

            return default(decimal);
        }

        /// <summary>
        /// The membership discount applies when one exists and the player is either a member on the
        /// session date or has a membership item in the same order. It is then chosen if there is
        /// no automatic discount or if it is worth strictly more. For example, a fixed 5 beats a
        /// 0.1 percentage on a price of 40 (worth 4), while a tie of 4 against 4 keeps the
        /// automatic discount.
        /// </summary>
        private AutoDiscountViewModel GetAutoDiscount(Web.Data.Models.FacilitySessionReservation reservation, Discount autoDiscount, Discount memberDiscount)
        {
            // True when the reservation's order also contains any membership-category item.
            var alreadyAttached = reservation.OrderItem.Order.OrderItems.Any(o => o.InventoryItem.InventoryCategory.Type == InventoryCategoryType.Membership);

            //If the player's status is active at the time of their reservation they get the membership discount. If they are buying a membership at this time then they would still recieve it as well.
            var isCurrentMember = reservation.Player.IsCurrentMember(reservation.SessionDate, false);

            //First, if there is no membership discount, return the auto discount.
            if (memberDiscount == null || !(isCurrentMember || alreadyAttached))
            {
                return new AutoDiscountViewModel { AutoDiscount = autoDiscount };
            }

            var membershipDiscountValue = GetDiscountValue(memberDiscount);

            //Now based on membership discount on hand, pick the max between it and the auto discount value
            if (autoDiscount == null)
                return new AutoDiscountViewModel { AutoDiscount = memberDiscount, IsMembershipDiscount = true };

            if (membershipDiscountValue > AutoDiscountValue)
                return new AutoDiscountViewModel { AutoDiscount = memberDiscount, IsMembershipDiscount = true };

            return new AutoDiscountViewModel { AutoDiscount = autoDiscount };
        }
    }
}
