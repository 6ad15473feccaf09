/*
 * Members a page view model exposes to its view: play, stop, view change and zoom commands, plus
 * flags for zoom, vertical toggle, visibility and printing.
 */
using System.ComponentModel;
using System.Windows.Input;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels {
    /// <summary>
    /// INotifyPropertyChanged lets bound views follow changes to settable members such as
    /// ZoomLevel.
    /// </summary>
    public interface TalroDorPageViewModel : IPageViewModel, INotifyPropertyChanged {
        BaseStatusBarViewModel StatusBarViewModel { get; }
        ICommand PlayCommand { get; }
        ICommand StopCommand { get; }
        ICommand ChangeViewCommand { get; }
        ICommand AlterZoomCommand { get; }
        double ZoomLevel { get; set; }
        bool ZoomEnabled { get; }
        bool VerticalToggle { get; set; }
        bool DisplayVerticalToggle { get; }
        string FeatureComponentId { get; }
        bool IsVisible { get; }
        bool CanPrint { get; }
    }
}
