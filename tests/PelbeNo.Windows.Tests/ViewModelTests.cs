/*
 * Tests BaseViewModel's property store and change notification, and RelayCommand's CanExecute and
 * Execute.
 */
using System.Collections.Generic;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using Xunit;

namespace PelbeNo.Windows.Tests
{
    public class ViewModelTests
    {
        private class Person : BaseViewModel<Person>
        {
            /// <summary>
            /// SetValue stores the value and names Greeting as a dependent, so a change raises
            /// PropertyChanged for Name and then for Greeting.
            /// </summary>
            public string Name { get => GetValue(c => c.Name); set => SetValue(c => c.Name, value, c => c.Greeting); }
            public string Greeting => "Hello " + Name;
        }

        [Fact]
        public void SettingAPropertyNotifiesItAndItsDependentsOnlyWhenItChanges()
        {
            var person = new Person();
            var raised = new List<string>();
            person.PropertyChanged += (sender, args) => raised.Add(args.PropertyName);

            var name = "Ada";
            person.Name = name;
            // Assigning an equal value raises nothing, so only one pair of events is recorded.
            person.Name = name;

            Assert.Equal("Ada", person.Name);
            Assert.Equal(new[] { "Name", "Greeting" }, raised);
        }

        [Fact]
        public void RelayCommandFollowsItsPredicate()
        {
            object executed = null;
            // The predicate accepts only positive ints, so -1 and null are refused.
            var command = new RelayCommand(p => executed = p, p => p is int number && number > 0);

            Assert.True(command.CanExecute(3));
            Assert.False(command.CanExecute(-1));
            Assert.False(command.CanExecute(null));
            // A command built without a predicate can execute, even with null.
            Assert.True(new RelayCommand(p => { }).CanExecute(null));
            // DisabledCommand refuses to execute.
            Assert.False(RelayCommand.DisabledCommand.CanExecute(null));

            command.Execute(3);
            Assert.Equal(3, executed);
        }
    }
}
