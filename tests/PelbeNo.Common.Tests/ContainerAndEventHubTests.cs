/*
 * Exercises the static Container, a store of objects looked up by type, and EventHub, whose
 * subscribers receive only published values of their own type.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace PelbeNo.Common.Tests
{
    public class ContainerAndEventHubTests
    {
        private interface IGreeter { string Greet(); }

        private sealed class Greeter : IGreeter
        {
            private readonly string _word;
            public Greeter(string word) { _word = word; }
            public string Greet() => _word;
        }

        [Fact]
        public void ObjectIsFoundByItsInterfaceAndAReplacementWins()
        {
            // The second Greeter replaces the first. The object is then found by its interface and
            // by its class, and both lookups give the same instance.
            Container.SetObject(new Greeter("first"));
            Container.SetObject(new Greeter("second"));

            Assert.Equal("second", Container.GetObject<IGreeter>().Greet());
            Assert.True(Container.TryGetObject<Greeter>(out var byClass));
            Assert.Same(Container.GetObject<IGreeter>(), byClass);

            // Removing by the interface type clears the entry, and GetObject then returns null
            // instead of throwing.
            Container.RemoveObject(typeof(IGreeter));
            Assert.Null(Container.GetObject<IGreeter>());
            Assert.Throws<ArgumentNullException>(() => Container.SetObject(null));
        }

        [Fact]
        public void PublishReachesSubscribersOfThatTypeUntilTheyUnsubscribe()
        {
            IEventHub hub = new EventHub();
            var strings = new List<string>();
            var uris = new List<Uri>();
            // The delegate is kept in a variable so the same instance can be passed to
            // ChangeSubscription, where false unsubscribes it.
            Action<string> onString = strings.Add;
            hub.Subscribe(onString);
            hub.Subscribe<Uri>(uris.Add);

            hub.Publish("one");
            hub.ChangeSubscription(onString, false);
            hub.Publish("two");

            Assert.Equal(new[] { "one" }, strings);
            // The Uri subscriber gets nothing, since only strings were published.
            Assert.Empty(uris);
        }
    }
}
