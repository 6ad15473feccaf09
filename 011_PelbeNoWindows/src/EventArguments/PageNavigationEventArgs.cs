using System;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;

namespace PelbeNo.Windows.EventArguments
{
    /// <summary>
    /// Built either from a page view model or from a page type; only the matching property is
    /// filled, so handlers must check which one was used.
    /// </summary>
    public class PageNavigationEventArgs : EventArgs
    {
        /// <summary>
        /// Without a function the page is added and shown.
        /// </summary>
        public PageNavigationEventArgs(object sender, IPageViewModel page, PageNavigationFunction navigationFunction = PageNavigationFunction.AddAndSelect)
        {
            Sender = sender;
            Page = page;
            Function = navigationFunction;

            // Is IcePageType.NotApplicable because we should be passing in an
            // entire page reference not simply the information needed to lookup
            // a pae type
            IcePageType = IcePageType.NotApplicable;
        }

        /// <summary>
        /// Page stays null with this constructor, so handlers must look the page up from
        /// IcePageType. Without a function the request is NotApplicable: just go to that page.
        /// </summary>
        public PageNavigationEventArgs(object sender, IcePageType pageType, PageNavigationFunction navigationFunction = PageNavigationFunction.NotApplicable)
        {
            Sender = sender;
            IcePageType = pageType;
            Function = navigationFunction;
        }

        public object Sender { get; private set; }

        public IPageViewModel Page { get; private set; }

        public PageNavigationFunction Function { get; private set; }

        public IcePageType IcePageType { get; private set; }
    }
}
