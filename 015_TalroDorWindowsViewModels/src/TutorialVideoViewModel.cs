/*
 * Describes one tutorial video: its caption, its address, and two commands supplied by the owning
 * page. One command shows the video inside the app and the other hands its address to an external
 * process. The class runs no logic of its own; it only stores these four values.
 */
using System.Windows.Input;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class TutorialVideoViewModel : BaseViewModel<TutorialVideoViewModel>
    {
        /// <summary>
        /// The commands are passed in rather than built here. TutorialsPageViewModel gives every
        /// video the same two instances, and they act on whichever video is passed as the command
        /// parameter.
        /// </summary>
        public TutorialVideoViewModel(string description, string url, ICommand openInternalCommand, ICommand openExternalCommand)
        {
            Description = description;
            Url = url;
            OpenInternalCommand = openInternalCommand;
            OpenExternalCommand = openExternalCommand;
        }

        public string Description
        {
            get { return GetValue(c => c.Description); }
            set { SetValue(c => c.Description, value); }
        }

        public string Url
        {
            get { return GetValue(c => c.Url); }
            set { SetValue(c => c.Url, value); }
        }

        public ICommand OpenInternalCommand
        {
            get { return GetValue(c => c.OpenInternalCommand); }
            set { SetValue(c => c.OpenInternalCommand, value); }
        }

        public ICommand OpenExternalCommand
        {
            get { return GetValue(c => c.OpenExternalCommand); }
            set { SetValue(c => c.OpenExternalCommand, value); }
        }
    }
}
