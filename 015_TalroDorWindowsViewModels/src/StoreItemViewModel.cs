using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Services;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
namespace TalroDor.Windows.ViewModels
{
    /// <summary>Defines the store item view mode.</summary>
    public class StoreItemViewModel : BaseViewModel<StoreItemViewModel>
    {
        /// <summary>Initializes a new instance of the <see cref="StoreItemViewModel" /> class.</summary>
        /// <param name="name">The name.</param>
        /// <param name="shortDescription">The short description.</param>
        /// <param name="longDescription">The long description.</param>
        /// <param name="price">The price of the item.</param>
        /// <param name="purchasePeriod">The purchase period.</param>
        /// <param name="availability">The availability.</param>
        /// <param name="purchaseLink">The purchase link.</param>
        public StoreItemViewModel(string name, string shortDescription, string longDescription, double price,
                                  string purchasePeriod, string availability, string purchaseLink)
            : this(name, shortDescription, longDescription, price, purchasePeriod, availability, purchaseLink,
                   Container.GetObject<IProcessService>())
        {
        }

        /// <summary>Initializes a new instance of the <see cref="StoreItemViewModel" /> class.</summary>
        /// <param name="name">The name.</param>
        /// <param name="shortDescription">The short description.</param>
        /// <param name="longDescription">The long description.</param>
        /// <param name="price">The price of the item.</param>
        /// <param name="purchasePeriod">The purchase period.</param>
        /// <param name="availability">The availability.</param>
        /// <param name="purchaseLink">The purchase link.</param>
        /// <param name="processService">The process service.</param>
        public StoreItemViewModel(string name, string shortDescription, string longDescription, double price,
                                  string purchasePeriod, string availability, string purchaseLink, IProcessService processService)
        {
            Name = name;
            ShortDescription = shortDescription;
            LongDescription = longDescription;
            Price = price;
            PurchasePeriod = purchasePeriod;
            Availability = availability;
            PurchaseLink = purchaseLink;
            ProcessService = processService;
            // Quantity starts at one for each new item.
            Quantity = 1;
            // The command ignores its parameter and always buys this item.
            PurchaseCommand = new RelayCommand(p => Purchase());
        }

        /// <summary>Gets or sets the process service.</summary>
        protected IProcessService ProcessService { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get { return GetValue(c => Name); } set { SetValue(c => Name, value); } }

        /// <summary>Gets or sets the short description.</summary>
        public string ShortDescription { get { return GetValue(c => ShortDescription); } set { SetValue(c => ShortDescription, value); } }

        /// <summary>Gets or sets the long description.</summary>
        public string LongDescription { get { return GetValue(c => LongDescription); } set { SetValue(c => LongDescription, value); } }

        /// <summary>Gets or sets the price of the item.</summary>
        public double Price { get { return GetValue(c => Price); } set { SetValue(c => Price, value); } }

        /// <summary>Gets or sets the quantity.</summary>
        public int Quantity { get { return GetValue(c => Quantity); } set { SetValue(c => Quantity, value); } }

        /// <summary>Gets or sets the purchase period.</summary>
        public string PurchasePeriod { get { return GetValue(c => PurchasePeriod); } set { SetValue(c => PurchasePeriod, value); } }

        /// <summary>Gets or sets the availability.</summary>
        public string Availability { get { return GetValue(c => Availability); } set { SetValue(c => Availability, value); } }

        /// <summary>Gets or sets the purchase link.</summary>
        public string PurchaseLink { get { return GetValue(c => PurchaseLink); } set { SetValue(c => PurchaseLink, value); } }

        /// <summary>Gets or sets the purchase command.</summary>
        public ICommand PurchaseCommand { get { return GetValue(c => PurchaseCommand); } set { SetValue(c => PurchaseCommand, value); } }

        /// <summary>Purchases this item.</summary>
        private void Purchase()
        {
            // Opens the purchase link through the process service; the quantity is not passed on.
            ProcessService.StartProcess(PurchaseLink);
        }
    }
}
