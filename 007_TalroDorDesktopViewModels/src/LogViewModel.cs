/*
 * Keeps the full log list, newest entry first, together with a short list of the four newest
 * entries. Every change to either list is marshalled onto the UI thread through UiThread.Invoke,
 * so callers on any thread go through AddLog, RemoveLog and RemoveAll.
 */
using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class LogViewModel : BaseViewModel<LogViewModel>
    {
        public LogViewModel()
        {
            Items = new ObservableCollection<LogItemViewModel>();
            LatestFourItems = new ObservableCollection<LogItemViewModel>();
        }

        public ObservableCollection<LogItemViewModel> Items
        {
            get => GetValue(c => c.Items);
            set => SetValue(c => c.Items, value);
        }

        public ObservableCollection<LogItemViewModel> LatestFourItems
        {
            get => GetValue(c => c.LatestFourItems);
            set => SetValue(c => c.LatestFourItems, value);
        }

        public bool ShowLog
        {
            get => GetValue(c => c.ShowLog);
            set => SetValue(c => c.ShowLog, value);
        }

        /// <summary>
        /// The new item goes to the front of both lists, and the short list is then trimmed from
        /// its end so it never holds more than four items.
        /// </summary>
        public void AddLog(LogItemViewModel logItem)
        {
            UiThread.Invoke(() =>
            {
                Items.Insert(0, logItem);
                LatestFourItems.Insert(0, logItem);
                while (LatestFourItems.Count > 4)
                {
                    LatestFourItems.RemoveAt(LatestFourItems.Count - 1);
                }
            });
        }

        /// <summary>
        /// Items that are not present are ignored. After a removal, the short list is rebuilt as a
        /// new collection from the first four remaining items, so it fills back up to four if
        /// possible.
        /// </summary>
        public void RemoveLog(LogItemViewModel logItem)
        {
            UiThread.Invoke(() =>
            {
                if (Items.Contains(logItem))
                {
                    Items.Remove(logItem);
                    LatestFourItems = new ObservableCollection<LogItemViewModel>(Items.Take(4));
                }
            });
        }

        public void RemoveAll()
        {
            UiThread.Invoke(() =>
            {
                LatestFourItems.Clear();
                Items.Clear();
            });
        }
    }
}
