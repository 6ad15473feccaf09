/*
 * Presents a news article along with a command that opens its link. The constructor copies the
 * title, date and link, and wires OpenLinkCommand to OpenLink, which passes the link's string form
 * to the process service.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;
using PelbeNo.Common.Services;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class CombatNewsArticleViewModel : BaseViewModel<CombatNewsArticleViewModel>
    {
        private readonly IProcessService _processService;

        /// <summary>
        /// Resolves the process service from the Container; the second constructor lets a caller
        /// pass one in directly.
        /// </summary>
        public CombatNewsArticleViewModel(TalroDorNewsArticle article)
            : this(article, Container.GetObject<IProcessService>())
        {
        }

        public CombatNewsArticleViewModel(TalroDorNewsArticle article, IProcessService processService)
        {
            _processService = processService;

            Title = article.Title;
            PublishedOn = article.PublishedOn;
            Link = article.Link;

            OpenLinkCommand = new RelayCommand(p => OpenLink());
        }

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

        public bool IsNew
        {
            // Recomputed on every read against local time. An article counts as new for up to
            // seven days after PublishedOn: one published 6.5 days ago gives true, and one
            // published 7.2 days ago gives false.
            get { return (DateTime.Now - PublishedOn).TotalDays <= 7.0; }
        }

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

        private void OpenLink()
        {
            // Link must be non-null here, because ToString on a null Link throws a
            // NullReferenceException.
            var startInfo = new ProcessStartInfo(Link.ToString());
            _processService.StartProcess(startInfo);
        }
    }
}
