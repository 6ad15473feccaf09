/*
 * Wraps an Advertisement for binding. The constructor copies its image and action URIs into
 * change-notifying properties, so later edits to the Advertisement are not seen here. IsSelected
 * has no source field and is set only by callers.
 */
using System;
using TalroDor.Common.Services;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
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
            get => GetValue<Uri>(c => c.ImageUri);
            set => SetValue<Uri>(c => c.ImageUri, value);
        }

        public Uri ActionUri
        {
            get => GetValue<Uri>(c => c.ActionUri);
            set => SetValue<Uri>(c => c.ActionUri, value);
        }

        public bool IsSelected
        {
            get => GetValue<bool>(c => c.IsSelected);
            set => SetValue<bool>(c => c.IsSelected, value);
        }
    }
}
