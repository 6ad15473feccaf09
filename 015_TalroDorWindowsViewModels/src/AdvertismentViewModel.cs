/*
 * Wraps an Advertisement for display: the constructor copies its image and action URIs into
 * properties kept through the base class's GetValue/SetValue store, while IsSelected is not set
 * here and is left for callers to change.
 */
using System;
using TalroDor.Common.Services;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class AdvertismentViewModel : BaseViewModel<AdvertismentViewModel>
    {
        public AdvertismentViewModel(Advertisement advertisement)
        {
            ImageUri = advertisement.ImageUri;
            ActionUri = advertisement.ActionUri;
        }

        public Uri ImageUri
        {
            get { return GetValue(c => ImageUri); }
            set { SetValue(c => ImageUri, value); }
        }

        public Uri ActionUri
        {
            get { return GetValue(c => ActionUri); }
            set { SetValue(c => ActionUri, value); }
        }

        public bool IsSelected
        {
            get { return GetValue(c => IsSelected); }
            set { SetValue(c => IsSelected, value); }
        }
    }
}
