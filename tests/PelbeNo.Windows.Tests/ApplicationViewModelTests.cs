/*
 * Drives ApplicationViewModel only through PageNavigationEventArgs published on an EventHub. The
 * tests check which page is current, which pages are kept and loaded, and how back and forward
 * follow the history. Each test gets a new hub, shell and three named pages, so no state carries
 * between tests.
 */
using PelbeNo.Common;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.ViewModels;
using Xunit;

namespace PelbeNo.Windows.Tests
{
    public class ApplicationViewModelTests
    {
        private class Page : PageViewModel<Page>
        {
            public Page(string name) : base(name) { }

            /// <summary>
            /// Exposes the protected Disposed flag so a test can see that a replaced page was
            /// disposed.
            /// </summary>
            public bool IsDisposed => Disposed;
        }

        private class Shell : ApplicationViewModel<Shell, Page>
        {
            public Shell(IEventHub eventHub) : base(eventHub) { }
        }

        private readonly EventHub _hub = new EventHub();
        private readonly Shell _shell;
        private readonly Page _home = new Page("home");
        private readonly Page _scores = new Page("scores");
        private readonly Page _setup = new Page("setup");

        public ApplicationViewModelTests()
        {
            // The shell is given the hub, so it receives the events that Send publishes.
            _shell = new Shell(_hub);
        }

        private void Send(Page page, PageNavigationFunction function)
        {
            _hub.Publish(new PageNavigationEventArgs(this, page, function));
        }

        [Fact]
        public void AddedPagesAreSelectedAndLoadedInTurn()
        {
            Send(_home, PageNavigationFunction.AddAndSelect);
            Send(_scores, PageNavigationFunction.Add);
            // Add only adds a page, so home stays current until a Select.
            Assert.Same(_home, _shell.CurrentPageViewModel);

            Send(_scores, PageNavigationFunction.Select);

            Assert.Same(_scores, _shell.CurrentPageViewModel);
            Assert.True(_scores.IsPageLoaded);
            // Selecting loads the new page and unloads the page it leaves.
            Assert.False(_home.IsPageLoaded);
            Assert.Equal(new[] { _home, _scores }, _shell.PageViewModels);
        }

        [Fact]
        public void BackAndForwardFollowTheHistory()
        {
            Send(_home, PageNavigationFunction.AddAndSelect);
            Send(_scores, PageNavigationFunction.AddAndSelect);
            Send(_setup, PageNavigationFunction.AddAndSelect);

            Send(null, PageNavigationFunction.Back);
            Assert.Same(_scores, _shell.CurrentPageViewModel);
            Send(null, PageNavigationFunction.Back);
            Assert.Same(_home, _shell.CurrentPageViewModel);
            Send(null, PageNavigationFunction.Back);
            // Back at the first page of the history leaves that page current.
            Assert.Same(_home, _shell.CurrentPageViewModel);

            Send(null, PageNavigationFunction.Forward);
            Assert.Same(_scores, _shell.CurrentPageViewModel);

            // A new choice drops what lay ahead.
            Send(_setup, PageNavigationFunction.Select);
            Send(null, PageNavigationFunction.Forward);
            // Setup stays current because nothing lies ahead of it.
            Assert.Same(_setup, _shell.CurrentPageViewModel);
        }

        [Fact]
        public void ReplaceCloseAndHomeMoveTheSelection()
        {
            Send(_home, PageNavigationFunction.AddAndSelect);
            Send(_scores, PageNavigationFunction.AddAndSelect);

            // Replace puts setup in place of the current page, removes scores from the list and
            // disposes it.
            Send(_setup, PageNavigationFunction.Replace);
            Assert.Same(_setup, _shell.CurrentPageViewModel);
            Assert.DoesNotContain(_scores, _shell.PageViewModels);
            Assert.True(_scores.IsDisposed);

            Send(null, PageNavigationFunction.Home);
            // Home selects the first page added.
            Assert.Same(_home, _shell.CurrentPageViewModel);

            Send(_home, PageNavigationFunction.Close);
            // Closing home, the current page, leaves setup current.
            Assert.Same(_setup, _shell.CurrentPageViewModel);

            // A page closed behind the current one is skipped on the way back.
            Send(null, PageNavigationFunction.Back);
            Assert.Same(_setup, _shell.CurrentPageViewModel);

            // Functions that name a page type are the derived view models' to handle.
            _hub.Publish(new PageNavigationEventArgs(this, IcePageType.Login, PageNavigationFunction.Switch));
            Assert.Same(_setup, _shell.CurrentPageViewModel);
        }
    }
}
