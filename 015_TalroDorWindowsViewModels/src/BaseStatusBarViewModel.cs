/*
 * Abstract view model holding an IEventHub, taken from Container when the parameterless
 * constructor is used, and a bindable DisplayStandardIcon flag that starts true.
 */
using TalroDor.Windows.ViewModels.Interfaces;
using System.Linq.Expressions;
using PelbeNo.Common;

namespace TalroDor.Windows.ViewModels
{
    public abstract class BaseStatusBarViewModel : PelbeNo.Windows.ViewModels.BaseViewModel<BaseStatusBarViewModel>
    {

        protected readonly IEventHub EventHub;

        protected BaseStatusBarViewModel()
            : this(Container.GetObject<IEventHub>())
        { }

        protected BaseStatusBarViewModel(IEventHub eventHub)
        {
            DisplayStandardIcon = true;
            EventHub = eventHub;
        }

        /// <summary>
        /// Stored through the base class's GetValue/SetValue, keyed by the property expression
        /// rather than a backing field.
        /// </summary>
        public bool DisplayStandardIcon { get { return GetValue(c => c.DisplayStandardIcon); } set { SetValue(c => c.DisplayStandardIcon, value); } }
    }
}
