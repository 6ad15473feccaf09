/*
 * Builds the tutorials page with a fixed, in-code list of categories and videos. Every video
 * shares the same two relay commands. The internal command sets CurrentVideo to show the clicked
 * video inside the page. The external command passes the video's Url to the process service. Every
 * stored address is first extended by GetYouTubeUrl with autoplay and quality query parameters.
 */
using System.Collections.ObjectModel;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Services;
using PelbeNo.Windows.Commands;

namespace TalroDor.Windows.ViewModels
{
    public class TutorialsPageViewModel : CombatPageViewModel<TutorialsPageViewModel>
    {
        #region Fields

        /// <summary>
        /// The external command uses this service to open a video address outside the app.
        /// </summary>
        private readonly IProcessService _processService;

        #endregion

        #region Constructors

        /// <summary>
        /// The parameterless constructor resolves the process service from Container; the second
        /// constructor accepts any IProcessService instance directly.
        /// </summary>
        public TutorialsPageViewModel()
            : this(Container.GetObject<IProcessService>())
        {
        }

        public TutorialsPageViewModel(IProcessService processService)
            : base(DisplayResources.Tutorials, DisplayResources.Help, "BasicFeature")
        {
            _processService = processService;

            // Each command casts its parameter to TutorialVideoViewModel. A parameter of any other
            // type reaches the handler as null, and the internal handler then sets CurrentVideo to
            // null.
            var openInternalCommand = new RelayCommand(p => OpenInternalCommand(p as TutorialVideoViewModel));
            var openExternalCommand = new RelayCommand(p => OpenExternalCommand(p as TutorialVideoViewModel));

            // Categories is filled in display order: the getting-started group first, then the
            // numbered tutorials group.
            Categories = new ObservableCollection<TutorialCategoryViewModel>();

            var gettingStartedCategory = new TutorialCategoryViewModel(DisplayResources.GettingStarted);
            // The address is wrapped by GetYouTubeUrl before it is stored, so Url already carries
            // the query parameters.
            gettingStartedCategory.Videos.Add(new TutorialVideoViewModel(DisplayResources.Overview, GetYouTubeUrl("http://www.youtube.com/embed/gW5H-8iUXXw"), openInternalCommand, openExternalCommand));
            Categories.Add(gettingStartedCategory);

            var tutorialsCategory = new TutorialCategoryViewModel(DisplayResources.Tutorials);
            // The number prefixes are literal text placed before the localized name, so the order
            // 1 to 7 shows the same in every language.
            tutorialsCategory.Videos.Add(new TutorialVideoViewModel("1 - " + DisplayResources.RankedGames, GetYouTubeUrl("http://www.youtube.com/embed/Zq6FrY6uWrc"), openInternalCommand, openExternalCommand));
            tutorialsCategory.Videos.Add(new TutorialVideoViewModel("2 - " + DisplayResources.UnrankedGames, GetYouTubeUrl("http://www.youtube.com/embed/5A0xznZrHy8"), openInternalCommand, openExternalCommand));
            tutorialsCategory.Videos.Add(new TutorialVideoViewModel("3 - " + DisplayResources.TargetMatches, GetYouTubeUrl("http://www.youtube.com/embed/ouuVZL07wdE"), openInternalCommand, openExternalCommand));
            tutorialsCategory.Videos.Add(new TutorialVideoViewModel("4 - " + DisplayResources.UpdatingEquipment, GetYouTubeUrl("http://www.youtube.com/embed/Q-cqmVJEZKE"), openInternalCommand, openExternalCommand));
            tutorialsCategory.Videos.Add(new TutorialVideoViewModel("5 - " + DisplayResources.TheArmory, GetYouTubeUrl("http://www.youtube.com/embed/0XxwjptugKY"), openInternalCommand, openExternalCommand));
            tutorialsCategory.Videos.Add(new TutorialVideoViewModel("6 - " + DisplayResources.ArmoryPlayerAndGroupSetup, GetYouTubeUrl("http://www.youtube.com/embed/XKvWa7jsBJY"), openInternalCommand, openExternalCommand));
            tutorialsCategory.Videos.Add(new TutorialVideoViewModel("7 - " + DisplayResources.GlobalSettings, GetYouTubeUrl("http://www.youtube.com/embed/1MJFraouN04"), openInternalCommand, openExternalCommand));
            // Each category is added only after its videos, so the collection never holds a partly
            // filled category.
            Categories.Add(tutorialsCategory);
        }

        #endregion

        #region Properties

        /// <summary>
        /// In this class only OpenInternalCommand sets it. It is the video currently chosen for
        /// in-page playback.
        /// </summary>
        public TutorialVideoViewModel CurrentVideo
        {
            get { return GetValue(c => c.CurrentVideo); }
            set { SetValue(c => c.CurrentVideo, value); }
        }

        public ObservableCollection<TutorialCategoryViewModel> Categories
        {
            get { return GetValue(c => c.Categories); }
            set { SetValue(c => c.Categories, value); }
        }

        #endregion

        #region Commands

        private void OpenInternalCommand(TutorialVideoViewModel tutorialVideoViewModel)
        {
            // Passing the already shown video sets the same value again; no other state changes.
            CurrentVideo = tutorialVideoViewModel;
        }

        private void OpenExternalCommand(TutorialVideoViewModel tutorialVideoViewModel)
        {
            // This uses the Url already extended by GetYouTubeUrl, so the external player gets the
            // autoplay and quality parameters too.
            _processService.StartProcess(tutorialVideoViewModel.Url);
        }

        private static string GetYouTubeUrl(string url)
        {
            // The query is always appended with a leading question mark, so the input is expected
            // to have no query of its own. For example, an embed address A becomes
            // A?autoplay=1&vq=hd720.
            return string.Format("{0}?autoplay=1&vq=hd720", url);
        }

        #endregion
    }
}
