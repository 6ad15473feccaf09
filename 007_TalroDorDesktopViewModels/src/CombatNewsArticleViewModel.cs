/*
 * Holds one news article for display: its title, publish date and link, copied once at
 * construction, plus a command that opens the link through the process service.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Services;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using TalroDorNewsArticle = TalroDor.Web.Data.Client.TalroDorNewsArticle;

namespace TalroDor.Desktop.ViewModels
{
    public class CombatNewsArticleViewModel : BaseViewModel<CombatNewsArticleViewModel>
    {
        #region Fields 

        private readonly IProcessService _processService;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Resolves the process service from the shared Container; the other constructor accepts
        /// one directly.
        /// </summary>
        public CombatNewsArticleViewModel(TalroDorNewsArticle article) : this(article, Container.GetObject<IProcessService>())
        {
        }

        public CombatNewsArticleViewModel(TalroDorNewsArticle article, IProcessService processService)
        {
            _processService = processService;

            Title = article.Title;
            PublishedOn = article.PublishedOn;
            Link = article.Link;
            // The command has no CanExecute predicate, so it is always enabled.
            OpenLinkCommand = new RelayCommand(_ => OpenLink());
        }

        #endregion Constructors 

        #region Properties

        public string Title
        {
            get { return GetValue(c => Title); }
            set { SetValue(c => Title, value); }
        }

        public DateTime PublishedOn
        {
            get { return GetValue(c => PublishedOn); }
            set { SetValue(c => PublishedOn, value); }
        }

        /// <summary>
        /// Compares against the local current time. An article published 3 days ago gives 3 ≤ 7 and
        /// is new, one from 8 days ago is not, and a future date gives a negative span and also
        /// counts as new.
        /// </summary>
        public bool IsNew => (DateTime.Now - PublishedOn).TotalDays <= 7;

        public Uri Link
        {
            get { return GetValue(c => Link); }
            set { SetValue(c => Link, value); }
        }

        public ICommand OpenLinkCommand
        {
            get { return GetValue(c => OpenLinkCommand); }
            set { SetValue(c => OpenLinkCommand, value); }
        }

        #endregion Properties

        #region Methods

        private void OpenLink()
        {
            // The link's string form is used as the file name to start, so the process service
            // decides how the address is opened.
            var info = new ProcessStartInfo(Link.ToString());
            _processService.StartProcess(info);
        }

        #endregion Methods
    }
}
