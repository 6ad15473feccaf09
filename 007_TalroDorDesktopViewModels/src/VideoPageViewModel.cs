/*
 * A video page view model that passes an empty string and Video_Page to its base and adds nothing.
 */
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class VideoPageViewModel : IcePageViewModel<VideoPageViewModel>
    {
        public VideoPageViewModel()
            : base(string.Empty, IcePageType.Video_Page)
        {
        }
    }
}
