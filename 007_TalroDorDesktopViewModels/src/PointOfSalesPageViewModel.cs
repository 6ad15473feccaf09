/*
 * Drives the point-of-sale screen. On page load it clears the local store of inventory categories,
 * items and discounts, refills it from the web API, and builds view models for the category list,
 * the filtered item grid, session reservations and the current order. Item clicks go through
 * OnAddToOrder into an OrderViewModel, along with the discounts valid today at this facility. The
 * manager flag from the login event decides which discounts the user may apply. Order history
 * loads by date or by order number, and a four-digit PIN posted to the API opens the cash drawer.
 * A 30-second timer, started and stopped by page navigation events, publishes a logout.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Common.Interfaces;
using TalroDor.Common.Services;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Printers;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Web.Common.Helpers;
using Discount = TalroDor.Data.Discount;
using DiscountFacility = TalroDor.Data.DiscountFacility;
using DiscountInventoryCategory = TalroDor.Data.DiscountInventoryCategory;
using DiscountInventoryItem = TalroDor.Data.DiscountInventoryItem;
using InventoryCategory = TalroDor.Data.InventoryCategory;
using InventoryItem = TalroDor.Data.InventoryItem;
using InventoryItemFacility = TalroDor.Data.InventoryItemFacility;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Page view model whose bindable properties go through the base GetValue/SetValue helpers.
    /// Some setters list extra property names, such as InventoryItemsHeader or CanRefundOrder, so
    /// derived getters are refreshed whenever their source changes.
    /// </summary>
    public class PointOfSalesPageViewModel : IcePageViewModel<PointOfSalesPageViewModel>
    {
        #region Fields and constructor

        /// <summary>
        /// Local store for inventory and discounts: PageLoaded empties it, the sync methods write
        /// to it, and GetInventory and GetDiscounts read back from it.
        /// </summary>
        protected IPointOfSalesService PosService;
        /// <summary>
        /// Static, so every instance of this page shares one lock for the OrderHistory collection
        /// synchronization set up in the constructor.
        /// </summary>
        private static readonly object OrderHistoryLock = new object();
        /// <summary>
        /// Set only while SelectedOrderHistoryDate clears the order-number search text. It stops
        /// that clearing from firing a second history lookup by number.
        /// </summary>
        private bool _disableOtherFilters;
        /// <summary>
        /// Its Elapsed handler calls LogOut. ResetInactivity restarts it and SetInactivityTimer
        /// switches it on or off.
        /// </summary>
        private readonly System.Timers.Timer _inactivityTimer;
        /// <summary>
        /// Interval in milliseconds for the inactivity timer.
        /// </summary>
        private const int AutoLogoutMs = 30000; // 30 seconds

        /// <summary>
        /// Builds the collections before the commands and the commands before
        /// SelectedOrderHistoryDate is set. This order matters because setting that date already
        /// fetches history rows that capture SelectOrderHistoryCommand.
        /// </summary>
        public PointOfSalesPageViewModel() : base(DisplayResources.PointOfSales, IcePageType.PointOfSales)
        {
            // The service is resolved from the container rather than passed in, so PosService is
            // ready before PageLoaded runs.
            PosService = Container.GetObject<IPointOfSalesService>();
            InventoryCategories = new ObservableCollection<InventoryCategoryViewModel>();
            SessionCategories = new ConcurrentObservableCollection<SessionCategoryViewModel>();
            InventoryItems = new List<InventoryItemViewModel>();
            OrderHistory = new ObservableCollection<OrderHistoryViewModel>();
            AvailableCartDiscounts = new ObservableCollection<DiscountViewModel>();
            AllDiscounts = new List<Discount>();
            FilteredInventoryItems = new ObservableCollection<InventoryItemViewModel>();
            // The embedded session-management view model is flagged for popup use;
            // OnSessionManagementOpenCommand opens it and calls its PageLoaded.
            SessionManagementPageViewModel = new SessionManagementPageViewModel {IsPopupMode = true};
            PrinterErrors = new ConcurrentObservableCollection<string>();

            //enable multi thread access to this list
            BindingOperations.EnableCollectionSynchronization(OrderHistory, OrderHistoryLock);

            //commands
            FilterCategoryCommand = new RelayCommand(x => OnFilterCategory(x as InventoryCategoryViewModel));
            // Passing null clears the category filter: OnFilterCategory stores null, and the
            // header falls back to the all-categories text.
            ShowAllCategoriesCommand = new RelayCommand(x => OnFilterCategory(null));
            ClearOrderCommand = new RelayCommand(x => OnClearOrder());
            AddToOrderCommand = new RelayCommand(x => OnAddToOrder(x as InventoryItemViewModel));
            SelectOrderHistoryCommand = new RelayCommand(x => OnSelectOrderHistoryCommand(x as OrderHistoryViewModel));
            CloseOrderHistoryCommand = new RelayCommand(x => OrderViewModel = NewOrder());
            ToggleTaxExemptCommand = new RelayCommand(x => ToggleTaxExempt());
            SelectMainMenuDiscountCommand = new RelayCommand(x => OnSelectMainMenuDiscountCommand(x as DiscountViewModel));
            SelectOrderItemDiscountCommand = new RelayCommand(x => OnSelectOrderItemDiscountCommand(x as DiscountViewModel));
            // The CanExecute check ties order-item selection to an open, payable order; see
            // CanSelectOrderItem.
            SelectOrderItemCommand = new RelayCommand<OrderItemViewModel>(SelectOrderItem, CanSelectOrderItem);
            // Disabled while a reservation fetch is running. The IsLoadingSessionReservations
            // setter raises CanExecuteChanged so the button state follows.
            FilterSessionReservationsCommand = new RelayCommand(x => FilterSessionReservations(), x => !IsLoadingSessionReservations);
            // The command parameter arrives untyped from the view and is converted with
            // Convert.ToBoolean, so values such as the string "True" or a bool both work.
            SessionManagementOpenCommand = new RelayCommand(x => OnSessionManagementOpenCommand(System.Convert.ToBoolean(x)));
            ShowBankCommand = new RelayCommand(x => OnShowBank());
            ClosePaymentCommand = new RelayCommand(x => ClosePayment());
            CancelPartiallyPaidOrderCommand = new RelayCommand(x => OnCancelPartiallyPaidOrderCommand());
            ContinuePartiallyPaidOrderCommand = new RelayCommand(x => OnContinuePartiallyPaidOrderCommand());
            LogOutCommand = new RelayCommand(x =>
            {
                LogOut();
            });
            CancelManagerPinEntryCommand = new RelayCommand(x => CancelUserPinEntry());
            ClosePrinterErrorsCommand = new RelayCommand(x => ClosePrinterErrors());
            // The setter clears the order-number search and loads today's orders, which is why
            // every command must already exist at this point.
            SelectedOrderHistoryDate = DateTime.Today;
            ResetInactivityCommand = new RelayCommand(x => ResetInactivity());

            //inactivity timer
            _inactivityTimer = new System.Timers.Timer(AutoLogoutMs);
            // System.Timers.Timer raises Elapsed on a thread-pool thread and, with its default
            // AutoReset, keeps raising it every interval until Stop is called.
            _inactivityTimer.Elapsed += (s, e) =>
            {
                LogOut();
            };

            //events
            EventHub.Subscribe<PointOfSalesLoginEventArgs>(OnLogin);
            // Every page navigation event reaches OnPageNavigation, which starts the inactivity
            // timer only when the target is this page's type.
            EventHub.Subscribe<PageNavigationEventArgs>(OnPageNavigation);

            //create a folder for reciepts
            CreateReceiptsFolder();
        }

        #endregion

        #region Properties

        public ObservableCollection<InventoryCategoryViewModel> InventoryCategories
        {
            get => GetValue(c => c.InventoryCategories);
            set => SetValue(c => c.InventoryCategories, value);
        }

        public ObservableCollection<InventoryItemViewModel> FilteredInventoryItems
        {
            get => GetValue(c => c.FilteredInventoryItems);
            set => SetValue(c => c.FilteredInventoryItems, value);
        }

        public List<InventoryItemViewModel> InventoryItems
        {
            get => GetValue(c => c.InventoryItems);
            set => SetValue(c => c.InventoryItems, value);
        }

        public ConcurrentObservableCollection<SessionCategoryViewModel> SessionCategories
        {
            get => GetValue(c => c.SessionCategories);
            set => SetValue(c => c.SessionCategories, value);
        }

        public ObservableCollection<OrderHistoryViewModel> OrderHistory
        {
            get => GetValue(c => c.OrderHistory);
            set => SetValue(c => c.OrderHistory, value);
        }

        public ObservableCollection<DiscountViewModel> AvailableCartDiscounts
        {
            get => GetValue(c => c.AvailableCartDiscounts);
            set => SetValue(c => c.AvailableCartDiscounts, value);
        }

        public List<Discount> AllDiscounts
        {
            get => GetValue(c => c.AllDiscounts);
            set => SetValue(c => c.AllDiscounts, value);
        }

        public bool HasOrders
        {
            get => GetValue(c => c.HasOrders);
            set => SetValue(c => c.HasOrders, value);
        }

        public bool HasDiscounts
        {
            get => GetValue(c => c.HasDiscounts);
            set => SetValue(c => c.HasDiscounts, value);
        }

        /// <summary>
        /// Each loading flag setter also calls RelayCommand.FireCanExecuteChanged so commands whose
        /// CanExecute reads these flags are re-queried.
        /// </summary>
        public bool IsLoadingOrders
        {
            get => GetValue(c => c.IsLoadingOrders);
            set
            {
                SetValue(c => c.IsLoadingOrders, value);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public bool IsLoadingDiscounts
        {
            get => GetValue(c => c.IsLoadingDiscounts);
            set
            {
                SetValue(c => c.IsLoadingDiscounts, value);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public bool IsLoadingSessionReservations
        {
            get => GetValue(c => c.IsLoadingSessionReservations);
            set
            {
                SetValue(c => c.IsLoadingSessionReservations, value);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        /// <summary>
        /// Keeps exactly one category highlighted: the old selection's IsSelected is cleared before
        /// the new value is stored and marked. The header text and the session-panel flag are also
        /// re-notified.
        /// </summary>
        public InventoryCategoryViewModel SelectedInventoryCategory
        {
            get => GetValue(c => c.SelectedInventoryCategory);
            set
            {
                if (SelectedInventoryCategory != null) SelectedInventoryCategory.IsSelected = false;
                SetValue(c => c.SelectedInventoryCategory, value, c => c.InventoryItemsHeader, c => c.ShowSessionCategory);
                if (value != null) value.IsSelected = true;
            }
        }

        public bool ShowSessionCategory => SelectedInventoryCategory != null &&
                                           SelectedInventoryCategory.Type == InventoryCategoryType.Session;

        /// <summary>
        /// Replacing the order also refreshes CanRefundOrder. Any preselected order item on the
        /// incoming order is cleared, so a history order or new order opens with nothing selected.
        /// </summary>
        public OrderViewModel OrderViewModel
        {
            get => GetValue(c => c.OrderViewModel);
            set
            {
                SetValue(c => c.OrderViewModel, value, c => c.CanRefundOrder);
                if (value?.SelectedOrderItem != null) value.SelectedOrderItem = null;
            }
        }

        /// <summary>
        /// Opening the history panel resets the date to today. Through the SelectedOrderHistoryDate
        /// setter this always triggers a fresh by-date fetch, even when the date was already today.
        /// </summary>
        public bool IsOrderHistoryOpen
        {
            get => GetValue(c => c.IsOrderHistoryOpen);
            set
            {
                SetValue(c => c.IsOrderHistoryOpen, value);

                if (IsOrderHistoryOpen)
                {
                    SelectedOrderHistoryDate = DateTime.Today;
                }
            }
        }

        /// <summary>
        /// Opening the cart discount menu rebuilds AvailableCartDiscounts from the current order.
        /// Closing it leaves the list as it was.
        /// </summary>
        public bool IsMainDiscountsMenuOpen
        {
            get => GetValue(c => c.IsMainDiscountsMenuOpen);
            set
            {
                SetValue(c => c.IsMainDiscountsMenuOpen, value);

                if (IsMainDiscountsMenuOpen)
                {
                    AvailableCartDiscounts.ClearAndAddRange(GetAvailableCartDiscounts());
                }
            }
        }

        public string UserPinResultMessage
        {
            get => GetValue(c => c.UserPinResultMessage);
            set => SetValue(c => c.UserPinResultMessage, value);
        }

        /// <summary>
        /// The PIN is submitted automatically once exactly four characters are entered. OnApplyPin
        /// later sets it back to empty, which re-enters this setter with length 0 and so does not
        /// resubmit.
        /// </summary>
        public string UserPin
        {
            get => GetValue(c => c.UserPin);
            set
            {
                SetValue(c => c.UserPin, value);
                if (UserPin.Length == 4) OnApplyPin();
            }
        }

        public ICommand FilterCategoryCommand
        {
            get => GetValue(c => c.FilterCategoryCommand);
            set => SetValue(c => c.FilterCategoryCommand, value);
        }

        public ICommand ShowAllCategoriesCommand
        {
            get => GetValue(c => c.ShowAllCategoriesCommand);
            set => SetValue(c => c.ShowAllCategoriesCommand, value);
        }

        public ICommand ClearOrderCommand
        {
            get => GetValue(c => c.ClearOrderCommand);
            set => SetValue(c => c.ClearOrderCommand, value);
        }

        public ICommand AddToOrderCommand
        {
            get => GetValue(c => c.AddToOrderCommand);
            set => SetValue(c => c.AddToOrderCommand, value);
        }

        public ICommand RemoveFromOrderCommand
        {
            get => GetValue(c => c.RemoveFromOrderCommand);
            set => SetValue(c => c.RemoveFromOrderCommand, value);
        }

        public ICommand SelectOrderHistoryCommand
        {
            get => GetValue(c => c.SelectOrderHistoryCommand);
            set => SetValue(c => c.SelectOrderHistoryCommand, value);
        }

        public ICommand ToggleTaxExemptCommand
        {
            get => GetValue(c => c.ToggleTaxExemptCommand);
            set => SetValue(c => c.ToggleTaxExemptCommand, value);
        }

        public ICommand SelectMainMenuDiscountCommand
        {
            get => GetValue(c => c.SelectMainMenuDiscountCommand);
            set => SetValue(c => c.SelectMainMenuDiscountCommand, value);
        }

        public ICommand SelectOrderItemDiscountCommand
        {
            get => GetValue(c => c.SelectOrderItemDiscountCommand);
            set => SetValue(c => c.SelectOrderItemDiscountCommand, value);
        }

        public ICommand CloseOrderHistoryCommand
        {
            get => GetValue(c => c.CloseOrderHistoryCommand);
            set => SetValue(c => c.CloseOrderHistoryCommand, value);
        }

        public ICommand SelectOrderItemCommand
        {
            get => GetValue(c => c.SelectOrderItemCommand);
            set => SetValue(c => c.SelectOrderItemCommand, value);
        }

        public ICommand FilterSessionReservationsCommand
        {
            get => GetValue(c => c.FilterSessionReservationsCommand);
            set => SetValue(c => c.FilterSessionReservationsCommand, value);
        }

        public ICommand SessionManagementOpenCommand
        {
            get => GetValue(c => c.SessionManagementOpenCommand);
            set => SetValue(c => c.SessionManagementOpenCommand, value);
        }

        public ICommand ShowBankCommand
        {
            get => GetValue(c => c.ShowBankCommand);
            set => SetValue(c => c.ShowBankCommand, value);
        }

        public ICommand LogOutCommand
        {
            get => GetValue(c => c.LogOutCommand);
            set => SetValue(c => c.LogOutCommand, value);
        }

        public ICommand CancelManagerPinEntryCommand
        {
            get => GetValue(c => c.CancelManagerPinEntryCommand);
            set => SetValue(c => c.CancelManagerPinEntryCommand, value);
        }

        public ICommand ClosePrinterErrorsCommand
        {
            get => GetValue(c => c.ClosePrinterErrorsCommand);
            set => SetValue(c => c.ClosePrinterErrorsCommand, value);
        }

        public ICommand ResetInactivityCommand
        {
            get => GetValue(c => c.ResetInactivityCommand);
            set => SetValue(c => c.ResetInactivityCommand, value);
        }

        public ICommand ClosePaymentCommand
        {
            get => GetValue(c => c.ClosePaymentCommand);
            set => SetValue(c => c.ClosePaymentCommand, value);
        }

        public ICommand ContinuePartiallyPaidOrderCommand
        {
            get => GetValue(c => c.ContinuePartiallyPaidOrderCommand);
            set => SetValue(c => c.ContinuePartiallyPaidOrderCommand, value);
        }

        public ICommand CancelPartiallyPaidOrderCommand
        {
            get => GetValue(c => c.CancelPartiallyPaidOrderCommand);
            set => SetValue(c => c.CancelPartiallyPaidOrderCommand, value);
        }

        /// <summary>
        /// The tax-exempt toggle is hidden when the facility tax is zero. The FacilityTaxPercentage
        /// setter re-notifies this property.
        /// </summary>
        public bool ShowToggleTax => FacilityTaxPercentage != decimal.Zero;

        public bool SessionManagementPopupIsOpen
        {
            get => GetValue(c => c.SessionManagementPopupIsOpen);
            set => SetValue(c => c.SessionManagementPopupIsOpen, value);
        }

        public string InventoryItemsHeader =>
            SelectedInventoryCategory == null ? DisplayResources.AllCategories : SelectedInventoryCategory.Name;

        public bool IsLoading
        {
            get => GetValue(c => c.IsLoading);
            set => SetValue(c => c.IsLoading, value);
        }

        /// <summary>
        /// Both showing and hiding the PIN overlay wipe the previous result message and any partly
        /// typed PIN.
        /// </summary>
        public bool ShowUserPinAdorner
        {
            get => GetValue(c => c.ShowUserPinAdorner);
            set
            {
                SetValue(c => c.ShowUserPinAdorner, value);
                UserPinResultMessage = string.Empty;
                UserPin = string.Empty;
            }
        }

        /// <summary>
        /// Clears the order-number search with _disableOtherFilters raised, so only the date lookup
        /// runs. Example: typing "1042" then picking a date shows that day's orders, not order
        /// 1042.
        /// </summary>
        public DateTime SelectedOrderHistoryDate
        {
            get => GetValue(c => c.SelectedOrderHistoryDate);
            set
            {
                SetValue(c => c.SelectedOrderHistoryDate, value);
                _disableOtherFilters = true;
                SearchOrderNumberText = string.Empty;
                _disableOtherFilters = false;
                GetOrderHistory(true);
            }
        }

        /// <summary>
        /// The text is stored lower-cased, so the Contains checks in
        /// OnFilterSearchInventoryItemText compare lower case with lower case.
        /// </summary>
        public string SearchInventoryItemsText
        {
            get => GetValue(c => c.SearchInventoryItemsText);
            set
            {
                SetValue(c => c.SearchInventoryItemsText, value.ToLower());
                OnFilterSearchInventoryItemText();
            }
        }

        /// <summary>
        /// Every keystroke runs an order-number lookup unless the date setter is the one clearing
        /// the text.
        /// </summary>
        public string SearchOrderNumberText
        {
            get => GetValue(c => c.SearchOrderNumberText);
            set
            {
                SetValue(c => c.SearchOrderNumberText, value);
                if (!_disableOtherFilters) OnFilterSearchOrderNumberText();
            }
        }

        public bool ShowSessionManagementAdorner
        {
            get => GetValue(c => c.ShowSessionManagementAdorner);
            set => SetValue(c => c.ShowSessionManagementAdorner, value);
        }

        public SessionManagementPageViewModel SessionManagementPageViewModel
        {
            get => GetValue(c => c.SessionManagementPageViewModel);
            set => SetValue(c => c.SessionManagementPageViewModel, value);
        }

        public ConcurrentObservableCollection<string> PrinterErrors
        {
            get => GetValue(c => c.PrinterErrors);
            set => SetValue(c => c.PrinterErrors, value);
        }

        public bool ShowPartiallyPaidOrderWarning
        {
            get => GetValue(c => c.ShowPartiallyPaidOrderWarning);
            set => SetValue(c => c.ShowPartiallyPaidOrderWarning, value);
        }

        /// <summary>
        /// Item held while the partially-paid warning is shown. OnContinuePartiallyPaidOrderCommand
        /// re-adds it and both warning commands reset it to null.
        /// </summary>
        private InventoryItemViewModel _partiallyPaidInventoryItem { get; set; }

        public decimal FacilityTaxPercentage
        {
            get => GetValue(c => c.FacilityTaxPercentage);
            set => SetValue(c => c.FacilityTaxPercentage, value, c => c.ShowToggleTax);
        }

        /// <summary>
        /// Facility values filled in by SetupFacilityDefaults; NewOrder and
        /// OnSelectOrderHistoryCommand hand them to each OrderViewModel.
        /// </summary>
        private string FacilityPhoneNumber { get; set; }

        private CurrencyType CurrencyType { get; set; }

        private GatewayPaymentSource GatewayPaymentSource { get; set; }

        private ReceiptViewModel ReceiptViewModel { get; set; }

        private bool IsManager { get; set; }

        private Shift ActiveShift { get; set; }

        /// <summary>
        /// A refund needs both the order's own CanRefund and a manager login; no order yields
        /// false.
        /// </summary>
        public bool CanRefundOrder => (OrderViewModel?.CanRefund ?? false) && IsManager;

        /// <summary>
        /// The single membership item found by GetInventory. It is kept out of every item grid and
        /// handed to each new OrderViewModel.
        /// </summary>
        public InventoryItemViewModel MembershipInventoryItem { get; set; }

        #endregion
               

        #region Page events

        /// <summary>
        /// Removes the local inventory before anything else so the screen only shows what the
        /// following sync writes. SetupFacilityDefaults is async void and not awaited, so its API
        /// calls continue alongside the sync.
        /// </summary>
        public override async void PageLoaded()
        {
            base.PageLoaded();

            IsLoading = true;

            //remove local inventory first
            RemoveLocalInventory();

            //setup facility defaults
            SetupFacilityDefaults();

            //sync inventory from barracks service and save items locally
            try
            {
                // Discounts sync only after inventory succeeds; an exception in SyncInventory
                // skips SyncDiscounts and goes straight to the catch.
                await SyncInventory();
                await SyncDiscounts();
            }
            catch (Exception e)
            {
                // Failures are reported by email and through the error service, then swallowed, so
                // the page stays usable with whatever the local store holds.
                SmtpHelper.InstanceSmtp.SendException(e, "error@support.example", "Exception loading point of sales page");
                ErrorService.Instance.SendException(e, null, "Exception loading point of sales page");
            }

            // Reached on both success and failure, so the loading indicator always clears.
            IsLoading = false;
        }


        #endregion

        #region Main menu methods

        /// <summary>
        /// Clicking the already selected category toggles the filter off. Example: Drinks selected,
        /// Drinks clicked again, SelectedInventoryCategory becomes null and all items show.
        /// </summary>
        private void OnFilterCategory(InventoryCategoryViewModel category)
        {
            SelectedInventoryCategory = category == SelectedInventoryCategory ? null : category;
            OnFilterSearchInventoryItemText();
        }

        /// <summary>
        /// Recomputes the item grid from InventoryItems on every search or category change. Session
        /// categories, or the search word "sessions", switch to the reservation list instead.
        /// Otherwise the filters are category, text, both or neither.
        /// </summary>
        private void OnFilterSearchInventoryItemText()
        {
            var hasSearchText = !string.IsNullOrEmpty(SearchInventoryItemsText);
            var hasSelectedCategory = SelectedInventoryCategory != null;

            // Removes the membership item from every branch below; when no membership item exists
            // the comparison is against null and nothing is removed.
            var allInventory = InventoryItems
                .Where(x => (MembershipInventoryItem?.Id) != x.Id);

            // In the session branch FilteredInventoryItems is left untouched; the view shows
            // SessionCategories instead via ShowSessionCategory.
            if (hasSelectedCategory && SelectedInventoryCategory.Type == InventoryCategoryType.Session ||
                hasSearchText && SearchInventoryItemsText.ToLower() == "sessions")
            {
                FilterSessionReservations();
            }
            else if (hasSearchText && hasSelectedCategory)
            {
                // Both filters apply: same category and a lower-case name containing the search
                // text, sorted by name.
                FilteredInventoryItems.ClearAndAddRange(allInventory
                    .Where(x => x.InventoryCategoryId == SelectedInventoryCategory.Id &&
                                x.Name.ToLower().Contains(SearchInventoryItemsText))
                    .OrderBy(i => i.Name));
            }
            else if (hasSearchText)
            {
                FilteredInventoryItems.ClearAndAddRange(allInventory
                    .Where(x =>
                        x.Name.ToLower().Contains(SearchInventoryItemsText))
                    .OrderBy(i => i.Name));
            }
            else if (hasSelectedCategory)
            {
                FilteredInventoryItems.ClearAndAddRange(allInventory
                    .Where(x => x.InventoryCategoryId == SelectedInventoryCategory.Id)
                    .OrderBy(i => i.Name));
            }
            else
            {
                // With no filter the remaining items are shown in InventoryItems order, which
                // GetInventory already sorted by name.
                FilteredInventoryItems.ClearAndAddRange(allInventory);
            }
        }

        /// <summary>
        /// Loads unpaid reservations on a thread-pool thread and rebuilds SessionCategories through
        /// its on-UI helpers. Reservations already in the payable order are marked so they cannot
        /// be added again.
        /// </summary>
        private void FilterSessionReservations()
        {
            // Re-entry guard: a second call while a fetch is in flight returns at once.
            if (IsLoadingSessionReservations) return;

            // The async lambda runs on a pool thread, so the UI collection is changed only through
            // the ClearAndAddRangeOnUi and ClearOnUi helpers.
            ThreadPool.QueueUserWorkItem(async s =>
            {
                // The date sent is three hours before now, converted to UTC, then truncated to the
                // date. Example: local 01:30 becomes 22:30 the previous evening, and that
                // instant's UTC calendar date is requested.
                IsLoadingSessionReservations = true;

                //update sessions in main menu
                var unpaidSessions = await WebApiService
                    .GetUnpaidFacilitySessionReservations(DateTime.Now.AddHours(-3).ToUniversalTime().Date);

                // A null response clears the list, while an empty one produces no categories
                // through the Where below.
                if (unpaidSessions != null)
                {
                    // Only sessions with at least one unpaid reservation are shown. Each session
                    // category gets its auto discount and membership auto discount matched by Id
                    // from AllDiscounts, or null when no discount has that Id.
                    await SessionCategories.ClearAndAddRangeOnUi(unpaidSessions
                        .Where(x => x.UnpaidReservations.Any())
                        .Select(x => new SessionCategoryViewModel(x,
                            AllDiscounts.FirstOrDefault(y => y.Id == x.AutoDiscountId),
                            AllDiscounts.FirstOrDefault(y => y.Id == x.MembershipAutoDiscountId),
                            LicenseProvider.GetCustomer().FacilityId, AddToOrderCommand)));

                    //update order items in POS order that are session reservations
                    if (OrderViewModel != null && OrderViewModel.CanPay)
                    {
                        // Only order items carrying a reservation Id take part in the re-linking
                        // below.
                        var orderItemReservations = OrderViewModel.OrderItemViewModels
                            .Where(x => x.FacilitySessionReservationId != null).ToList();

                        if (orderItemReservations.Any())
                        {
                            // Matches each freshly built reservation item to the order item with
                            // the same reservation Id.
                            foreach (var inventoryItemReservation in SessionCategories.SelectMany(x => x.Items))
                            {
                                var orderItemReservation = orderItemReservations.FirstOrDefault(x =>
                                    x.FacilitySessionReservationId == inventoryItemReservation.FacilitySessionReservationId);
                                if (orderItemReservation == null) continue;

                                // The rebuilt item is disabled and the order item is pointed at
                                // it, so the refreshed list cannot add a reservation that is
                                // already in the cart.
                                inventoryItemReservation.CanAddToCart = false;
                                orderItemReservation.InventoryItem = inventoryItemReservation;
                            }
                        }
                    }
                }
                else
                {
                    // A failed or null fetch leaves no stale session entries on screen.
                    await SessionCategories.ClearOnUi();
                }

                IsLoadingSessionReservations = false;
            });
        }

        /// <summary>
        /// PageLoaded on the popup view model runs on both open and close, since the flag is not
        /// checked first.
        /// </summary>
        private void OnSessionManagementOpenCommand(bool isOpen)
        {
            SessionManagementPopupIsOpen = isOpen;
            SessionManagementPageViewModel.PageLoaded();
        }

        #endregion

        #region Order history methods

        /// <summary>
        /// Looks up a single order by the number typed in the search box; see the else branch of
        /// GetOrderHistory.
        /// </summary>
        private void OnFilterSearchOrderNumberText()
        {
            GetOrderHistory(false);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Copies API categories and items into the local store, then rebuilds the on-screen lists
        /// from that store. A null API result skips the save, and GetInventory then reads whatever
        /// the store holds.
        /// </summary>
        private async Task SyncInventory()
        {
            //sync inventory categories from api to local db
            var barracksInventoryCategories = await WebApiService.GetInventoryCategories();
            // Categories are stored with Id, company, name and type only.
            if (barracksInventoryCategories != null)
            {
                var inventoryCategories = barracksInventoryCategories
                    .Select(x => new InventoryCategory {Id = x.Id, CompanyId = x.CompanyId, Name = x.Name, Type = x.Type})
                    .ToList();
                PosService.SaveInventoryCategories(inventoryCategories);
            }
            //end sync inventory category

            //sync inventory items by facility
            var barracksInventoryItems = await WebApiService.GetInventoryItems();
            if (barracksInventoryItems != null)
            {
                // Items in Person-type categories never reach the local store. The rest are copied
                // with their per-facility rows, sorted by name before saving.
                var inventoryItems = barracksInventoryItems
                    .Where(x => x.InventoryItem.InventoryCategory.Type != InventoryCategoryType.Person)
                    .Select(x => new InventoryItem
                        {Id = x.InventoryItem.Id, InventoryCategoryId = x.InventoryItem.InventoryCategoryId, Name = x.InventoryItem.Name, InventoryQuantity = x.InventoryItem.InventoryQuantity, Inventoried = x.InventoryItem.Inventoried, AllowCustomPrice = x.InventoryItem.AllowCustomPrice, InventoryItemFacilities = x.InventoryItem.InventoryItemFacilities.Select(f => new InventoryItemFacility(f)).ToList()})
                    .OrderBy(i => i.Name).ToList();
                PosService.SaveInventoryItems(inventoryItems);
            }
            // end sync inventory items

            GetInventory();
        }

        /// <summary>
        /// Saves API discounts locally with their item, category and facility link lists, then
        /// reloads AllDiscounts from the store. A missing link list stays null rather than becoming
        /// empty.
        /// </summary>
        private async Task SyncDiscounts()
        {
            //discounts
            var barracksDiscounts = await WebApiService.GetDiscounts();
            if (barracksDiscounts != null)
            {
                var discounts = barracksDiscounts
                    .Select(x => new Discount
                    {
                        Id = x.Discount.Id,
                        Name = x.Discount.Name,
                        Type = x.Discount.Type,
                        Value = x.Discount.Value,
                        CompanyId = x.Discount.CompanyId,
                        OwnerId = x.Discount.OwnerId,
                        CreatedDateTime = x.Discount.CreatedDateTime,
                        DayOfWeek = x.Discount.DayOfWeek,
                        EndDateTime = x.Discount.EndDateTime,
                        IsCompanyWide = x.Discount.IsCompanyWide,
                        RequiresManager = x.Discount.RequiresManager,
                        StartDateTime = x.Discount.StartDateTime,
                        DiscountInventoryItems = x.Discount.DiscountInventoryItems?.Select(d => new DiscountInventoryItem(d)).ToList(),
                        DiscountInventoryCategories = x.Discount.DiscountInventoryCategories?.Select(d => new DiscountInventoryCategory(d)).ToList(),
                        DiscountFacilities = x.Discount.DiscountFacilities?.Select(d => new DiscountFacility(d)).ToList()
                    }).ToList();
                PosService.SaveDiscounts(discounts);
            }
            //end discounts

            GetDiscounts();
        }

        /// <summary>
        /// Called from PageLoaded so each load starts from an empty local inventory.
        /// </summary>
        private void RemoveLocalInventory()
        {
            PosService.RemoveLocalInventory();
        }

        /// <summary>
        /// Reads this facility's items and all categories from the local store and fills the
        /// category list, the item list and the filtered grid. Membership categories are dropped
        /// from the category list, and the membership item is kept apart.
        /// </summary>
        private void GetInventory()
        {
            var facilityId = LicenseProvider.GetCustomer().FacilityId;
            //get inventory items for this facility, made for localbarracks (only this computer)
            var inventoryItems = PosService.GetInventoryItems(facilityId);
            // The null-conditional guards only the filtering call, so a null result from the store
            // still reaches the Select below.
            var inventoryCategories = PosService
                .GetInventoryCategories()
                ?.Where(x => x.Type != InventoryCategoryType.Membership);

            // Session categories sort first because OrderByDescending on a bool places true before
            // false; the rest follow alphabetically.
            InventoryCategories.ClearAndAddRange(inventoryCategories
                .Select(x => new InventoryCategoryViewModel(x, FilterCategoryCommand))
                .ToList()
                .OrderByDescending(x => x.Type == InventoryCategoryType.Session)
                .ThenBy(x => x.Name));

            InventoryItems.ClearAndAddRange(inventoryItems
                .Select(x => new InventoryItemViewModel(x, facilityId, AddToOrderCommand)).ToList());

            // Only the first membership item is kept. If none is found, MembershipInventoryItem
            // keeps whatever an earlier load set.
            var membershipInventoryItem =
                inventoryItems.FirstOrDefault(x => x.InventoryCategory.Type == InventoryCategoryType.Membership);
            if (membershipInventoryItem != null)
            {
                MembershipInventoryItem = new InventoryItemViewModel(membershipInventoryItem, facilityId, AddToOrderCommand);
                if (OrderViewModel != null) OrderViewModel.MembershipInventoryItem = MembershipInventoryItem;
            }
            // Guid.Empty stands in for "no membership item" so the Where below keeps every item.
            var membershipInventoryItemId = MembershipInventoryItem?.Id ?? Guid.Empty;
            FilteredInventoryItems.ClearAndAddRange(InventoryItems
                .Where(x => x.Id != membershipInventoryItemId)
                .OrderBy(i => i.Name));
        }

        /// <summary>
        /// Reloads AllDiscounts for this facility from the local store. Both item-level and
        /// cart-level discount lookups filter this list.
        /// </summary>
        private void GetDiscounts()
        {
            IsLoadingDiscounts = true;

            var facilityId = LicenseProvider.GetCustomer().FacilityId;
            // HasDiscounts set here is later overwritten by GetAvailableCartDiscounts whenever the
            // cart discount menu opens.
            AllDiscounts = PosService.GetDiscounts(facilityId).ToList();
            HasDiscounts = AllDiscounts.Count > 0;

            IsLoadingDiscounts = false;
        }

        /// <summary>
        /// Re-applies the manager rules to the current order. Each item discount's access flag is
        /// refreshed, and a non-manager order holding a manager-only selected discount is replaced
        /// by an empty order.
        /// </summary>
        private void VerifyOrderPermissions()
        {
            foreach (var discount in OrderViewModel.OrderItemViewModels
                .SelectMany(x => x.DiscountViewModels))
            {
                // Managers may use every discount; others only those that do not require a
                // manager.
                discount.UserHasAccessToDiscount = IsManager || !discount.RequiresManager;
            }

            if (!IsManager)
            {
                if (OrderViewModel == null) return;
                //cannot access discounts that do not meet requirements, do a new order
                foreach (var cartItem in OrderViewModel.OrderItemViewModels)
                {
                    if (cartItem.SelectedDiscountViewModel?.RequiresManager ?? false)
                    {
                        // The whole order is discarded, not just the offending item.
                        OrderViewModel = NewOrder();
                    }
                }
            }
        }

        /// <summary>
        /// The order receives SetInactivityTimer as a callback so it can start or stop the logout
        /// timer. Tax and phone are copied at creation, so later changes to the page values do not
        /// reach an existing order.
        /// </summary>
        private OrderViewModel NewOrder()
        {
            return new OrderViewModel(LicenseProvider, ReceiptViewModel, ActiveShift, _loggedInUser, SetInactivityTimer, MembershipInventoryItem)
            {
                FacilityTaxPercentage = FacilityTaxPercentage,
                FacilityPhoneNumber = FacilityPhoneNumber
            };
        }

        /// <summary>
        /// Loads the active shift and facility details from the API, falling back to the licensed
        /// customer's data when no facility comes back. It then fills the receipt header and
        /// ensures an order exists with current permissions.
        /// </summary>
        private async void SetupFacilityDefaults()
        {
            ReceiptViewModel = new ReceiptViewModel();

            var computerSettings = LicenseProvider.GetComputerSettings();
            // The active shift is looked up by the local computer settings Id and pushed into an
            // existing order right away.
            ActiveShift = await WebApiService.GetActiveShift(computerSettings.Id);

            OrderViewModel?.UpdateActiveShift(ActiveShift);

            var facility = await WebApiService.GetFacility();

            var customer = LicenseProvider.GetCustomer();

            // Tax, phone, gateway source and currency come from the facility; only tax and phone
            // fall back to the customer, while gateway defaults to Windows and currency to Usd.
            FacilityTaxPercentage = facility?.Tax ?? customer.Tax;

            FacilityPhoneNumber = facility?.Phone ?? customer.PhoneNumber;

            GatewayPaymentSource = facility?.GatewayPaymentSource ?? GatewayPaymentSource.Windows;

            CurrencyType = facility?.CurrencyType ?? CurrencyType.Usd;

            ReceiptViewModel.CompanyName = facility?.Company.Name ?? customer.Name;

            ReceiptViewModel.AddressLine1 = facility?.AddressLine1 ?? customer.AddressLine1;

            // Produces "City, State Zip"; for example City "Springfield", State "IL", Zip "62701"
            // gives "Springfield, IL 62701".
            ReceiptViewModel.CityStateZip = (facility?.City ?? customer.City) + ", " +
                                            (facility?.State ?? customer.State) +
                                            " " + (facility?.ZipCode ?? customer.ZipCode);

            ReceiptViewModel.RefundPolicy = DisplayResources.NoRefunds;

            ReceiptViewModel.ExchangePolicy = DisplayResources.NoExchanges;

            // An order created before this point keeps the tax and phone it was built with; only a
            // missing order is created fresh here.
            OrderViewModel = OrderViewModel ?? NewOrder();
            VerifyOrderPermissions();
        }

        #endregion

        #region Order Methods

        /// <summary>
        /// Delegates to the order; no confirmation or permission check happens here.
        /// </summary>
        private void OnClearOrder()
        {
            OrderViewModel.ClearOrder();
        }

        /// <summary>
        /// Adds an item plus its applicable discounts to the order. Items with partially paid
        /// transactions must be the only thing in the order: a full cart first raises the warning,
        /// and continuing clears the cart.
        /// </summary>
        private void OnAddToOrder(InventoryItemViewModel item)
        {
            //check for partially paid order transactions
            if (item.PartiallyPaidOrderTransactions.Any()) //this item has an order transaction with partial order still unpaid
            {
                // The warning is skipped when this is the held item coming back from Continue. On
                // that second pass the Ids match and the code falls through to clear the cart.
                if (_partiallyPaidInventoryItem?.Id != item.Id &&
                    OrderViewModel.OrderItemViewModels.Any()) //there are other items in order currently
                {
                    ShowPartiallyPaidOrderWarning = true;
                    _partiallyPaidInventoryItem = item; //hold as ref item, for when user clicks continue on order balance warning
                    return;
                }

                // With an empty cart no warning is needed and the item is added directly.
                if (OrderViewModel.OrderItemViewModels.Any())
                {
                    //remove other items in the order
                    OrderViewModel.RemoveAllInventoryItems();
                }
            }

            //get discounts that apply to this inventory item
            var itemDiscounts = GetAvailableInventoryItemDiscounts(item);

            // Discounts are computed per click, so they reflect today's day-of-week flag and the
            // current manager state.
            OrderViewModel.AddNewOrderItem(item, itemDiscounts);
            // A reservation can be added only once; its button is disabled after adding.
            if(item.IsReservation) item.CanAddToCart = false;
        }

        /// <summary>
        /// Closes the payment panel unless a split payment already has a processed payment, in
        /// which case the panel stays open.
        /// </summary>
        private void ClosePayment()
        {
            if (OrderViewModel == null) return;

            if (OrderViewModel.IsSplitPayment && OrderViewModel.AppliedPayments.Any(x => x.HasProcessed)) return;

            OrderViewModel.IsPaymentOpen = false;
        }

        /// <summary>
        /// Clears the warning, re-runs OnAddToOrder with the held item and only then drops the
        /// reference. The held Id must still be set during that call so the warning is bypassed.
        /// </summary>
        private void OnContinuePartiallyPaidOrderCommand()
        {
            //do command to add order, will contain logic to handle partially paid orders
            ShowPartiallyPaidOrderWarning = false;
            OnAddToOrder(_partiallyPaidInventoryItem);
            _partiallyPaidInventoryItem = null;
        }

        /// <summary>
        /// Dropping the held item means the next click on it shows the warning again.
        /// </summary>
        private void OnCancelPartiallyPaidOrderCommand()
        {
            ShowPartiallyPaidOrderWarning = false;
            _partiallyPaidInventoryItem = null;
        }

        /// <summary>
        /// Opens a past order using the history-specific OrderViewModel constructor and closes the
        /// panel. Setting IsOrderHistoryOpen to false does not refetch.
        /// </summary>
        private void OnSelectOrderHistoryCommand(OrderHistoryViewModel model)
        {
            OrderViewModel = new OrderViewModel(LicenseProvider, model, ReceiptViewModel, ActiveShift, FacilityTaxPercentage, _loggedInUser, SetInactivityTimer)
            {
                FacilityPhoneNumber = FacilityPhoneNumber
            };
            IsOrderHistoryOpen = false;
        }

        /// <summary>
        /// Also closes the discount menu, since the tax toggle is offered there.
        /// </summary>
        private void ToggleTaxExempt()
        {
            OrderViewModel.ToggleTaxExempt();
            IsMainDiscountsMenuOpen = false;
        }

        /// <summary>
        /// Applies the chosen cart discount to eligible items, then closes the menu.
        /// </summary>
        private void OnSelectMainMenuDiscountCommand(DiscountViewModel model)
        {
            ApplyDiscountToCart(model.Id);
            IsMainDiscountsMenuOpen = false;
        }

        /// <summary>
        /// The discount view model handles its own authorization when chosen on a single order
        /// item.
        /// </summary>
        private void OnSelectOrderItemDiscountCommand(DiscountViewModel model)
        {
            model.AuthorizeSelectedDiscount();
        }

        /// <summary>
        /// Applies a cart discount item by item, using each item's own matching discount entry.
        /// Example: three items, one already discounted and one without this discount in its list,
        /// and only the third is changed.
        /// </summary>
        private void ApplyDiscountToCart(Guid discountId)
        {
            foreach (var item in OrderViewModel.OrderItemViewModels)
            {
                // An existing item discount is never overwritten by a cart-wide one.
                if (item.HasDiscount) continue;

                var discount = item.DiscountViewModels.FirstOrDefault(x => x.Id == discountId);

                if (discount != null) item.ApplyDiscount(discount);
            }
        }

        /// <summary>
        /// Fills OrderHistory either with all orders for SelectedOrderHistoryDate or with the
        /// single order matching the numeric search text. Non-numeric or empty text leaves the list
        /// empty.
        /// </summary>
        private async void GetOrderHistory(bool byDate)
        {
            IsLoadingOrders = true;
            OrderHistory.Clear();
            // The list is cleared before the await, so the panel is empty while the request runs.
            if (byDate)
            {
                var orderHistory = await WebApiService.GetOrders(SelectedOrderHistoryDate);
                if (orderHistory != null && orderHistory.Any())
                    OrderHistory.AddRange(orderHistory.Select(x => new OrderHistoryViewModel(x, SelectOrderHistoryCommand))
                        .ToList());
            }
            else
            {
                // Example: "1042" parses and fetches order 1042, while "10a" fails to parse and no
                // request is made.
                if (int.TryParse(SearchOrderNumberText, out var orderNumberResult))
                {
                    var order = await WebApiService.GetOrder(orderNumberResult);
                    if (order != null)
                        OrderHistory.Add(new OrderHistoryViewModel(order, SelectOrderHistoryCommand));
                }
            }

            // HasOrders reflects the final count, including zero when nothing matched.
            HasOrders = OrderHistory.Count > 0;
            IsLoadingOrders = false;
        }
        #endregion

        #region User Pin Methods

        /// <summary>
        /// Hiding the overlay also clears the PIN and message through the ShowUserPinAdorner
        /// setter.
        /// </summary>
        private void CancelUserPinEntry()
        {
            ShowUserPinAdorner = false;
        }

        /// <summary>
        /// Posts the four-digit PIN for the logged-in user on a pool thread. On success it opens
        /// the cash drawer on the UI thread and hides the overlay; on failure the result message
        /// stays visible.
        /// </summary>
        private void OnApplyPin()
        {
            if (UserPin.Length != 4) return;

            // The request runs off the UI thread, so typing the fourth digit does not block the
            // screen.
            ThreadPool.QueueUserWorkItem(async x =>
            {
                UserPinResultMessage = string.Empty;

                var result = await WebApiService.PostUserPinRequest(UserPin, _loggedInUser.UserId);
                // The message is set before the PIN is cleared, so the user sees the outcome while
                // the entry field resets.
                UserPinResultMessage = result.Message;
                UserPin = string.Empty;

                if (!result.Successful) return;

                // Printer calls are marshalled to the UI thread and awaited before the overlay
                // closes.
                await UiThread.Invoke(OpenCashDrawer);

                // Closing the overlay also wipes the success message through the setter.
                ShowUserPinAdorner = false;
            });
        }

        /// <summary>
        /// Opens the drawer only when the helper reports a printer name, then replaces
        /// PrinterErrors with that printer's current errors.
        /// </summary>
        private void OpenCashDrawer()
        {
            var printerName = ReceiptPrinterHelper.GetStarPrinterName();
            if (printerName != null)
            {
                ReceiptPrinterHelper.OpenCashDrawer(null);
                PrinterErrors.ClearAndAddRangeOnUi(ReceiptPrinterHelper.GetPrinterErrors(printerName));
            }
        }

        private void ClosePrinterErrors()
        {
            PrinterErrors.ClearOnUi();
        }

        /// <summary>
        /// Clicking the selected item again deselects it; clicking another item moves the
        /// selection.
        /// </summary>
        private void SelectOrderItem(OrderItemViewModel orderItem)
        {
            OrderViewModel.SelectedOrderItem = OrderViewModel.SelectedOrderItem == orderItem ? null : orderItem;
        }

        /// <summary>
        /// Needs a payable order. A null parameter is allowed; any other item must belong to the
        /// current order.
        /// </summary>
        private bool CanSelectOrderItem(OrderItemViewModel orderItem)
        {
            return OrderViewModel != null && OrderViewModel.CanPay &&
                   (orderItem == null || OrderViewModel.OrderItemViewModels.Contains(orderItem));
        }
        #endregion

        #region Common Methods for Main Menu, Order History, Order Item

        /// <summary>
        /// Builds the discounts for one item from AllDiscounts. A discount qualifies if it is
        /// company-wide or linked to this facility, linked to the item's category or the item
        /// itself, and flagged for today. Manager-only discounts are kept but marked inaccessible
        /// for non-managers.
        /// </summary>
        private List<DiscountViewModel> GetAvailableInventoryItemDiscounts(InventoryItemViewModel item)
        {
            var facilityId = LicenseProvider.GetCustomer().FacilityId;
            var dayOfWeek = GetDayOfWeek();
            var discounts = new List<DiscountViewModel>();

            // HasFlag checks that the discount's day mask includes today's single flag; a
            // Monday-to-Friday discount is excluded on Saturday.
            discounts.AddRange(AllDiscounts.Where(x =>
                (x.IsCompanyWide || x.DiscountFacilities.Any(f => f.FacilityId == facilityId)) &&
                //filter by inventory category
                (x.DiscountInventoryCategories.Any(c => c.InventoryCategoryId == item.InventoryCategoryId) ||
                 //filter by inventory item
                 x.DiscountInventoryItems.Any(i => i.InventoryItemId == item.Id)) &&
                x.DayOfWeek.HasFlag(dayOfWeek)).Select(x => 
                new DiscountViewModel(x, SelectOrderItemDiscountCommand){UserHasAccessToDiscount = !x.RequiresManager || IsManager}));

            return discounts;
        }

        /// <summary>
        /// Builds the cart-wide discount menu. Unlike item discounts, manager-only entries are left
        /// out entirely for non-managers, and a discount qualifies if any cart item matches its
        /// category or item links.
        /// </summary>
        private List<DiscountViewModel> GetAvailableCartDiscounts()
        {
            var discounts = new List<DiscountViewModel>();

            // With no order or an empty cart the menu is empty and HasDiscounts is forced to
            // false.
            if (OrderViewModel == null || !OrderViewModel.OrderItemViewModels.Any())
            {
                HasDiscounts = false;
                return discounts;
            }

            var facilityId = LicenseProvider.GetCustomer().FacilityId;
            var dayOfWeek = GetDayOfWeek();
            var cartOrderItems = OrderViewModel.OrderItemViewModels; 

            // Filters on permission, facility, a category or item match against any cart item, and
            // today's flag, then sorts by name.
            discounts.AddRange(AllDiscounts.Where(x =>
                    (IsManager || !x.RequiresManager) &&
                    (x.IsCompanyWide || x.DiscountFacilities.Any(f => f.FacilityId == facilityId)) &&
                    (x.DiscountInventoryCategories.Any(c => cartOrderItems.Any(cartItem => 
                        cartItem.InventoryCategoryId == c.InventoryCategoryId)) ||
                     x.DiscountInventoryItems.Any(i => cartOrderItems.Any(cartItem => 
                        cartItem.InventoryItemId == i.InventoryItemId))) &&
                    x.DayOfWeek.HasFlag(dayOfWeek))
                .Select(x => new DiscountViewModel(x, SelectMainMenuDiscountCommand)).ToList().OrderBy(x=>x.Name));

            // The flag tracks the menu contents, so it can turn false even though AllDiscounts is
            // not empty.
            HasDiscounts = discounts.Count > 0;

            return discounts;
        }

        #endregion

        #region Bank related

        /// <summary>
        /// Navigation is requested through the event hub; the same event stops this page's
        /// inactivity timer in OnPageNavigation.
        /// </summary>
        private void OnShowBank()
        {
            EventHub.Publish(new PageNavigationEventArgs(this, IcePageType.Bank, PageNavigationFunction.Switch));
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Maps the system DayOfWeek onto the DayOfWeekFlag bit used in the discounts' day masks.
        /// </summary>
        private DayOfWeekFlag GetDayOfWeek()
        {
            switch (DateTime.Now.Date.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return DayOfWeekFlag.Sunday;
                case DayOfWeek.Monday:
                    return DayOfWeekFlag.Monday;
                case DayOfWeek.Tuesday:
                    return DayOfWeekFlag.Tuesday;
                case DayOfWeek.Wednesday:
                    return DayOfWeekFlag.Wednesday;
                case DayOfWeek.Thursday:
                    return DayOfWeekFlag.Thursday;
                case DayOfWeek.Friday:
                    return DayOfWeekFlag.Friday;
                case DayOfWeek.Saturday:
                    return DayOfWeekFlag.Saturday;
                default:
                    return DayOfWeekFlag.None;
            }
        }
        #endregion

        #region Login Methods

        /// <summary>
        /// Publishing a login event with no user resets IsManager and the current user through
        /// OnLogin before switching to the login page.
        /// </summary>
        private void LogOut()
        {
            EventHub.Publish(new PointOfSalesLoginEventArgs(null));
            EventHub.Publish(new PageNavigationEventArgs(this, IcePageType.Login, PageNavigationFunction.Switch));
        }

        /// <summary>
        /// Current employee from the last login event; null after LogOut. It is passed into every
        /// OrderViewModel and used for PIN requests.
        /// </summary>
        private PointOfSalesEmployeeViewModel _loggedInUser;

        /// <summary>
        /// A null user means not a manager. The existing order is told about the user change, but
        /// discount access flags are only refreshed by VerifyOrderPermissions.
        /// </summary>
        private void OnLogin(PointOfSalesLoginEventArgs eventArgs)
        {
            IsManager = eventArgs.User?.IsManager ?? false;
            _loggedInUser = eventArgs.User;
            OrderViewModel?.UpdateActiveUser(_loggedInUser);
        }

        #endregion

        #region Create receipts folder
        /// <summary>
        /// Ensures a Data\Receipts folder exists beside the parent of the directory FileInfo
        /// reports for the application base path. The trailing separator makes the FileInfo's
        /// Directory the Receipts folder itself.
        /// </summary>
        private void CreateReceiptsFolder()
        {
            //create receipts folder single time
            var startupPath = AppDomain.CurrentDomain.BaseDirectory;
            var fileinfo = new FileInfo(startupPath);
            // Parent is null when there is no parent folder, and the null-conditional lets that
            // null through.
            var directory = fileinfo.Directory?.Parent;
            var receiptsPath = directory.FullName + "\\Data\\Receipts\\";
            var receiptsDir = new FileInfo(receiptsPath);
            // Create is called only when the folder is missing, so repeated page constructions do
            // nothing further.
            if (receiptsDir.Directory != null && !receiptsDir.Directory.Exists)
                receiptsDir.Directory.Create();
        }
        #endregion

        #region Inactivity timeout methods

        /// <summary>
        /// The timer runs only while this page is the navigation target; navigating anywhere else
        /// stops it.
        /// </summary>
        private void OnPageNavigation(PageNavigationEventArgs args)
        {
            SetInactivityTimer(args.IcePageType == PageType);
        }

        /// <summary>
        /// Stop followed by Start restarts the full 30-second countdown, so each user action
        /// postpones the logout.
        /// </summary>
        private void ResetInactivity()
        {
            _inactivityTimer.Stop();
            _inactivityTimer.Start();
        }

        /// <summary>
        /// Set or remove the inactivity timer
        /// (we only want it to run on this page)
        /// </summary>
        /// <param name="started"></param>
        private void SetInactivityTimer(bool started)
        {
            // Start on a running timer and Stop on a stopped one leave its state unchanged, so
            // orders may call this repeatedly.
            if (started)
                _inactivityTimer.Start();
            else
                _inactivityTimer.Stop();
        }

        #endregion
    }
}
