/*
 * Runs the battle quest play page. It holds four fixed sub-pages and at most one game loader,
 * tracks which of them is selected, and exposes the commands the view binds to. The constructor
 * builds the sub-pages and a one-second timer that copies the command queue size into a bindable
 * count. PageLoaded starts that timer, passes the load to every sub-page and selects the game list
 * if nothing is selected yet. PageUnloaded stops the timer and passes the unload on. Opening a
 * game replaces the loader and selects it. The options page stays blocked while a loader's match
 * is loading or past registration.
 */
using TalroDor.Desktop.ViewModels.Helpers;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestPlayPageViewModel : IcePageViewModel<BattleQuestPlayPageViewModel>
    {
        public ICommand ChangePageByTypeCommand { get => GetValue<ICommand>(); set => SetValue(value); }
        public ICommand ForceStopCommand { get => GetValue<ICommand>(); set => SetValue(value); }

        public BattleQuestArmoryMonitorViewModel ArmoryMonitor { get => GetValue<BattleQuestArmoryMonitorViewModel>(); set => SetValue(value); }
        public BattleQuestDailyStatisticsViewModel DailyStatistics { get => GetValue<BattleQuestDailyStatisticsViewModel>(); set => SetValue(value); }
        public BattleQuestGameListViewModel GameList { get => GetValue<BattleQuestGameListViewModel>(); set => SetValue(value); }
        public BattleQuestOptionsViewModel Options { get => GetValue<BattleQuestOptionsViewModel>(); set => SetValue(value); }

        public IBattleQuestSubPage SelectedSubPage { get => GetValue<IBattleQuestSubPage>(); set => SetValue(value); }

        public BattleQuestGameLoaderViewModel ActiveGameLoader { get => GetValue<BattleQuestGameLoaderViewModel>(); set => SetValue(value); }

        public ICommand OpenSubPageCommand { get => GetValue<ICommand>(); set => SetValue(value); }
        public ICommand OpenGameLoaderCommand { get => GetValue<ICommand>(); set => SetValue(value); }
        public ICommand DelShortcutCommand { get => GetValue<ICommand>(); set => SetValue(value); }

        public int XbeeCommandQueueCount { get => GetValue<int>(); set => SetValue(value); }

        private List<IBattleQuestSubPage> _subPages;

        private DispatcherTimer _xbeeQueueTimer;

        public BattleQuestPlayPageViewModel(ICommand changePageByTypeCommand)
            : base(DisplayResources.BattleQuest, IcePageType.BattleQuestPlayPage)
        {
            ChangePageByTypeCommand = changePageByTypeCommand;
            // CanExecute disables only the options page, and only while a loader exists whose
            // match is not Registering. OpenSubPage also refuses while the loader is loading, so
            // the command can be enabled yet leave the selection unchanged.
            OpenSubPageCommand = new RelayCommand<IBattleQuestSubPage>(OpenSubPage, p => p != Options || ActiveGameLoader == null || ActiveGameLoader.Match.State == MatchStateV3.Registering);
            OpenGameLoaderCommand = new RelayCommand<BattleQuestGameViewModel>(OpenGameLoader);
            DelShortcutCommand = new RelayCommand(DelShortcut);

            ForceStopCommand = new RelayCommand(x => ForceStop());

            InitializeSubPages();

            // The tick runs on the dispatcher of the thread that constructs this view model, at
            // background priority.
            _xbeeQueueTimer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Background, (sender, args) => UpdateXbeeCommandQueueTick(), Dispatcher.CurrentDispatcher);
        }   

        private void DelShortcut(object parameter)
        {
            // The delete shortcut does nothing unless the game list is the selected sub-page. It
            // deletes inside the open game if one is visible, otherwise it deletes the list's own
            // selection.
            if (SelectedSubPage == GameList)
            {
                if (GameList.VisibleGame != null)
                    GameList.VisibleGame.DeleteSelectedCommand.Execute(parameter);
                else
                    GameList.DeleteSelectedCommand.Execute(parameter);
            }
        }

        private void UpdateXbeeCommandQueueTick()
        {
            XbeeCommandQueueCount = SerialCommandCenterModuleManager.Instance.MessageQueue;
        }

        public override void PageLoaded()
        {
            base.PageLoaded();
            _xbeeQueueTimer.Start();
            _subPages.ForEach(x => x.PageLoaded());

            // Only the first load picks the game list; later loads keep whatever was selected
            // before the unload.
            if (SelectedSubPage == null)
                OpenSubPage(GameList);
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();
            _xbeeQueueTimer.Stop();
            _subPages.ForEach(x => x.PageUnloaded());
        }

        private void InitializeSubPages()
        {
            Options = new BattleQuestOptionsViewModel(this);
            ArmoryMonitor = new BattleQuestArmoryMonitorViewModel(this);
            GameList = new BattleQuestGameListViewModel(this);
            DailyStatistics = new BattleQuestDailyStatisticsViewModel(this);

            _subPages = new List<IBattleQuestSubPage>
            {
                Options,
                ArmoryMonitor,
                GameList,
                DailyStatistics
            };
        }

        public void OpenSubPage(IBattleQuestSubPage subPage)
        {
            // Choosing the page that is already selected skips deselection and passes true,
            // telling the page it was chosen again.
            if (SelectedSubPage == subPage)
            {
                SelectedSubPage.PageSelected(true);
            }
            else
            {
                // A switch to options is refused while a loader exists that is loading or whose
                // match has left Registering.
                if (subPage == Options && ActiveGameLoader != null && (ActiveGameLoader.IsLoading || ActiveGameLoader?.Match.State != MatchStateV3.Registering))
                    return;

                // On the first selection there is no previous page to deselect.
                SelectedSubPage?.PageDeselected();
                SelectedSubPage = subPage;
                subPage.PageSelected(false);
            }
        }

        private void OpenGameLoader(BattleQuestGameViewModel game)
        {
            // With no argument and no game visible in the list, there is nothing to load.
            if(game == null && GameList.VisibleGame == null)
                return;

            // A null argument falls back to the visible game, which is then cleared from the list
            // view.
            game = game ?? GameList.VisibleGame;
            
            GameList.VisibleGame = null;

            // Each call replaces any earlier loader; OpenSubPage deselects whatever page was
            // selected before.
            ActiveGameLoader = new BattleQuestGameLoaderViewModel(game);
            OpenSubPage(ActiveGameLoader);

            AlternateWindowHelper.Instance.UpdateAlternateWindows();
        }

        private void ForceStop()
        {
            // Sends the stop message right away, whatever state the active loader is in.
            new ServerStopGame(0).Send();
        }
    }
}
