/*
 * Disposable sub page view model with a display name and icon, a sub-page change command and a
 * settable sort order.
 */
using System;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IIceSubPageViewModel : IPageViewModel, IDisposable
    {
        string DisplayName { get; }

        MenuDisplayIcon DisplayIcon { get; }

        ICommand ChangeSubPageCommand { get; }

        int Order { get; set; }
    }
}
