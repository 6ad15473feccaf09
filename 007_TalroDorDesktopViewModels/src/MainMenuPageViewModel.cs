/*
 * Backs the main menu page: each time the page loads it picks a background image path, and on the
 * first load only it fetches news articles from the web API. Both services are taken from the
 * container when the object is created.
 */
using TalroDor.Common.Enums;
using TalroDor.Data.Services;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class MainMenuPageViewModel : IcePageViewModel<MainMenuPageViewModel>
    {
        #region Private Fields
        private readonly IWebApiService _webApiService = Container.GetObject<IWebApiService>();
        private readonly ISystemInformationService _systemInformationService = Container.GetObject<ISystemInformationService>();

        private bool _isLoaded;
        #endregion

        #region Constructors
        public MainMenuPageViewModel()
            : base(DisplayResources.MainMenu, IcePageType.MainMenu)
        {
            BreakingNewsArticles = new ObservableCollection<BreakingNewsArticle>();
        }
        #endregion

        #region Properties
        public ObservableCollection<BreakingNewsArticle> BreakingNewsArticles
        {
            get => GetValue(c => c.BreakingNewsArticles);
            set => SetValue(c => c.BreakingNewsArticles, value);
        }

        public string BackgroundImagePath
        {
            get => GetValue(c => c.BackgroundImagePath);
            set => SetValue(c => c.BackgroundImagePath, value);
        }
        #endregion

        /// <summary>
        /// The background is chosen again on every load, so a Random setting can show a different
        /// image each time. The articles are requested only once.
        /// </summary>
        public override void PageLoaded()
        {
            base.PageLoaded();

            GetDefaultBackground();

            if (_isLoaded)
                return;

            LoadBreakingNewsArticles();
            // The flag is set as soon as the asynchronous load starts, not when it finishes, so a
            // reload during the request does not start a second one.
            _isLoaded = true;
        }

        /// <summary>
        /// async void, so the caller does not wait for this to finish. A null response leaves the
        /// list unchanged, and returned articles are appended in title order.
        /// </summary>
        private async void LoadBreakingNewsArticles()
        {
            var response = await _webApiService.GetBreakingNewsArticles();
            if (response == null)
                return;

            foreach (var breakingNewsArticle in response.OrderBy(x => x.Title))
            {
                BreakingNewsArticles.Add(breakingNewsArticle);
            }
        }

        private void GetDefaultBackground()
        {
            var backgroundType = _systemInformationService.GetSystemInformation().MainPageBackgroundType;
            // Next(1, 7) returns 1 to 6 inclusive, and that number is cast to the enum to pick a
            // concrete background.
            if (backgroundType == MainPageBackgroundType.Random)
                backgroundType = (MainPageBackgroundType)new Random().Next(1, 7);

            // The enum value's ToString result becomes the image file name under the relative
            // Resources/Images folder.
            BackgroundImagePath = string.Format(@"../../Resources/Images/{0}.png", backgroundType);
        }
    }
}
