/*
 * A named filter option whose IsAllGroups flag marks the entry that stands for all groups rather
 * than a single group.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels
{
    public class GroupFilter
    {
        public GroupFilter(string name, bool isAllGroups = false)
        {
            Name = name;
            IsAllGroups = isAllGroups;
        }

        public bool IsAllGroups { get; }

        public string Name { get; }
    }
}
