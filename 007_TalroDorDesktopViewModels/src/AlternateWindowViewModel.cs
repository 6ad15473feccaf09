/*
 * Hosts a page in a secondary application window and keeps the play page's zoom in step with that
 * window's size. The constructor subscribes to the window's SizeChanged, and each resize is stored
 * in ApplicationWindowSize. That setter forwards the new size to the loaded match's standard page
 * when the main application is showing a PlayPageViewModel. ClosedCommand drops this instance from
 * AlternateWindowHelper and then calls SendDataRequest. Close detaches the resize handler and then
 * closes the window.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Services;

namespace TalroDor.Desktop.ViewModels
{
    public class AlternateWindowViewModel : IcePageViewModel<AlternateWindowViewModel>
    {
        private readonly IApplicationWindow _applicationWindow;

        public AlternateWindowViewModel(IceApplicationViewModel iceApplicationViewModel,
                                        IApplicationWindow applicationWindow)
            : base("AlternateWindowViewModel", IcePageType.Standard)
        {
            IceApplicationViewModel = iceApplicationViewModel;
            _applicationWindow = applicationWindow;
            _applicationWindow.Window.SizeChanged += WindowOnSizeChanged;

            ClosedCommand = new RelayCommand(CloseAlternateWindowViewModel);
        }

        private void CloseAlternateWindowViewModel(object obj)
        {
            AlternateWindowHelper.Remove(this);
            SendDataRequest();
        }

        public IIcePageViewModel ContentDataContext
        {
            get => GetValue<IIcePageViewModel>(c => c.ContentDataContext);
            set => SetValue<IIcePageViewModel>(c => c.ContentDataContext, value);
        }

        public string AlternateViewTitle => $"{DisplayResources.View} {AlternateViewNumber}";

        public int AlternateViewNumber
        {
            get => GetValue<int>(c => c.AlternateViewNumber);
            // Also raises change notifications for AlternateViewTitle and IsPrimaryAlternateView,
            // which are computed from this number. For 2, the title becomes the View resource text
            // followed by " 2" and IsPrimaryAlternateView turns false.
            set => SetValue<int>(c => c.AlternateViewNumber, value, c => c.AlternateViewTitle, c => c.IsPrimaryAlternateView);
        }

        public bool IsPrimaryAlternateView => AlternateViewNumber == 1;

        public ICommand ClosedCommand
        {
            get => GetValue<ICommand>(c => ClosedCommand);
            set => SetValue<ICommand>(c => c.ClosedCommand, value);
        }

        public IceApplicationViewModel IceApplicationViewModel
        {
            get => GetValue<IceApplicationViewModel>(c => IceApplicationViewModel);
            set => SetValue<IceApplicationViewModel>(c => c.IceApplicationViewModel, value);
        }

        public Size ApplicationWindowSize
        {
            get => GetValue<Size>(c => c.ApplicationWindowSize);
            set
            {
                SetValue<Size>(c => c.ApplicationWindowSize, value);
                // Runs after every assignment, even one equal to the current size, since no
                // comparison comes before it.
                AdjustAlternateWindowZoom();
            }
        }

        public virtual void Close()
        {
            // Detaches the handler added in the constructor. When Window is null there is nothing
            // to detach, and the window is still closed.
            if (_applicationWindow.Window != null)
                _applicationWindow.Window.SizeChanged -= WindowOnSizeChanged;

            _applicationWindow.Close();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _applicationWindow.Close();
        }

        private void WindowOnSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            ApplicationWindowSize = sizeChangedEventArgs.NewSize;
        }

        private void AdjustAlternateWindowZoom()
        {
            // Any other current page, or a null LoadedMatch or MatchStandardPageViewModel, leaves
            // the zoom unchanged.
            if (!(IceApplicationViewModel.CurrentPageViewModel is PlayPageViewModel playPageViewModel))
                return;
            playPageViewModel.LoadedMatch?.MatchStandardPageViewModel?.AdjustZoomFromAlternateWindow(ApplicationWindowSize);
        }
    }
}
