/*
 * Tests ConcurrentObservableCollection under concurrent adds while a reader enumerates it, and
 * checks that AddRange raises one Reset notification instead of one per item.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using PelbeNo.Windows.Collections;
using Xunit;

namespace PelbeNo.Windows.Tests
{
    public class ConcurrentObservableCollectionTests
    {
        [Fact]
        public void AddsFromManyThreadsAreAllKeptWhileOthersRead()
        {
            var collection = new ConcurrentObservableCollection<int>();
            // Eight tasks each add 1000 distinct numbers, t*1000+i, so together they cover 0 to
            // 7999 exactly once.
            var writers = Enumerable.Range(0, 8).Select(t => Task.Run(() =>
            {
                for (int i = 0; i < 1000; i++)
                    collection.Add(t * 1000 + i);
            })).ToArray();
            // The reader enumerates with a LINQ count while the writers run, so enumeration during
            // adds must not throw.
            var reader = Task.Run(() =>
            {
                while (!writers.All(w => w.IsCompleted))
                    collection.Count(x => x % 2 == 0);
            });

            Task.WaitAll(writers);
            reader.Wait();

            Assert.Equal(8000, collection.Count);
            // Sorted, the contents must be exactly 0 to 7999, with nothing lost or doubled.
            Assert.Equal(Enumerable.Range(0, 8000), collection.OrderBy(x => x));
        }

        [Fact]
        public void AddRangeRaisesOneReset()
        {
            var collection = new ConcurrentObservableCollection<string>(new[] { "a" });
            var actions = new System.Collections.Generic.List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (sender, args) => actions.Add(args.Action);

            collection.AddRange(new[] { "b", "c" });

            Assert.Equal(new[] { "a", "b", "c" }, collection);
            // Two items were added, yet only one event was raised, and it is a Reset.
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));
        }
    }
}
