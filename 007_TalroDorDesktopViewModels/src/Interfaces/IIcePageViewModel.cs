/*
 * Disposable page view model that names its header view type, footer view type and page type,
 * holds a settable main-menu command, says whether to dispose on unload, and can send a data
 * request.
 */
using System;
using System.Windows.Input;
using TalroDor.Common.Enums;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IIcePageViewModel : IPageViewModel, IDisposable
    {
        ViewType HeaderViewType { get; }
        ViewType FooterViewType { get; }

        ICommand ChangePageToMainMenuCommand { get; set; }

        bool DisposeOnUnload { get; }

        IcePageType PageType { get; }

        void SendDataRequest();
    }
}
