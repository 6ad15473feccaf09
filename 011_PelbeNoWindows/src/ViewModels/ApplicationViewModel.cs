/*
 * Base for an application view model that keeps a list of pages, a current page and back and
 * forward histories, and changes pages through commands or through navigation events from an event
 * hub. Every switch ends in ChangePageViewModel, which lists the page if needed, records history,
 * then unloads the old page and loads the new one. MoveThroughHistory sets a flag so that a back
 * or forward move records no history of its own. One lock guards the page list and both stacks,
 * while the load and unload calls run outside it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.ViewModels {
  public abstract class ApplicationViewModel<T, TPage> : BaseViewModel<T>
    where T : ApplicationViewModel<T, TPage>
    where TPage : class, IPageViewModel {

    /// <summary>
    /// The parameterless constructor takes the event hub from Container; with a null hub no
    /// navigation events are subscribed.
    /// </summary>
    protected ApplicationViewModel() : this(Container.GetObject<IEventHub>())
    {
    }
    private readonly object _pageLock = new object();

    protected ApplicationViewModel(IEventHub eventHub) {
      PageViewModels = new ObservableCollection<TPage>();

      // ChangePageByNameCommand can run only when a listed page has the given name, and
      // ChangePageCommand only when its parameter is a TPage.
      ChangePageByNameCommand = new RelayCommand(p => ChangePageByName((string)p), CanChangeByName);
      ChangePageCommand = new RelayCommand(p => ChangePageViewModel((TPage)p), p => p is TPage);
      ClosedCommand = new RelayCommand(p => OnClosed());
      // Clearing passes null, which unloads the current page and pushes it onto the back history.
      ClearCurrentPageCommand = new RelayCommand(p => ChangePageViewModel(default(TPage)));

      EventHub = eventHub;
      EventHub?.Subscribe<PageNavigationEventArgs>(NavigationEvent);
    }

    public ICommand ChangePageCommand { get { return GetValue(c => c.ChangePageCommand); } private set { SetValue(c => c.ChangePageCommand, value); } }
    public ICommand ChangePageByNameCommand { get { return GetValue(c => c.ChangePageByNameCommand); } private set { SetValue(c => c.ChangePageByNameCommand, value); } }
    public ICommand ClosedCommand { get { return GetValue(c => c.ClosedCommand); } private set { SetValue(c => c.ClosedCommand, value); } }
    public ICommand ClearCurrentPageCommand { get { return GetValue(c => c.ClearCurrentPageCommand); } private set { SetValue(c => c.ClearCurrentPageCommand, value); } }
    public ObservableCollection<TPage> PageViewModels { get { return GetValue(c => c.PageViewModels); } private set { SetValue(c => c.PageViewModels, value); } }
    public TPage CurrentPageViewModel { get { return GetValue(c => c.CurrentPageViewModel); } set { SetValue(c => c.CurrentPageViewModel, value); } }
    protected IEventHub EventHub { get { return GetValue(c => c.EventHub); } set { SetValue(c => c.EventHub, value); } }

    private bool CanChangeByName(object parameter) {
      if (parameter == null) return false;
      string name = parameter.ToString();
      if (string.IsNullOrWhiteSpace(name)) return false;

      bool exist;
      lock (_pageLock) {
        exist = PageViewModels.Any(page => page.PageName == name);
      }
      return exist;
    }
    /// <summary>
    /// Example: at page A, choosing B makes back [A] and clears forward. Choosing A while already
    /// at A records nothing, but PageUnloaded and then PageLoaded still run on A.
    /// </summary>
    protected virtual void ChangePageViewModel(TPage viewModel) {
      lock(_pageLock) {
        if (viewModel != null && !PageViewModels.Contains(viewModel)) {
          PageViewModels.Add(viewModel);
        }
        // A new page leaves the old one to go back to; going back or forward keeps the history.
        if (!_movingThroughHistory && CurrentPageViewModel != null && !CurrentPageViewModel.Equals(viewModel)) {
          _backPages.Push(CurrentPageViewModel);
          _forwardPages.Clear();
        }
      }
      // The current page is replaced between unload and load, so listeners to CurrentPageViewModel
      // see the new page before its PageLoaded runs.
      CurrentPageViewModel?.PageUnloaded();
      CurrentPageViewModel = viewModel;
      CurrentPageViewModel?.PageLoaded();
    }
    private void ChangePageByName(string pageName) {
      TPage page;
      lock (_pageLock) {
        page = PageViewModels.FirstOrDefault(p => p.PageName == pageName);
      }
      if (null != page)
        ChangePageViewModel(page);
    }
    protected virtual void OnClosed() {
      CurrentPageViewModel?.PageUnloaded();
    }
    /// <summary>
    /// Throws InvalidCastException if the page is not a TPage. Functions that name a page type
    /// rather than a page (Set, Switch, Open by type and the like) are left to the derived view
    /// models, and do nothing here.
    /// </summary>
    protected virtual void NavigationEvent(PageNavigationEventArgs args) {
      var page = (TPage)args.Page;
      switch (args.Function) {
        case PageNavigationFunction.Add:
          Add(page);
          break;
        case PageNavigationFunction.AddAndSelect:
          Add(page);
          ChangePageViewModel(page);
          break;
        case PageNavigationFunction.Delete:
        case PageNavigationFunction.Close:
        case PageNavigationFunction.Closed:
          Delete(page);
          // When the removed page was current, the first remaining page becomes current, or null
          // if none remain; the removed page goes onto the back history, and Back later skips it
          // because it is no longer listed.
          if (CurrentPageViewModel != null && CurrentPageViewModel.Equals(page)) {
            TPage newCurrentPage;
            lock (_pageLock) {
              newCurrentPage = PageViewModels.FirstOrDefault();
            }
            ChangePageViewModel(newCurrentPage);
          }
          break;
        case PageNavigationFunction.Select:
        case PageNavigationFunction.Show:
        case PageNavigationFunction.Open:
        case PageNavigationFunction.Push:
          if (page != null)
            ChangePageViewModel(page);
          break;
        case PageNavigationFunction.Replace:
          // The new page takes the current one's place: the current page is removed.
          var replaced = CurrentPageViewModel;
          // Switching first pushes the replaced page onto the back history; deleting it afterwards
          // disposes it and makes Back skip it.
          ChangePageViewModel(page);
          if (replaced != null && !replaced.Equals(page))
            Delete(replaced);
          break;
        case PageNavigationFunction.Back:
          MoveThroughHistory(_backPages, _forwardPages);
          break;
        case PageNavigationFunction.Forward:
          MoveThroughHistory(_forwardPages, _backPages);
          break;
        case PageNavigationFunction.Home:
        case PageNavigationFunction.MainMenu:
        // All three go to the first listed page, which clears the current page when the list is
        // empty.
        case PageNavigationFunction.NotApplicable:
          TPage home;
          lock (_pageLock) {
            home = PageViewModels.FirstOrDefault();
          }
          ChangePageViewModel(home);
          break;
      }
    }
    /// <summary>
    /// Entries can include pages deleted later, so MoveThroughHistory checks each one against
    /// PageViewModels.
    /// </summary>
    private readonly Stack<TPage> _backPages = new Stack<TPage>();
    private readonly Stack<TPage> _forwardPages = new Stack<TPage>();
    private bool _movingThroughHistory;
    /// <summary>
    /// Goes to the latest page of one history that is still listed, keeping the current page in
    /// the other. Does nothing when there is none.
    /// </summary>
    private void MoveThroughHistory(Stack<TPage> from, Stack<TPage> to) {
      // Example: with back [A, B] and C current, Back pops B, pushes C onto forward and shows B;
      // Forward then pops C and pushes B back. Unlisted entries popped along the way are dropped.
      TPage target;
      lock (_pageLock) {
        do {
          if (from.Count == 0) return;
          target = from.Pop();
        } while (!PageViewModels.Contains(target));
        if (CurrentPageViewModel != null)
          to.Push(CurrentPageViewModel);
      }
      // The flag stops ChangePageViewModel from pushing the current page and clearing forward
      // again; finally resets it even if a page's load or unload throws.
      _movingThroughHistory = true;
      try {
        ChangePageViewModel(target);
      }
      finally {
        _movingThroughHistory = false;
      }
    }
    protected virtual void Add(TPage page) {
      lock (_pageLock) {
        if (page == null) return;
        if (!PageViewModels.Contains(page)) {
          PageViewModels.Add(page);
        }
      }
    }
    /// <summary>
    /// A page that is IDisposable is disposed even when it was not listed; a null page passes
    /// through both steps with no effect.
    /// </summary>
    protected virtual void Delete(TPage page) {
      lock (_pageLock) {
        if (PageViewModels.Contains(page)) {
          PageViewModels.Remove(page);
        }
      }
      (page as IDisposable)?.Dispose();
    }
  }
}
