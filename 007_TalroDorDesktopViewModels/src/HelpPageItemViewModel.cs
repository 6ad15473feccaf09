/*
 * Represents one help entry with a bindable name, link, thumbnail and sort order. When OpenCommand
 * runs, it opens the link through an injected process service, accepting only absolute http or
 * https addresses.
 */
using System;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Services;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class HelpPageItemViewModel : BaseViewModel<HelpPageItemViewModel>
    {
        private readonly IProcessService _processService;

        /// <summary>
        /// The parameterless constructor resolves the process service from the shared container, so
        /// object initializers such as those in HelpPageViewModel can create items.
        /// </summary>
        public HelpPageItemViewModel()
            : this(Container.GetObject<IProcessService>())
        { }

        public HelpPageItemViewModel(IProcessService processService)
        {
            _processService = processService;
            // CanExecute only checks that Link has text; the scheme check happens later in Open,
            // so a non-web link leaves the command enabled but clicking it does nothing.
            OpenCommand = new RelayCommand(p => Open(), p => !String.IsNullOrWhiteSpace(Link));
        }

        public String DisplayName
        {
            get { return GetValue(c => c.DisplayName); }
            set { SetValue(c => c.DisplayName, value); }
        }

        public String Link
        {
            get { return GetValue(c => c.Link); }
            set { SetValue(c => c.Link, value); }
        }

        public String Thumbnail
        {
            get { return GetValue(c => c.Thumbnail); }
            set { SetValue(c => c.Thumbnail, value); }
        }

        public Int32 Order
        {
            get { return GetValue(c => c.Order); }
            set { SetValue(c => c.Order, value); }
        }

        public ICommand OpenCommand
        {
            get { return GetValue(c => c.OpenCommand); }
            set { SetValue(c => c.OpenCommand, value); }
        }

        private void Open()
        {
            Uri uri;
            if (!TryGetWebUri(Link, out uri))
                return;

            _processService.StartProcess(uri.AbsoluteUri);
        }

        /// <summary>
        /// Requires an absolute URI, so a relative path, or a scheme such as file or mailto, yields
        /// false.
        /// </summary>
        private static Boolean TryGetWebUri(String link, out Uri uri)
        {
            return Uri.TryCreate(link, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
